using System;

namespace BlackBox4Library {
	static class SoundCalculator {

		/// <summary>
		/// Rescales every sound level from WorkingRPM to EffectiveRPM with the same rule. If either
		/// speed is not positive, no level is computed and the Sounds object is returned as
		/// constructed.
		/// </summary>
		public static GetEffectiveSoundsResponse GetEffectiveSounds(ref BBDataSet data, GetEffectiveSoundsArgs args) {


			Sounds soud = new Sounds();

			try {
				// This guard keeps the logarithm off zero or negative ratios for the whole set.
				// GetEffectiveSoundRow also repeats the check for each value.
				if (args.EffectiveRPM > 0 && args.WorkingRPM > 0) {
					
					// Lw and LwA pairs are scaled by the same amount. The rule shifts decibels by
					// a constant, so A-weighting does not change the offset.
					soud.WorkingLw3 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw3);
					soud.WorkingLwA3 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA3);
					soud.WorkingLw4 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw4);
					soud.WorkingLwA4 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA4);
					soud.WorkingLw6 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw6);
					soud.WorkingLwA6 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA6);
					soud.WorkingLw6d = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw6d);
					soud.WorkingLwA6d = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA6d);
					soud.WorkingLw7 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw7);
					soud.WorkingLwA7 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA7);
					soud.WorkingLw5 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLw5);
					soud.WorkingLwA5 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.WorkingLwA5);

					// Each band level is scaled on its own. The band totals above are not
					// recomputed from the bands, so totals and bands are each shifted by the same
					// offset.
					soud.Level3Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted006);
					soud.Level3Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted012);
					soud.Level3Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted025);
					soud.Level3Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted050);
					soud.Level3Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted100);
					soud.Level3Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted200);
					soud.Level3Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted400);
					soud.Level3Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3Unweighted800);
					soud.Level4Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted006);
					soud.Level4Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted012);
					soud.Level4Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted025);
					soud.Level4Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted050);
					soud.Level4Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted100);
					soud.Level4Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted200);
					soud.Level4Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted400);
					soud.Level4Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4Unweighted800);
					soud.Level6Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted006);
					soud.Level6Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted012);
					soud.Level6Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted025);
					soud.Level6Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted050);
					soud.Level6Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted100);
					soud.Level6Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted200);
					soud.Level6Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted400);
					soud.Level6Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6Unweighted800);
					// The 6d band names use two digits, unlike the other series, and must match
					// the Sounds fields exactly.
					soud.Level6dUnweighted06 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted06);
					soud.Level6dUnweighted12 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted12);
					soud.Level6dUnweighted25 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted25);
					soud.Level6dUnweighted50 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted50);
					soud.Level6dUnweighted10 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted10);
					soud.Level6dUnweighted20 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted20);
					soud.Level6dUnweighted40 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted40);
					soud.Level6dUnweighted80 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dUnweighted80);
					soud.Level7Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted006);
					soud.Level7Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted012);
					soud.Level7Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted025);
					soud.Level7Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted050);
					soud.Level7Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted100);
					soud.Level7Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted200);
					soud.Level7Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted400);
					soud.Level7Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7Unweighted800);
					soud.Level5Unweighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted006);
					soud.Level5Unweighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted012);
					soud.Level5Unweighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted025);
					soud.Level5Unweighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted050);
					soud.Level5Unweighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted100);
					soud.Level5Unweighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted200);
					soud.Level5Unweighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted400);
					soud.Level5Unweighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5Unweighted800);
					soud.Level3AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted006);
					soud.Level3AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted012);
					soud.Level3AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted025);
					soud.Level3AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted050);
					soud.Level3AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted100);
					soud.Level3AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted200);
					soud.Level3AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted400);
					soud.Level3AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level3AWeighted800);
					soud.Level4AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted006);
					soud.Level4AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted012);
					soud.Level4AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted025);
					soud.Level4AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted050);
					soud.Level4AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted100);
					soud.Level4AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted200);
					soud.Level4AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted400);
					soud.Level4AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level4AWeighted800);
					soud.Level6AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted006);
					soud.Level6AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted012);
					soud.Level6AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted025);
					soud.Level6AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted050);
					soud.Level6AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted100);
					soud.Level6AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted200);
					soud.Level6AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted400);
					soud.Level6AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6AWeighted800);
					soud.Level6dAWeighted06 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted06);
					soud.Level6dAWeighted12 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted12);
					soud.Level6dAWeighted25 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted25);
					soud.Level6dAWeighted50 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted50);
					soud.Level6dAWeighted10 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted10);
					soud.Level6dAWeighted20 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted20);
					soud.Level6dAWeighted40 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted40);
					soud.Level6dAWeighted80 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level6dAWeighted80);
					soud.Level7AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted006);
					soud.Level7AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted012);
					soud.Level7AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted025);
					soud.Level7AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted050);
					soud.Level7AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted100);
					soud.Level7AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted200);
					soud.Level7AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted400);
					soud.Level7AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level7AWeighted800);
					soud.Level5AWeighted006 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted006);
					soud.Level5AWeighted012 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted012);
					soud.Level5AWeighted025 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted025);
					soud.Level5AWeighted050 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted050);
					soud.Level5AWeighted100 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted100);
					soud.Level5AWeighted200 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted200);
					soud.Level5AWeighted400 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted400);
					soud.Level5AWeighted800 = GetEffectiveSoundRow(args.WorkingRPM, args.EffectiveRPM, args.Sounds.Level5AWeighted800);

				}

			}

			catch (Exception ex) {
				// A failure while filling the levels returns the exception, and any levels already
				// computed are dropped.
				return new GetEffectiveSoundsResponse(ex);

			}



			return new GetEffectiveSoundsResponse(soud);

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
			double working_rpm = System.Convert.ToDouble(workingRPM);

			double effective_rpm = System.Convert.ToDouble(effectiveRPM);

			// A non-positive level means no data. It returns 0 instead of a scaled value, so empty
			// bands stay 0. Zero or negative speeds would make the logarithm undefined.
			if (effective_rpm > 0 && working_rpm > 0 && workingSound > 0) {
				// The result is not clamped. A large slowdown can push a small level below zero,
				// for example 10 dB at a ratio of 0.5 gives -5.05 dB.
				effective_sound = (workingSound + (50 * Math.Log10(effective_rpm / working_rpm)));
			}

			return effective_sound;



		}



	}
}
