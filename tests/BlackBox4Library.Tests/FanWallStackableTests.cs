/*
 * Tests GetFanWallData, which spreads one total flow over several identical fans that fit a wall,
 * and GetStackableData, which combines N identical fans into one. The constructor turns motor
 * bonding off with SetMotorBond, and Dispose sets it back to BondON. xUnit builds a new instance
 * for each test, so every test runs with bonding off. Selection arguments and lookups come from
 * the FanSelectionTests helpers, so these expectations rest on the same selection results as that
 * class.
 */
using System;
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // GetFanWallData e GetStackableData sul database di esempio, con MotorBond spento come in FanSelectionTests
    public class FanWallStackableTests : IDisposable
    {
        /// <summary>
        /// Opened fresh for each test instance.
        /// </summary>
        private readonly BlackBox box;

        public FanWallStackableTests()
        {
            box = SampleDatabase.Open();
            box.SetMotorBond("BondOFF");
        }

        public void Dispose()
        {
            box.SetMotorBond("BondON");
        }

        [Fact]
        public void GetFanWallDataListsTheUnitCountsThatFitTheWall()
        {
            GetFanWallDataArgs args = new GetFanWallDataArgs();
            args.Height = 2100;
            args.Width = 2100;
            // The total flow is 14400 m3/h, in the CR series.
            args.Args = FanSelectionTests.Args(14400, 800, "CR");
            GetFanWallDataResponse response = box.GetFanWallData(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            GetFanWallOutputData[] wall = response.Data;
            // passo = 2 diametri esterni: CR-500 (520 mm) 1040 mm, 4.41 m2 / 1.08 m2 = 4 ventole;
            // CR-400 (415 mm) 830 mm, 4.41 / 0.69 = 6 ventole
            Assert.Equal(new[] { 2, 3, 4 }, wall.Where(w => w.Item.FanCode == "CR-500").Select(w => w.Units));
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, wall.Where(w => w.Item.FanCode == "CR-400").Select(w => w.Units));
            foreach (GetFanWallOutputData unit in wall)
            {
                // Each unit takes an equal share, for example 14400 / 3 = 4800 m3/h. The selected
                // item's WorkingFlow must be that same share.
                Assert.Equal(14400.0 / unit.Units, unit.UnitVolume, 9);
                Assert.Equal(unit.UnitVolume, unit.Item.WorkingFlow, 9);
            }
            // la coppia da 7200 m3/h e' la selezione di GetFans per 7200 m3/h
            GetFanWallOutputData pair = wall.Single(w => w.Units == 2 && w.Item.FanCode == "CR-500");
            Assert.Equal(1380, pair.Item.WorkingRPM);
            // segnata la sola (o le sole) di massimo rendimento statico
            double best = wall.Max(w => w.Item.StaticEfficiency);
            // The maximum is taken over the whole result, not per fan code. Equality is exact, so
            // every entry tied at the top is flagged 1 and all others 0.
            Assert.All(wall, w => Assert.Equal(w.Item.StaticEfficiency == best ? 1 : 0, w.Item.MaxEfficiencyFlag));
            Assert.Contains(wall, w => w.Item.MaxEfficiencyFlag == 1);

            // parete stretta 500 x 14000 per 21600 m3/h: 7 m2 / 1.08 m2 = 6 CR-500, ma al passo stretto
            // 1.4 * 520 = 728 mm nessuna fila entra in 500 mm: una ventola in meno
            args.Width = 14000;
            args.Height = 500;
            args.Args = FanSelectionTests.Args(21600, 800, "CR");
            response = box.GetFanWallData(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            Assert.Equal(new[] { 2, 3, 4, 5 }, response.Data.Where(w => w.Item.FanCode == "CR-500").Select(w => w.Units));

            args.Height = 0;
            // A zero height or a negative width is refused with InvalidInputParameters.
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetFanWallData(ref args).ErrorCode);
            args.Height = 2100;
            args.Width = -1;
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetFanWallData(ref args).ErrorCode);
        }

        [Fact]
        public void GetStackableDataRaisesEveryLevelByTenLogN()
        {
            // AX series with total pressure and a ducted outlet. AcousticData makes the selection
            // fill Sounds, which the stacked levels are built from.
            GetFansArgs fansArgs = FanSelectionTests.Args(5400, 1000, "AX", PressureType.Total, OutletType.Ducted);
            fansArgs.AcousticData = true;
            GetFanOutputData fan = FanSelectionTests.Fan(FanSelectionTests.Fans(box, fansArgs), "AX-500M");
            GetStackableDataArgs args = new GetStackableDataArgs();
            args.Item = fan;
            args.StackableNumber = 4;
            GetStackableDataResponse response = box.GetStackableData(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            GetStackableOutputData stack = response.Data;
            // For 4 fans, 10 * log10(4) = 6.0206 dB.
            double gain = 10 * Math.Log10(4);
            Sounds s = fan.Sounds;
            // Power adds linearly, so the total is 4 times the single working power.
            Assert.Equal(4 * fan.WorkingPower, stack.TotalPower, 9);
            // Single levels and stacked fields are paired by position because their names differ,
            // for example Level3Unweighted006 and L3w006. The two arrays must stay aligned.
            double[] single = { s.WorkingLw3, s.WorkingLwA3, s.WorkingLw4, s.WorkingLwA4, s.WorkingLw6d, s.WorkingLwA6d, s.WorkingLw5, s.WorkingLwA5,
                s.Level3Unweighted006, s.Level3AWeighted800, s.Level4Unweighted025, s.Level4AWeighted400, s.Level6dUnweighted10, s.Level6dAWeighted80,
                s.Level5Unweighted200, s.Level5AWeighted006 };
            double[] stacked = { stack.WorkingLw3, stack.WorkingLwA3, stack.WorkingLw4, stack.WorkingLwA4, stack.WorkingLw6d, stack.WorkingLwA6d, stack.WorkingLw5, stack.WorkingLwA5,
                stack.L3w006, stack.L3A800, stack.L4w025, stack.L4A400, stack.L6dw10, stack.L6dA80, stack.L5w200, stack.L5A006 };
            for (int i = 0; i < single.Length; i++)
            {
                // Each level must be non-zero, so the added gain is really checked on every entry.
                Assert.True(single[i] > 0, "level " + i);
                Assert.Equal(single[i] + gain, stacked[i], 9);
            }
            // livelli assenti restano 0
            Assert.Equal(0, stack.WorkingLw6);
            Assert.Equal(0, stack.L7w006);

            args.Item.FanCode = "XX-1";
            Assert.Same(ErrorCode.InvalidFanCode, box.GetStackableData(ref args).ErrorCode);
            args.Item.FanCode = fan.FanCode;
            // Counts of 0 and 31 both give NoResults, not an input error.
            foreach (int count in new[] { 0, 31 })
            {
                args.StackableNumber = count;
                Assert.Same(ErrorCode.NoResults, box.GetStackableData(ref args).ErrorCode);
            }
        }
    }
}
