/*
 * Tests BlackBox's effective-duty calculations on fans from the sample database.
 * GetEffectivePerformance moves a working point to the speed the drive really gives, then checks
 * the input, the fan limits and the motor limits. GetEffectiveSounds shifts acoustic levels by the
 * speed ratio, and GetInteraxData picks an interaxis and a motor rail for a motor size. Belt gives
 * a valid belt-drive duty, so each check changes one field and expects one ErrorCode. ErrorCode
 * results are compared with Assert.Same, so each code is a single shared instance.
 */
using System;
using System.Linq;
using System.Reflection;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Punto di lavoro effettivo del CR-500 (MaxRPM 2500, MaxPower 30), acustica effettiva e interasse
    public class EffectiveDutyTests
    {
        /// <summary>
        /// The valid belt duty is 1000 rpm, 5 kW, 5000 m3/h at 600/500 Pa, driven by a 1450 rpm
        /// motor through 125/180 mm pulleys. Each call builds a new value, so changes made by one
        /// check never reach the next.
        /// </summary>
        static GetEffectivePerformanceArgs Belt()
        {
            return new GetEffectivePerformanceArgs
            {
                FanCode = "CR-500", WorkingRPM = 1000, WorkingPower = 5.0, Volume = 5000, TotalPressure = 600,
                StaticPressure = 500, MotorRPM = 1450, MotorPulleyDiameter = 125, FanPulleyDiameter = 180,
                Frequency = 50, MotorPower = 7.5, DRFCoefficient = 5, TransmissionType = TransmissionType.Belt,
                Density = 1.2, DensityStart = 1.2, Temperature = 20
            };
        }

        /// <summary>
        /// Takes args by value so it can be called from lambdas and straight on Belt(); a method's
        /// return value cannot be passed by ref.
        /// </summary>
        static GetEffectivePerformanceResponse Run(BlackBox box, GetEffectivePerformanceArgs args)
        {
            return box.GetEffectivePerformance(ref args);
        }

        /// <summary>
        /// The tolerance is relative to the expected value, with a floor of 1 on the scale. For
        /// 607.2216 the allowed gap is about 6.07e-4; for expected values below 1 it is an absolute
        /// 1e-6.
        /// </summary>
        static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-6 * Math.Max(1, Math.Abs(expected)), $"expected {expected}, got {actual}");
        }

        [Fact]
        public void GetEffectivePerformanceMovesTheDutyToTheDriveSpeed()
        {
            BlackBox box = SampleDatabase.Open();
            GetEffectivePerformanceResponse belt = Run(box, Belt());
            Assert.True(!belt.HasErrors, belt.Exception?.ToString() ?? belt.ErrorCode.Description);
            // 1450 * 125 / 180 = 1006.9 -> 1006: portata * 1.006, pressioni * 1.006^2, potenza * 1.006^3
            Assert.Equal(1006, belt.Data.EffectiveRPM);
            // With the float ratio 1006 / 1000, the expected power is about 5 * 1.018108 = 5.0905
            // kW.
            Near(5.0 * Math.Pow((float)1006 / 1000, 3), belt.Data.EffectivePower);
            Near(5030, belt.Data.EffectiveVolume);
            // Expected values: 5000 * 1.006 = 5030, 600 * 1.012036 = 607.2216 and 500 * 1.012036 =
            // 506.018.
            Near(607.2216, belt.Data.EffectiveTotalPressure);
            Near(506.018, belt.Data.EffectiveStaticPressure);

            // diretto: la ventola gira a 1450 (5 * (1450/1400)^3 = 5.555 kW); inverter: resta a WorkingRPM
            GetEffectivePerformanceArgs direct = Belt();
            direct.TransmissionType = TransmissionType.Direct;
            direct.WorkingRPM = 1400;
            // With direct drive the pulleys are still set but play no part: the effective speed
            // equals MotorRPM.
            Assert.Equal(1450, Run(box, direct).Data.EffectiveRPM);
            GetEffectivePerformanceArgs inverter = Belt();
            inverter.TransmissionType = TransmissionType.Inverter;
            GetEffectivePerformanceResponse inv = Run(box, inverter);
            Assert.True(!inv.HasErrors, inv.Exception?.ToString() ?? inv.ErrorCode.Description);
            // With an inverter the speed ratio is 1, so power and every other value stay at the
            // working point.
            Assert.Equal(1000, inv.Data.EffectiveRPM);
            Near(5.0, inv.Data.EffectivePower);
        }

        [Fact]
        public void GetEffectivePerformanceChecksItsInputAndTheFanLimits()
        {
            BlackBox box = SampleDatabase.Open();
            // run applies one change to a fresh Belt() and returns only the ErrorCode, so each
            // line isolates a single failing check.
            Func<Func<GetEffectivePerformanceArgs, GetEffectivePerformanceArgs>, ErrorCode> run = change => Run(box, change(Belt())).ErrorCode;
            // Each input refuses zero or negative values with its own code. Both pressures share
            // InvalidPressure, both pulleys share InvalidPulleyDiameter and both densities share
            // InvalidMDensity.
            Assert.Same(ErrorCode.InvalidFanCode, run(a => { a.FanCode = ""; return a; }));
            Assert.Same(ErrorCode.InvalidWorkingRPM, run(a => { a.WorkingRPM = 0; return a; }));
            Assert.Same(ErrorCode.InvalidWorkingPower, run(a => { a.WorkingPower = 0; return a; }));
            Assert.Same(ErrorCode.InvalidVolume, run(a => { a.Volume = 0; return a; }));
            Assert.Same(ErrorCode.InvalidPressure, run(a => { a.TotalPressure = -1; return a; }));
            Assert.Same(ErrorCode.InvalidPressure, run(a => { a.StaticPressure = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMotorRPM, run(a => { a.MotorRPM = 0; return a; }));
            Assert.Same(ErrorCode.InvalidPulleyDiameter, run(a => { a.MotorPulleyDiameter = -1; return a; }));
            Assert.Same(ErrorCode.InvalidPulleyDiameter, run(a => { a.FanPulleyDiameter = -1; return a; }));
            Assert.Same(ErrorCode.InvalidMotorFrequency, run(a => { a.Frequency = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMotorPower, run(a => { a.MotorPower = 0; return a; }));
            Assert.Same(ErrorCode.InvalidDRFCoefficient, run(a => { a.DRFCoefficient = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMDensity, run(a => { a.Density = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMDensity, run(a => { a.DensityStart = -1; return a; }));
            // A well-formed code that is not in the database passes the input checks and comes
            // back as NoResults, while an empty code gives InvalidFanCode.
            Assert.Same(ErrorCode.NoResults, run(a => { a.FanCode = "XX-1"; return a; }));
            // CR-400 non ammette la cinghia; a cinghia servono entrambe le pulegge
            Assert.Same(ErrorCode.InvalidTransmissionType, run(a => { a.FanCode = "CR-400"; return a; }));
            Assert.Same(ErrorCode.InvalidPulleyDiameter, run(a => { a.FanPulleyDiameter = 0; return a; }));

            // 2900 * 125/160 = 2265 rpm: sotto 2500, ma non sotto 2500 * 0.85 col declassamento AISI
            Func<GetEffectivePerformanceArgs, GetEffectivePerformanceArgs> fast = a =>
            {
                // WorkingPower 1 and MotorPower 55 keep the power checks well clear, so only the
                // speed limits decide the variants below.
                a.MotorRPM = 2900; a.FanPulleyDiameter = 160; a.WorkingPower = 1; a.MotorPower = 55; return a;
            };
            // The baseline must pass, so the failures below come from the single change each one
            // makes.
            Assert.Same(ErrorCode.NoErrors, run(fast));
            // With AISIDowngrade the limit becomes 2500 * 0.85 = 2125, below the 2265 rpm this
            // drive gives.
            Assert.Same(ErrorCode.InvalidEffectiveRPM, run(a => { a = fast(a); a.AISIDowngrade = true; return a; }));
            // Equal pulleys pass the full 2900 rpm of the motor, above the fan's 2500.
            Assert.Same(ErrorCode.InvalidEffectiveRPM, run(a => { a = fast(a); a.FanPulleyDiameter = 125; return a; }));
            // 1450 * 150/125 = 1740 rpm: 6 * 1.74^3 = 31.6 kW, oltre i 30 della ventola; con 30 kW di
            // motore manca prima la potenza del motore
            Func<GetEffectivePerformanceArgs, GetEffectivePerformanceArgs> heavy = a =>
            {
                a.MotorPulleyDiameter = 150; a.FanPulleyDiameter = 125; a.WorkingPower = 6; a.MotorPower = 55; return a;
            };
            // MotorPower 55 leaves the motor with enough power, so only the fan's 30 kW limit is
            // exceeded.
            Assert.Same(ErrorCode.InvalidEffectivePower, run(heavy));
            Assert.Same(ErrorCode.InsufficientMotorPower, run(a => { a = heavy(a); a.MotorPower = 30; return a; }));
        }

        [Fact]
        public void GetEffectiveSoundsMovesEveryLevelAndBandBy50Log10OfTheSpeedRatio()
        {
            BlackBox box = SampleDatabase.Open();
            // Takes every public double instance field of Sounds. The count of 108 pins that set,
            // so adding or removing a level field fails here first.
            FieldInfo[] fields = typeof(Sounds).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(double)).ToArray();
            Assert.Equal(108, fields.Length);
            // livelli tutti diversi, cosi' un campo letto al posto di un altro si vede; l'ultimo vuoto
            object sounds = new Sounds();
            for (int i = 0; i < fields.Length - 1; i++)
            {
                // Levels run 60, 60.25, and so on up to 86.5 for field 106; field 107 is left at
                // 0.
                fields[i].SetValue(sounds, 60.0 + i * 0.25);
            }
            // From 1000 to 2000 rpm the speed ratio is exactly 2.
            GetEffectiveSoundsArgs args = new GetEffectiveSoundsArgs { WorkingRPM = 1000, EffectiveRPM = 2000, Sounds = (Sounds)sounds };
            GetEffectiveSoundsResponse response = box.GetEffectiveSounds(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            object moved = response.Data;
            // doppia velocita': + 50 * log10(2) = 15.0515 dB; un livello vuoto resta 0
            for (int i = 0; i < fields.Length - 1; i++)
            {
                // Each level must rise by 50 * log10(2) = 15.0515 within 1e-6. The field name is
                // the failure message, so a mismatch names the level.
                Assert.True(Math.Abs(60.0 + i * 0.25 + 15.051499783 - (double)fields[i].GetValue(moved)) < 1e-6, fields[i].Name);
            }
            Assert.Equal(0.0, (double)fields[fields.Length - 1].GetValue(moved));

            // velocita' effettiva non positiva: tutto a zero
            args.EffectiveRPM = 0;
            response = box.GetEffectiveSounds(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            object zero = response.Data;
            // Every field, including the ones filled above, must be 0, and 0 rpm is not an error.
            Assert.All(fields, f => Assert.Equal(0.0, (double)f.GetValue(zero)));
        }

        /// <summary>
        /// Returns the whole response so a check can read either Data or ErrorCode.
        /// </summary>
        static GetInteraxDataResponse Interax(BlackBox box, string fan, string motorSize, MotorRail rail, Discharge discharge)
        {
            GetInteraxDataArgs args = new GetInteraxDataArgs { FanCode = fan, MotorSize = motorSize, MotorRail = rail, Discharge = discharge };
            return box.GetInteraxData(ref args);
        }

        [Fact]
        public void GetInteraxDataGivesTheInteraxisAndRailOfTheMotorSize()
        {
            BlackBox box = SampleDatabase.Open();
            // 132 in Auto va sulla slitta SY; a 0 gradi la riga preferita (450, SY-A9) vince sulla 480
            GetInteraxDataResponse response = Interax(box, "CR-500", "132", MotorRail.Auto, Discharge.LG00);
            Assert.True(!response.HasErrors, response.Exception?.ToString() ?? response.ErrorCode.Description);
            GetInteraxOutputData data = response.Data;
            Assert.Equal(450, data.Interax);
            Assert.Equal(MotorRail.SY, data.MotorRail);
            Assert.Equal("SY-A9", data.RailName);
        }

        [Fact]
        public void GetInteraxDataChoosesRailAndOrientationAsInteraxQuerySays()
        {
            BlackBox box = SampleDatabase.Open();
            // RD90 ha lo stesso angolo di LG90; SH chiesta esplicitamente (nessuna riga preferita)
            Assert.Equal(470, Interax(box, "CR-500", "132", MotorRail.SY, Discharge.RD90).Data.Interax);
            GetInteraxOutputData sh = Interax(box, "CR-500", "132", MotorRail.SH, Discharge.LG180).Data;
            Assert.Equal(560, sh.Interax);
            Assert.Equal("SH-12", sh.RailName);
            // oltre la 132 Auto sceglie SH
            GetInteraxOutputData big = Interax(box, "CR-500", "160", MotorRail.Auto, Discharge.RD00).Data;
            Assert.Equal(MotorRail.SH, big.MotorRail);
            Assert.Equal(580, big.Interax);
            Assert.Equal("SH-16", big.RailName);
            // An unknown fan gives InvalidFanCode even with MotorRail.Auto.
            Assert.Same(ErrorCode.InvalidFanCode, Interax(box, "XX-1", "132", MotorRail.Auto, Discharge.LG00).ErrorCode);
        }
    }
}
