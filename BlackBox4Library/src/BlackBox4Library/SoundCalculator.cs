/*
 * Rescales a fan's sound power levels from one speed to another. GetEffectiveSounds reads every
 * total and band field of args.Sounds. It passes each field with the same working and effective
 * speeds to GetEffectiveSoundRow and stores the result in the same-named field of a new Sounds
 * object. The filled object, or any exception raised on the way, comes back wrapped in a
 * GetEffectiveSoundsResponse. Nothing is kept between calls, and the data argument plays no part
 * in the calculation.
 */
using System;

namespace BlackBox4Library {
	/// <summary>
	/// The class has no access modifier, so it is internal to this assembly. It holds no fields, so
	/// concurrent calls share no state and need no locking.
	/// </summary>
	static class SoundCalculator {

		/// <summary>
		/// Rescales every sound level from WorkingRPM to EffectiveRPM with the same rule. If either
		/// speed is not positive, no level is computed and the Sounds object is returned as
		/// constructed.
		/// </summary>
		public static GetEffectiveSoundsResponse GetEffectiveSounds(ref BBDataSet data, GetEffectiveSoundsArgs args) {


			// A fresh object is filled while args.Sounds is only read, so the caller's input
			// levels are never changed here.
			Sounds effectiveSounds = new Sounds();

			// The try also covers reading args and args.Sounds. A null args or a null Sounds
			// throws inside it and comes back as an exception response instead of escaping to the
			// caller.
			try {
				// This guard keeps the logarithm off zero or negative ratios for the whole set.
				// GetEffectiveSoundRow also repeats the check for each value.
				if (args.EffectiveRPM > 0 && args.WorkingRPM > 0) {
					
					// Lw and LwA pairs are scaled by the same amount. The rule shifts decibels by
					// a constant, so A-weighting does not change the offset.
					effectiveSounds.WorkingLw3 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw3);
					// Example with WorkingRPM 1000 and EffectiveRPM 1500: the ratio is 1.5 and
					// log10(1.5) is about 0.1761, so 50 times that gives 8.80 dB. A WorkingLw3 of
					// 90 becomes 98.80, and a WorkingLwA3 of 85 becomes 93.80.
					effectiveSounds.WorkingLwA3 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA3);
					effectiveSounds.WorkingLw4 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw4);
					effectiveSounds.WorkingLwA4 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA4);
					// Slowing down lowers every positive level. At 1500 working and 1000 effective
					// the ratio is 0.667, log10 is about -0.176, and each level drops by 8.80 dB.
					effectiveSounds.WorkingLw6 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw6);
					effectiveSounds.WorkingLwA6 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA6);
					effectiveSounds.WorkingLw6d = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw6d);
					effectiveSounds.WorkingLwA6d = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA6d);
					effectiveSounds.WorkingLw7 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw7);
					effectiveSounds.WorkingLwA7 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA7);
					// Each assignment reads only args.Sounds and the two speeds, so the order of
					// these lines does not matter. The 5 pair coming after 7 changes nothing.
					effectiveSounds.WorkingLw5 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw5);
					effectiveSounds.WorkingLwA5 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA5);

					// Each band level is scaled on its own. The band totals above are not
					// recomputed from the bands, so totals and bands are each shifted by the same
					// offset.
					effectiveSounds.Level3Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted006);
					// Because every band gets the same offset, the spectrum keeps its shape. Bands
					// of 70 and 80 dB at a ratio of 1.5 become 78.80 and 88.80, still 10 dB apart.
					effectiveSounds.Level3Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted012);
					// No rounding is applied, so 90 at a ratio of 1.5 comes back as about
					// 98.80456, and any rounding is left to the caller.
					effectiveSounds.Level3Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted025);
					effectiveSounds.Level3Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted050);
					effectiveSounds.Level3Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted100);
					effectiveSounds.Level3Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted200);
					effectiveSounds.Level3Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted400);
					effectiveSounds.Level3Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted800);
					// Every series has the same eight band suffixes, 006 to 800. Each output field
					// reads the input field of the same name, and only that exact pairing keeps a
					// band's value in its own band.
					effectiveSounds.Level4Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted006);
					effectiveSounds.Level4Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted012);
					effectiveSounds.Level4Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted025);
					effectiveSounds.Level4Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted050);
					// With equal speeds the ratio is 1 and log10(1) is 0, so every positive level
					// is returned unchanged. For example, 1450 and 1450 rpm leave 82 dB at 82.
					effectiveSounds.Level4Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted100);
					effectiveSounds.Level4Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted200);
					effectiveSounds.Level4Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted400);
					effectiveSounds.Level4Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted800);
					effectiveSounds.Level6Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted006);
					effectiveSounds.Level6Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted012);
					effectiveSounds.Level6Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted025);
					effectiveSounds.Level6Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted050);
					effectiveSounds.Level6Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted100);
					effectiveSounds.Level6Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted200);
					// A tenfold change in speed moves each positive level by exactly 50 dB, since
					// log10(10) is 1. At one tenth of the speed, 90 dB drops to 40.
					effectiveSounds.Level6Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted400);
					effectiveSounds.Level6Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted800);
					// The 6d band names use two digits, unlike the other series, and must match
					// the Sounds fields exactly.
					effectiveSounds.Level6dUnweighted06 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted06);
					// The 6d suffixes run 06, 12, 25, 50 and then 10, 20, 40, 80. So
					// Level6dUnweighted10 comes after the 50 field, not before the 12 field.
					effectiveSounds.Level6dUnweighted12 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted12);
					effectiveSounds.Level6dUnweighted25 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted25);
					effectiveSounds.Level6dUnweighted50 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted50);
					effectiveSounds.Level6dUnweighted10 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted10);
					effectiveSounds.Level6dUnweighted20 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted20);
					effectiveSounds.Level6dUnweighted40 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted40);
					effectiveSounds.Level6dUnweighted80 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted80);
					effectiveSounds.Level7Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted006);
					effectiveSounds.Level7Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted012);
					effectiveSounds.Level7Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted025);
					effectiveSounds.Level7Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted050);
					effectiveSounds.Level7Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted100);
					effectiveSounds.Level7Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted200);
					effectiveSounds.Level7Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted400);
					effectiveSounds.Level7Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted800);
					effectiveSounds.Level5Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted006);
					effectiveSounds.Level5Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted012);
					effectiveSounds.Level5Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted025);
					effectiveSounds.Level5Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted050);
					effectiveSounds.Level5Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted100);
					effectiveSounds.Level5Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted200);
					effectiveSounds.Level5Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted400);
					effectiveSounds.Level5Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted800);
					// The A-weighted bands repeat the same per-series layout, starting here with
					// series 3. Each is scaled on its own, apart from its unweighted counterpart.
					effectiveSounds.Level3AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted006);
					effectiveSounds.Level3AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted012);
					effectiveSounds.Level3AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted025);
					effectiveSounds.Level3AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted050);
					effectiveSounds.Level3AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted100);
					effectiveSounds.Level3AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted200);
					effectiveSounds.Level3AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted400);
					effectiveSounds.Level3AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted800);
					// Weighted and unweighted values of one band are never combined. An A-weighted
					// input of 0 stays 0 even when the unweighted value for the same band is
					// shifted.
					effectiveSounds.Level4AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted006);
					effectiveSounds.Level4AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted012);
					effectiveSounds.Level4AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted025);
					effectiveSounds.Level4AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted050);
					effectiveSounds.Level4AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted100);
					effectiveSounds.Level4AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted200);
					effectiveSounds.Level4AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted400);
					effectiveSounds.Level4AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted800);
					effectiveSounds.Level6AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted006);
					effectiveSounds.Level6AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted012);
					effectiveSounds.Level6AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted025);
					effectiveSounds.Level6AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted050);
					effectiveSounds.Level6AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted100);
					effectiveSounds.Level6AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted200);
					effectiveSounds.Level6AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted400);
					effectiveSounds.Level6AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted800);
					// The A-weighted 6d fields use the same two-digit suffixes, in the same order,
					// as the unweighted 6d fields above.
					effectiveSounds.Level6dAWeighted06 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted06);
					effectiveSounds.Level6dAWeighted12 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted12);
					effectiveSounds.Level6dAWeighted25 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted25);
					effectiveSounds.Level6dAWeighted50 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted50);
					effectiveSounds.Level6dAWeighted10 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted10);
					effectiveSounds.Level6dAWeighted20 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted20);
					effectiveSounds.Level6dAWeighted40 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted40);
					effectiveSounds.Level6dAWeighted80 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted80);
					effectiveSounds.Level7AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted006);
					effectiveSounds.Level7AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted012);
					effectiveSounds.Level7AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted025);
					effectiveSounds.Level7AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted050);
					effectiveSounds.Level7AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted100);
					effectiveSounds.Level7AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted200);
					effectiveSounds.Level7AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted400);
					effectiveSounds.Level7AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted800);
					effectiveSounds.Level5AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted006);
					effectiveSounds.Level5AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted012);
					effectiveSounds.Level5AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted025);
					effectiveSounds.Level5AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted050);
					effectiveSounds.Level5AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted100);
					effectiveSounds.Level5AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted200);
					effectiveSounds.Level5AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted400);
					// A level field added to Sounds must also get a line in this block. Otherwise
					// it stays at its constructed value in the result while all the others are
					// rescaled.
					effectiveSounds.Level5AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted800);

				}

			}

			catch (Exception ex) {
				// A failure while filling the levels returns the exception, and any levels already
				// computed are dropped.
				return new GetEffectiveSoundsResponse(ex);

			}



			// This is reached both after a full fill and when the speed guard skipped it. Zero or
			// negative speeds therefore give a normal response holding an unfilled Sounds object,
			// not an ErrorCode.
			return new GetEffectiveSoundsResponse(effectiveSounds);

		}



		/// <summary>
		/// Speed law for sound power: level plus 50 times log10 of the speed ratio. Example:
		/// doubling speed adds 50 * 0.301 = 15.05 dB, and halving it takes off the same amount.
		/// </summary>
		static double GetEffectiveSoundRow(int workingRPM, double effectiveRPM, double workingSound) {
			// 	EFFECTIVE_SOUND = WORKING_SOUND + 50 * LOG10(EFFECTIVE_RPM / WORKING_RPM)

			double effective_sound = 0;

			// workingRPM is an int while effectiveRPM is a double. Both are made double so the
			// ratio is not integer division.
			double working_rpm = workingRPM;

			// effectiveRPM is already a double and may be fractional, such as 1450.5, which the
			// formula uses as is.
			double effective_rpm = effectiveRPM;

			// A non-positive level means no data. It returns 0 instead of a scaled value, so empty
			// bands stay 0. Zero or negative speeds would make the logarithm undefined.
			if (effective_rpm > 0 && working_rpm > 0 && workingSound > 0) {
				// The result is not clamped. A large slowdown can push a small level below zero,
				// for example 10 dB at a ratio of 0.5 gives -5.05 dB.
				effective_sound = (workingSound + (50 * Math.Log10(effective_rpm / working_rpm)));
			}

			// A result of 0 means either no input level or a rejected speed, and the caller cannot
			// tell which from the value alone.
			return effective_sound;



		}



	}
}
