// Formatter directives: max-line-length: 160, declaration-brace-placement: nextline, control-brace-placement: nextline, arrow-placement: beforeunindent, namespace-style: file


using System;
using System.Data;

/// <summary>
/// Has one static method and no fields, so calls share no state and need no instance. Being
/// internal, it is reachable only from inside its own assembly. The fan record in the data set
/// decides whether the code exists and whether its type is stacked, while the power and every sound
/// level come from the request arguments.
/// </summary>
internal class StackableSoundCalculator
{
    /// <summary>
    /// Returns a response that holds exactly one of these: the stacked output data, an error code,
    /// or a caught exception. The data set is only read here; the ref parameter is never
    /// reassigned.
    /// </summary>
    public static BlackBox4Library.GetStackableDataResponse GetStackableData(ref BlackBox4Library.BBDataSet data, BlackBox4Library.GetStackableDataArgs args)
    {
        // Declared outside the try block so that the success return after the catch can still
        // reach it. A local declared inside the try would be out of scope there.
        BlackBox4Library.GetStackableOutputData outdata;
        // The output starts at its default value, and every field that is used is then set to zero
        // explicitly further down.
        outdata = default(BlackBox4Library.GetStackableOutputData);
        // The filter build, the Select call, the typed-row access and every assignment sit inside
        // this try. A failing filter expression, a null args.Item or a null data set therefore
        // ends as an exception response rather than a thrown error.
        try
        {
            // Holds every row whose FanCode equals the requested code. The array may have zero,
            // one or many entries, and only its length and first element are used below.
            BlackBox4Library.BBDataSet.FanDataRow[] items;
            // The matched row is read only for TypeOfFan. WorkingPower and all Sounds values are
            // taken from args.Item instead, so changing a level in FanData has no effect on the
            // numbers this method returns.
            BlackBox4Library.BBDataSet.FanDataRow itemRow;
            // The fan code is placed inside a quoted DataTable.Select filter, so each single quote
            // is doubled to keep the literal closed. A null code becomes an empty string, so the
            // lookup finds no row instead of throwing.
            string where = string.Format("FanCode='{0}' ", (args.Item.FanCode ?? string.Empty).Replace("'", "''"));
            // Select returns a plain DataRow array. The cast works because rows of the typed
            // FanData table are FanDataRow instances. The rows come back in the table's default
            // order.
            items = (BlackBox4Library.BBDataSet.FanDataRow[])(data.FanData.Select(where));
            // Select returns an empty array, not null, when nothing matches, so a length test is
            // enough here. A code that is present in args but absent from FanData takes this
            // branch.
            if (items.Length == 0)
            {
                // An unknown fan code is reported here, before any output is built, so the caller
                // gets no partial data.
                return new BlackBox4Library.GetStackableDataResponse(BlackBox4Library.ErrorCode.InvalidFanCode);
            }

            // If several rows share the fan code, only the first one returned by Select is used
            // and the rest are ignored.
            itemRow = items[0];
            // Every output starts at zero so that a field left unset below reads as "no value".
            // This covers a source level that is not positive and any fan type that is not
            // stacked. Zero is also what the caller receives for these cases.
            outdata.TotalPower = 0;
            // Each overall level has an unweighted field and an A-weighted twin. The two are reset
            // and later raised independently, so one can end up filled while the other stays zero.
            outdata.WorkingLw3 = 0;
            outdata.WorkingLwA3 = 0;
            // The reset order here (3, 4, 6, 6d, 7, 5) matches the order in which the levels are
            // raised below. Keeping the two lists aligned makes it easier to see that a new field
            // got both a reset and a raise.
            outdata.WorkingLw4 = 0;
            outdata.WorkingLwA4 = 0;
            // The 6 and 6d levels are separate fields, and neither is derived from the other,
            // either in this reset or in the raising below.
            outdata.WorkingLw6 = 0;
            outdata.WorkingLwA6 = 0;
            outdata.WorkingLw6d = 0;
            outdata.WorkingLwA6d = 0;
            outdata.WorkingLw7 = 0;
            outdata.WorkingLwA7 = 0;
            outdata.WorkingLw5 = 0;
            outdata.WorkingLwA5 = 0;
            // The per-band fields come in groups of eight, one group per source level. Each group
            // is reset here and filled below in the same way as the overall levels.
            outdata.L3w006 = 0;
            // Within each group the suffixes run 006, 012, 025, 050, 100, 200, 400, 800. This is
            // the same order in which the bands are raised below.
            outdata.L3w012 = 0;
            outdata.L3w025 = 0;
            outdata.L3w050 = 0;
            outdata.L3w100 = 0;
            outdata.L3w200 = 0;
            outdata.L3w400 = 0;
            outdata.L3w800 = 0;
            // Each L4w field maps to the Level4Unweighted source with the same suffix, for example
            // L4w025 to Level4Unweighted025.
            outdata.L4w006 = 0;
            outdata.L4w012 = 0;
            outdata.L4w025 = 0;
            outdata.L4w050 = 0;
            outdata.L4w100 = 0;
            outdata.L4w200 = 0;
            outdata.L4w400 = 0;
            outdata.L4w800 = 0;
            // Each L6w field maps to the Level6Unweighted source with the same suffix. This group
            // is separate from the L6d group that follows.
            outdata.L6w006 = 0;
            outdata.L6w012 = 0;
            outdata.L6w025 = 0;
            outdata.L6w050 = 0;
            outdata.L6w100 = 0;
            outdata.L6w200 = 0;
            outdata.L6w400 = 0;
            outdata.L6w800 = 0;
            // The L6d group holds eight bands like the others. Here L6dw10 comes fifth, after
            // L6dw50, in the position that L6w100 holds in the three-digit groups.
            outdata.L6dw06 = 0;
            outdata.L6dw12 = 0;
            outdata.L6dw25 = 0;
            outdata.L6dw50 = 0;
            outdata.L6dw10 = 0;
            outdata.L6dw20 = 0;
            outdata.L6dw40 = 0;
            outdata.L6dw80 = 0;
            // Each L7w field maps to the Level7Unweighted source with the same suffix.
            outdata.L7w006 = 0;
            outdata.L7w012 = 0;
            outdata.L7w025 = 0;
            outdata.L7w050 = 0;
            outdata.L7w100 = 0;
            outdata.L7w200 = 0;
            outdata.L7w400 = 0;
            outdata.L7w800 = 0;
            // Group 5 is reset last, after group 7, which mirrors the order of the overall levels
            // above.
            outdata.L5w006 = 0;
            outdata.L5w012 = 0;
            outdata.L5w025 = 0;
            outdata.L5w050 = 0;
            outdata.L5w100 = 0;
            outdata.L5w200 = 0;
            outdata.L5w400 = 0;
            outdata.L5w800 = 0;
            // The A-weighted band groups are reset the same way. Below they get the same offset,
            // because a constant dB increase applies unchanged to every weighting and band.
            outdata.L3A006 = 0;
            // Each A-weighted output maps to the Level…AWeighted source with the same group and
            // suffix, for example L3A012 to Level3AWeighted012.
            outdata.L3A012 = 0;
            outdata.L3A025 = 0;
            outdata.L3A050 = 0;
            outdata.L3A100 = 0;
            outdata.L3A200 = 0;
            outdata.L3A400 = 0;
            outdata.L3A800 = 0;
            // Group 4 A-weighted fields are filled from Level4AWeighted only, never from the
            // unweighted group 4 outputs.
            outdata.L4A006 = 0;
            outdata.L4A012 = 0;
            outdata.L4A025 = 0;
            outdata.L4A050 = 0;
            outdata.L4A100 = 0;
            outdata.L4A200 = 0;
            outdata.L4A400 = 0;
            outdata.L4A800 = 0;
            // L6A and L6dA are two independent groups. The second uses the same two-digit suffixes
            // as L6dw.
            outdata.L6A006 = 0;
            outdata.L6A012 = 0;
            outdata.L6A025 = 0;
            outdata.L6A050 = 0;
            outdata.L6A100 = 0;
            outdata.L6A200 = 0;
            outdata.L6A400 = 0;
            outdata.L6A800 = 0;
            // The L6dA fields pair with Level6dAWeighted sources by their shared two-digit suffix.
            outdata.L6dA06 = 0;
            outdata.L6dA12 = 0;
            outdata.L6dA25 = 0;
            outdata.L6dA50 = 0;
            outdata.L6dA10 = 0;
            outdata.L6dA20 = 0;
            outdata.L6dA40 = 0;
            outdata.L6dA80 = 0;
            // Group 7 A-weighted fields follow the same three-digit suffix pattern as their
            // unweighted counterparts.
            outdata.L7A006 = 0;
            outdata.L7A012 = 0;
            outdata.L7A025 = 0;
            outdata.L7A050 = 0;
            outdata.L7A100 = 0;
            outdata.L7A200 = 0;
            outdata.L7A400 = 0;
            outdata.L7A800 = 0;
            // These are the last fields reset. After this point every output field named in the
            // method is zero until a raise block below overwrites it.
            outdata.L5A006 = 0;
            outdata.L5A012 = 0;
            outdata.L5A025 = 0;
            outdata.L5A050 = 0;
            outdata.L5A100 = 0;
            outdata.L5A200 = 0;
            outdata.L5A400 = 0;
            outdata.L5A800 = 0;

            // Only counts from 1 to 30 are accepted; anything else, including zero or a negative
            // count, returns NoResults. The lower bound also keeps Math.Log10 defined below.
            // Log10(0) would be negative infinity and a negative count would give NaN in every
            // level.
            if (((args.StackableNumber > 0) && (args.StackableNumber <= 30)))
            {
                // Only types F, S, M and N are stacked. For any other type the method still
                // reports success, but every output is the zero from the reset above, including
                // TotalPower. If TypeOfFan holds DBNull, the typed row accessor throws, and the
                // catch below turns that into an error response.
                if (((((itemRow.TypeOfFan.Equals("F") || itemRow.TypeOfFan.Equals("S")) || itemRow.TypeOfFan.Equals("M")) || itemRow.TypeOfFan.Equals("N"))))
                {
                    //' Evaluate Total Power
                    outdata.TotalPower = (args.Item.WorkingPower * args.StackableNumber);

                    // Only positive levels are raised. A zero or negative source level stays at
                    // the 0 set above, so a band with no data keeps reading as empty and is not
                    // turned into a small number by the offset. Every block below follows the same
                    // rule.
                    if (args.Item.Sounds.WorkingLw3 > 0)
                    {
                        // Combining N identical, uncorrelated sources adds 10·log10(N) dB to each
                        // level. For 2 fans that is about +3.01 dB, for 10 fans +10 dB and for 30
                        // fans about +14.77 dB. An 80 dB fan stacked 4 times therefore gives about
                        // 86.02 dB.
                        outdata.WorkingLw3 = args.Item.Sounds.WorkingLw3 + (10 * Math.Log10(args.StackableNumber));
                    }
                    // The A-weighted overall level gets the same offset as the unweighted one.
                    // Raising all levels by one constant keeps their difference unchanged.
                    if (args.Item.Sounds.WorkingLwA3 > 0)
                    {
                        // Example for the A-weighted level: a 75 dB source with 3 fans gives 75 +
                        // 10·log10(3) ≈ 75 + 4.77 = 79.77 dB.
                        outdata.WorkingLwA3 = args.Item.Sounds.WorkingLwA3 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // Unlike the sound levels, TotalPower above scales linearly and has no
                    // positive test. A power of 1.5 with 4 fans gives 6, and a negative power
                    // stays negative after the multiplication.
                    if (args.Item.Sounds.WorkingLw4 > 0)
                    {
                        // The sum is a double because Math.Log10 returns a double. The offset is
                        // recomputed for every field, but it has the same value for every field
                        // within one call, since StackableNumber does not change.
                        outdata.WorkingLw4 = args.Item.Sounds.WorkingLw4 + (10 * Math.Log10(args.StackableNumber));
                    }
                    // The test is strictly greater than zero. A source of 0.5 dB is therefore
                    // raised, to about 7.49 dB with 5 fans, while exactly 0 stays 0.
                    if (args.Item.Sounds.WorkingLwA4 > 0)
                    {
                        outdata.WorkingLwA4 = args.Item.Sounds.WorkingLwA4 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // Level 6 example with 8 fans: 10·log10(8) ≈ 9.03, so a 70 dB source becomes
                    // about 79.03 dB.
                    if (args.Item.Sounds.WorkingLw6 > 0)
                    {
                        outdata.WorkingLw6 = args.Item.Sounds.WorkingLw6 + (10 * Math.Log10(args.StackableNumber));
                    }
                    // If a source level is a floating-point NaN, the > 0 comparison is false, so
                    // the field keeps the zero from the reset instead of carrying NaN into the
                    // output.
                    if (args.Item.Sounds.WorkingLwA6 > 0)
                    {
                        outdata.WorkingLwA6 = args.Item.Sounds.WorkingLwA6 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // The 6d overall level reads its own source, WorkingLw6d, not WorkingLw6. A
                    // value in one never fills the other.
                    if (args.Item.Sounds.WorkingLw6d > 0)
                    {
                        outdata.WorkingLw6d = args.Item.Sounds.WorkingLw6d + (10 * Math.Log10(args.StackableNumber));
                    }
                    // Example with 20 fans: the offset is 10·log10(20) ≈ 13.01, so a 60 dB
                    // A-weighted 6d level becomes about 73.01 dB.
                    if (args.Item.Sounds.WorkingLwA6d > 0)
                    {
                        outdata.WorkingLwA6d = args.Item.Sounds.WorkingLwA6d + (10 * Math.Log10(args.StackableNumber));
                    }

                    // Level 7 with 16 fans: 10·log10(16) ≈ 12.04 dB. This equals four doublings of
                    // about 3.01 dB each, since the offsets of successive doublings add up.
                    if (args.Item.Sounds.WorkingLw7 > 0)
                    {
                        outdata.WorkingLw7 = args.Item.Sounds.WorkingLw7 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.WorkingLwA7 > 0)
                    {
                        outdata.WorkingLwA7 = args.Item.Sounds.WorkingLwA7 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // Level 5 is raised after level 7 here, in the same order as in the reset
                    // above.
                    if (args.Item.Sounds.WorkingLw5 > 0)
                    {
                        outdata.WorkingLw5 = args.Item.Sounds.WorkingLw5 + (10 * Math.Log10(args.StackableNumber));
                    }
                    // This is the last overall level. The per-band groups below use the same rule
                    // but read their sources from the Level…Unweighted and Level…AWeighted members
                    // of args.Item.Sounds.
                    if (args.Item.Sounds.WorkingLwA5 > 0)
                    {
                        outdata.WorkingLwA5 = args.Item.Sounds.WorkingLwA5 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // From here each band of each group gets the same 10·log10(N) increase.
                    // Summing identical band spectra raises each band by the same amount, so the
                    // shape of the spectrum is kept.
                    if (args.Item.Sounds.Level3Unweighted006 > 0)
                    {
                        // Band example: a 62 dB source in band 006 of group 3 with 6 fans gives 62
                        // + 10·log10(6) ≈ 62 + 7.78 = 69.78 dB.
                        outdata.L3w006 = args.Item.Sounds.Level3Unweighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted012 > 0)
                    {
                        // Each band is tested on its own. A spectrum with some empty bands keeps
                        // zeros in exactly those bands, while the filled bands rise.
                        outdata.L3w012 = args.Item.Sounds.Level3Unweighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted025 > 0)
                    {
                        outdata.L3w025 = args.Item.Sounds.Level3Unweighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted050 > 0)
                    {
                        outdata.L3w050 = args.Item.Sounds.Level3Unweighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted100 > 0)
                    {
                        // The offset does not depend on the band, so band 100 gets exactly the
                        // same increase as band 006 in the same call.
                        outdata.L3w100 = args.Item.Sounds.Level3Unweighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted200 > 0)
                    {
                        outdata.L3w200 = args.Item.Sounds.Level3Unweighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted400 > 0)
                    {
                        outdata.L3w400 = args.Item.Sounds.Level3Unweighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3Unweighted800 > 0)
                    {
                        // No band of any group rises by more than about 14.77 dB, the offset at
                        // the upper limit of 30. None falls either, because a count of at least 1
                        // gives an offset of at least 0.
                        outdata.L3w800 = args.Item.Sounds.Level3Unweighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level4Unweighted006 > 0)
                    {
                        // Source and target must carry the same group digit and suffix. The
                        // compiler cannot catch a pairing with the wrong group, because these
                        // fields all take the same kind of numeric value.
                        outdata.L4w006 = args.Item.Sounds.Level4Unweighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted012 > 0)
                    {
                        outdata.L4w012 = args.Item.Sounds.Level4Unweighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted025 > 0)
                    {
                        outdata.L4w025 = args.Item.Sounds.Level4Unweighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted050 > 0)
                    {
                        outdata.L4w050 = args.Item.Sounds.Level4Unweighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted100 > 0)
                    {
                        outdata.L4w100 = args.Item.Sounds.Level4Unweighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted200 > 0)
                    {
                        outdata.L4w200 = args.Item.Sounds.Level4Unweighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted400 > 0)
                    {
                        outdata.L4w400 = args.Item.Sounds.Level4Unweighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4Unweighted800 > 0)
                    {
                        // Example for the last band of group 4: 55 dB with 25 fans gives 55 +
                        // 10·log10(25) ≈ 55 + 13.98 = 68.98 dB.
                        outdata.L4w800 = args.Item.Sounds.Level4Unweighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level6Unweighted006 > 0)
                    {
                        // Group 6 sources come from Level6Unweighted, which is distinct from the
                        // Level6dUnweighted sources used by the 6d group further down.
                        outdata.L6w006 = args.Item.Sounds.Level6Unweighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted012 > 0)
                    {
                        outdata.L6w012 = args.Item.Sounds.Level6Unweighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted025 > 0)
                    {
                        outdata.L6w025 = args.Item.Sounds.Level6Unweighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted050 > 0)
                    {
                        outdata.L6w050 = args.Item.Sounds.Level6Unweighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted100 > 0)
                    {
                        outdata.L6w100 = args.Item.Sounds.Level6Unweighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted200 > 0)
                    {
                        outdata.L6w200 = args.Item.Sounds.Level6Unweighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted400 > 0)
                    {
                        outdata.L6w400 = args.Item.Sounds.Level6Unweighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6Unweighted800 > 0)
                    {
                        // This completes group 6. Its eight outputs depend only on their own
                        // sources and on the count, not on any other group.
                        outdata.L6w800 = args.Item.Sounds.Level6Unweighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // The L6d band fields follow the same eight-band pattern as the other groups,
                    // only with shorter suffixes. They are treated exactly like the L6 bands.
                    if (args.Item.Sounds.Level6dUnweighted06 > 0)
                    {
                        // L6dw06 takes Level6dUnweighted06. The two-digit suffix is the same on
                        // both sides, so each L6d pair is matched by that shared suffix.
                        outdata.L6dw06 = args.Item.Sounds.Level6dUnweighted06 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted12 > 0)
                    {
                        outdata.L6dw12 = args.Item.Sounds.Level6dUnweighted12 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted25 > 0)
                    {
                        outdata.L6dw25 = args.Item.Sounds.Level6dUnweighted25 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted50 > 0)
                    {
                        outdata.L6dw50 = args.Item.Sounds.Level6dUnweighted50 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted10 > 0)
                    {
                        // L6dw10 is the fifth band of this group. It reads Level6dUnweighted10 and
                        // comes after the 50 band.
                        outdata.L6dw10 = args.Item.Sounds.Level6dUnweighted10 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted20 > 0)
                    {
                        outdata.L6dw20 = args.Item.Sounds.Level6dUnweighted20 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted40 > 0)
                    {
                        outdata.L6dw40 = args.Item.Sounds.Level6dUnweighted40 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dUnweighted80 > 0)
                    {
                        // Example: a 58 dB source in band 80 with 4 fans gives 58 + 6.02 ≈ 64.02
                        // dB.
                        outdata.L6dw80 = args.Item.Sounds.Level6dUnweighted80 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level7Unweighted006 > 0)
                    {
                        // Group 7 example with 12 fans: 10·log10(12) ≈ 10.79, so a 66 dB band
                        // becomes about 76.79 dB.
                        outdata.L7w006 = args.Item.Sounds.Level7Unweighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted012 > 0)
                    {
                        outdata.L7w012 = args.Item.Sounds.Level7Unweighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted025 > 0)
                    {
                        outdata.L7w025 = args.Item.Sounds.Level7Unweighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted050 > 0)
                    {
                        outdata.L7w050 = args.Item.Sounds.Level7Unweighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted100 > 0)
                    {
                        outdata.L7w100 = args.Item.Sounds.Level7Unweighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted200 > 0)
                    {
                        outdata.L7w200 = args.Item.Sounds.Level7Unweighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted400 > 0)
                    {
                        outdata.L7w400 = args.Item.Sounds.Level7Unweighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7Unweighted800 > 0)
                    {
                        // This is the last unweighted band of group 7. Group 5 follows, as it does
                        // for the overall levels.
                        outdata.L7w800 = args.Item.Sounds.Level7Unweighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level5Unweighted006 > 0)
                    {
                        // Group 5 reads Level5Unweighted sources. It is the last unweighted group
                        // handled.
                        outdata.L5w006 = args.Item.Sounds.Level5Unweighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted012 > 0)
                    {
                        outdata.L5w012 = args.Item.Sounds.Level5Unweighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted025 > 0)
                    {
                        outdata.L5w025 = args.Item.Sounds.Level5Unweighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted050 > 0)
                    {
                        outdata.L5w050 = args.Item.Sounds.Level5Unweighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted100 > 0)
                    {
                        outdata.L5w100 = args.Item.Sounds.Level5Unweighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted200 > 0)
                    {
                        outdata.L5w200 = args.Item.Sounds.Level5Unweighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted400 > 0)
                    {
                        outdata.L5w400 = args.Item.Sounds.Level5Unweighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5Unweighted800 > 0)
                    {
                        // After this block every unweighted output is either its raised source or
                        // zero. The A-weighted groups below do not read any of these values.
                        outdata.L5w800 = args.Item.Sounds.Level5Unweighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    // The A-weighted band groups are processed after all the unweighted ones. Each
                    // field is independent, so the order of these blocks has no effect on the
                    // result.
                    if (args.Item.Sounds.Level3AWeighted006 > 0)
                    {
                        // A-weighted bands read the Level…AWeighted sources and only add the
                        // offset; no weighting is computed here. Example: 48 dB with 3 fans gives
                        // about 52.77 dB.
                        outdata.L3A006 = args.Item.Sounds.Level3AWeighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted012 > 0)
                    {
                        outdata.L3A012 = args.Item.Sounds.Level3AWeighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted025 > 0)
                    {
                        outdata.L3A025 = args.Item.Sounds.Level3AWeighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted050 > 0)
                    {
                        outdata.L3A050 = args.Item.Sounds.Level3AWeighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted100 > 0)
                    {
                        // With a count of 1 this band, like every other, is copied unchanged when
                        // positive, because 10·log10(1) is 0.
                        outdata.L3A100 = args.Item.Sounds.Level3AWeighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted200 > 0)
                    {
                        outdata.L3A200 = args.Item.Sounds.Level3AWeighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted400 > 0)
                    {
                        outdata.L3A400 = args.Item.Sounds.Level3AWeighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level3AWeighted800 > 0)
                    {
                        // This ends group 3 of the A-weighted bands. Its eight fields depend only
                        // on their own sources and the count.
                        outdata.L3A800 = args.Item.Sounds.Level3AWeighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level4AWeighted006 > 0)
                    {
                        // Group 4 A-weighted fields read Level4AWeighted, matched by suffix as in
                        // the unweighted group 4.
                        outdata.L4A006 = args.Item.Sounds.Level4AWeighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted012 > 0)
                    {
                        outdata.L4A012 = args.Item.Sounds.Level4AWeighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted025 > 0)
                    {
                        outdata.L4A025 = args.Item.Sounds.Level4AWeighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted050 > 0)
                    {
                        outdata.L4A050 = args.Item.Sounds.Level4AWeighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted100 > 0)
                    {
                        // Example: 70 dB in band 100 with 7 fans gives 70 + 10·log10(7) ≈ 70 +
                        // 8.45 = 78.45 dB.
                        outdata.L4A100 = args.Item.Sounds.Level4AWeighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted200 > 0)
                    {
                        outdata.L4A200 = args.Item.Sounds.Level4AWeighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted400 > 0)
                    {
                        outdata.L4A400 = args.Item.Sounds.Level4AWeighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level4AWeighted800 > 0)
                    {
                        outdata.L4A800 = args.Item.Sounds.Level4AWeighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level6AWeighted006 > 0)
                    {
                        // Group 6 A-weighted fields read Level6AWeighted. They stay separate from
                        // the 6d A-weighted group that follows.
                        outdata.L6A006 = args.Item.Sounds.Level6AWeighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted012 > 0)
                    {
                        outdata.L6A012 = args.Item.Sounds.Level6AWeighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted025 > 0)
                    {
                        outdata.L6A025 = args.Item.Sounds.Level6AWeighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted050 > 0)
                    {
                        outdata.L6A050 = args.Item.Sounds.Level6AWeighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted100 > 0)
                    {
                        // The A-weighted value in a band is raised by the same amount as the
                        // unweighted value in that band, so their difference before and after
                        // stacking is the same.
                        outdata.L6A100 = args.Item.Sounds.Level6AWeighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted200 > 0)
                    {
                        outdata.L6A200 = args.Item.Sounds.Level6AWeighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted400 > 0)
                    {
                        outdata.L6A400 = args.Item.Sounds.Level6AWeighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6AWeighted800 > 0)
                    {
                        outdata.L6A800 = args.Item.Sounds.Level6AWeighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level6dAWeighted06 > 0)
                    {
                        // L6dA06 reads Level6dAWeighted06. The L6dA pairs match by their two-digit
                        // suffix, as the L6dw pairs do.
                        outdata.L6dA06 = args.Item.Sounds.Level6dAWeighted06 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted12 > 0)
                    {
                        outdata.L6dA12 = args.Item.Sounds.Level6dAWeighted12 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted25 > 0)
                    {
                        outdata.L6dA25 = args.Item.Sounds.Level6dAWeighted25 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted50 > 0)
                    {
                        outdata.L6dA50 = args.Item.Sounds.Level6dAWeighted50 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted10 > 0)
                    {
                        // L6dA10 is the fifth band of this group. It reads Level6dAWeighted10 and
                        // comes after the 50 band.
                        outdata.L6dA10 = args.Item.Sounds.Level6dAWeighted10 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted20 > 0)
                    {
                        outdata.L6dA20 = args.Item.Sounds.Level6dAWeighted20 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted40 > 0)
                    {
                        outdata.L6dA40 = args.Item.Sounds.Level6dAWeighted40 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level6dAWeighted80 > 0)
                    {
                        outdata.L6dA80 = args.Item.Sounds.Level6dAWeighted80 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level7AWeighted006 > 0)
                    {
                        // Group 7 A-weighted fields read Level7AWeighted, matched by suffix.
                        outdata.L7A006 = args.Item.Sounds.Level7AWeighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted012 > 0)
                    {
                        outdata.L7A012 = args.Item.Sounds.Level7AWeighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted025 > 0)
                    {
                        outdata.L7A025 = args.Item.Sounds.Level7AWeighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted050 > 0)
                    {
                        outdata.L7A050 = args.Item.Sounds.Level7AWeighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted100 > 0)
                    {
                        // Example: 64 dB with 9 fans gives 64 + 10·log10(9) ≈ 64 + 9.54 = 73.54
                        // dB.
                        outdata.L7A100 = args.Item.Sounds.Level7AWeighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted200 > 0)
                    {
                        outdata.L7A200 = args.Item.Sounds.Level7AWeighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted400 > 0)
                    {
                        outdata.L7A400 = args.Item.Sounds.Level7AWeighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level7AWeighted800 > 0)
                    {
                        outdata.L7A800 = args.Item.Sounds.Level7AWeighted800 + (10 * Math.Log10(args.StackableNumber));
                    }

                    if (args.Item.Sounds.Level5AWeighted006 > 0)
                    {
                        // Group 5 A-weighted fields read Level5AWeighted. This is the last group
                        // raised.
                        outdata.L5A006 = args.Item.Sounds.Level5AWeighted006 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted012 > 0)
                    {
                        outdata.L5A012 = args.Item.Sounds.Level5AWeighted012 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted025 > 0)
                    {
                        outdata.L5A025 = args.Item.Sounds.Level5AWeighted025 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted050 > 0)
                    {
                        outdata.L5A050 = args.Item.Sounds.Level5AWeighted050 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted100 > 0)
                    {
                        // Each of these blocks writes only its own field, so leaving out or adding
                        // a band changes no other output.
                        outdata.L5A100 = args.Item.Sounds.Level5AWeighted100 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted200 > 0)
                    {
                        outdata.L5A200 = args.Item.Sounds.Level5AWeighted200 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted400 > 0)
                    {
                        outdata.L5A400 = args.Item.Sounds.Level5AWeighted400 + (10 * Math.Log10(args.StackableNumber));
                    }
                    if (args.Item.Sounds.Level5AWeighted800 > 0)
                    {
                        // This is the last band. After it, control leaves both conditions and
                        // reaches the success return with every field either raised or zero.
                        outdata.L5A800 = args.Item.Sounds.Level5AWeighted800 + (10 * Math.Log10(args.StackableNumber));
                    }
                }
            }
            else
            {
                // This branch is checked only after the fan code was found. An unknown code with a
                // bad count therefore reports InvalidFanCode, not NoResults.
                return new BlackBox4Library.GetStackableDataResponse(BlackBox4Library.ErrorCode.NoResults);
            }
        }
        catch (Exception ex)
        {
            // No exception leaves this method. Lookup errors, typed-row errors and failures while
            // filling the output are all wrapped in the response, and any partly filled outdata is
            // dropped.
            return new BlackBox4Library.GetStackableDataResponse(ex);
        }

        // This point is reached both for stacked types and for types that are not stacked. In the
        // second case every field is zero.
        return new BlackBox4Library.GetStackableDataResponse(outdata);
    }
}
