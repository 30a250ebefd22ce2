/*
 * Tests the motor queries of BlackBox against the sample database: the catalogue listing and
 * single-motor lookups, the candidate motors for a fan's working point under each transmission
 * type, the single proposed motor, the order of input checks, group safety coefficients and the
 * motor-bond switch. Most tests share one static BlackBox, so a test that changes its state with
 * SetMotorBond must put BondON back in a finally block. The helpers build arguments for brand X at
 * 400 V and 50 Hz, and each test changes only the fields it is about.
 */
using System;
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Motori X e TECHTOP del database di esempio; CR-500 ha il legame motore-ventola (FanMotorWeight)
    // su tutte le taglie tranne 100L. Coefficienti CR: I 1.2 e T 1.3 sotto 5 kW, 1.15 e 1.2 da 5 a 50 kW.
    public class MotorTests
    {
        /// <summary>
        /// Opened once and shared by every test in the class; xUnit does not fix the order of
        /// tests, so any state a test changes here must be restored before it returns.
        /// </summary>
        private static readonly BlackBox Box = SampleDatabase.Open();

        /// <summary>
        /// Working and starting density are both 1.2, so density plays no part unless a test raises
        /// DensityStart, as the dense case does with 1.44.
        /// </summary>
        internal static GetMotorsArgs MotorsArgs(string fan, int rpm, double power, TransmissionType type)
        {
            return new GetMotorsArgs { BrandCode = "X", Voltage = 400, Frequency = 50, FanCode = fan, WorkingRPM = rpm, WorkingPower = power, DRFCoefficient = 5, TransmissionType = type, Density = 1.2, DensityStart = 1.2 };
        }

        /// <summary>
        /// Same values as MotorsArgs, so a proposed-motor query sees the same input as the
        /// candidate list it is compared with.
        /// </summary>
        internal static GetProposedMotorArgs ProposedArgs(string fan, int rpm, double power, TransmissionType type)
        {
            return new GetProposedMotorArgs { BrandCode = "X", Voltage = 400, Frequency = 50, FanCode = fan, WorkingRPM = rpm, WorkingPower = power, DRFCoefficient = 5, TransmissionType = type, Density = 1.2, DensityStart = 1.2 };
        }

        /// <summary>
        /// Codes are sorted ordinally so the check does not depend on the order the call returns;
        /// ordinal order puts "X4-11" before "X4-4" because '1' sorts before '4'.
        /// </summary>
        private static string[] Codes(GetMotorsResponse r)
        {
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
            return r.Data.Select(m => m.Code).OrderBy(c => c, StringComparer.Ordinal).ToArray();
        }

        private static string Proposed(GetProposedMotorArgs a)
        {
            // `a` is passed by ref as the method signature requires; only the returned code is
            // checked.
            GetProposedMotorResponse r = Box.GetProposedMotor(ref a);
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
            return r.Data.Code;
        }

        [Fact]
        public void GetMotorsGivesTheWholeCatalogueByBrandPolesPowerFrequency()
        {
            IMotor[] all = Box.GetMotors().Data;
            Assert.Equal(49, all.Length);
            Assert.Equal("BELT-M1", all[0].Code);
            Assert.Equal("X8-7.5", all[48].Code);
            // Each adjacent pair must be ordered by brand, then poles compared as strings, then
            // power, then frequency; equal keys pass because the check is order <= 0.
            for (int i = 1; i < all.Length; i++)
            {
                IMotor a = all[i - 1], b = all[i];
                int order = string.CompareOrdinal(a.Brand, b.Brand);
                if (order == 0) order = string.CompareOrdinal(a.Poles, b.Poles);
                if (order == 0) order = a.Power.CompareTo(b.Power);
                if (order == 0) order = a.Frequency.CompareTo(b.Frequency);
                Assert.True(order <= 0, a.Code + " before " + b.Code);
            }
        }

        [Fact]
        public void GetMotorsDataGivesOneBrandAndNoResultsForAnEmptyOrUnknownBrand()
        {
            // Of the 49 catalogue motors, 32 belong to brand X.
            IMotor[] x = Box.GetMotorsData("X").Data;
            Assert.Equal(32, x.Length);
            Assert.All(x, m => Assert.Equal("X", m.Brand));
            // stessa potenza: prima IE3 poi IE2, poi per codice
            string[] fourPole = x.Where(m => m.Poles == "4").Select(m => m.Code).ToArray();
            // Sorting is by power, so the 60 Hz motors X4-1.5-60 and X4-3.7-60 fall among the 50
            // Hz ones by their kW rating.
            Assert.Equal(new[] { "X4-0.75", "X4-1.5", "X4-1.5-60", "X4-2.2", "X4-3", "X4-3.7-60", "X4-4", "X4-4-IE2" }, fourPole.Take(8));
            Assert.Equal(ErrorCode.NoResults, Box.GetMotorsData("").ErrorCode);
            Assert.Equal(ErrorCode.NoResults, Box.GetMotorsData(null).ErrorCode);
            // A brand or code with a quote in it must come back as NoResults, not as an exception.
            Assert.Equal(ErrorCode.NoResults, Box.GetMotorsData("NO'NE").ErrorCode);
        }

        [Fact]
        public void GetAvailableMotorsGivesEachBrandVoltageFrequencyWithTheBrandDescription()
        {
            GetAvailableMotorsResponse r = Box.GetAvailableMotors();
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            // One entry per brand, voltage and frequency combination: X has two, TECHTOP only 400
            // V at 50 Hz.
            Assert.Equal(new[] { "TECHTOP 400 50 Techtop - three-phase IE3 motors", "X 400 50 X Motors - three-phase IE3 motors", "X 460 60 X Motors - three-phase IE3 motors" },
                r.Data.Select(c => c.Brand + " " + c.Voltage + " " + c.Frequency + " " + c.Description));
        }

        [Fact]
        public void GetMotorDataGivesEveryMemberOfOneMotor()
        {
            IMotor m = Box.GetMotorData("X4-3").Data;
            // Compared as object arrays, so each boxed value must match in type as well as value:
            // 1440 must be an int and 28.0 a double, because an int 28 does not equal a double
            // 28.0.
            Assert.Equal(new object[] { "X4-3", "X", "B3", "X 100L-4 3 kW IE3", "100L", "IP55", "F", "4", "6206-2Z", 1440, 1728, 28.0, 80.0, 400, 50, 40000, 3.0 },
                new object[] { m.Code, m.Brand, m.MotorType, m.Name, m.Size, m.Class, m.Isolation, m.Poles, m.BearingType, m.RPM, m.RPMB, m.ShaftDiameter, m.MinPulleyDiameter, m.Voltage, m.Frequency, m.MaxLife, m.Power });
            Assert.Equal(new object[] { 1200.0, 3.0, 3.45, 4.0, "IE3", 6.1, 87.7, 26.0, "100L", 60.0, 100.0, 140.0, 385.0, 0.0067, 7.0, 0.81, 2200, 300 },
                new object[] { m.RadialCharge, m.BearingFactor, m.PowerB, m.PowerBHP, m.EfficiencyType, m.NominalAmpere, m.NominalEfficiency, m.Weight, m.CatalogSize, m.ShaftLength, m.ShaftFoot, m.FootInterax, m.Length, m.Inertia, m.StartingCurrent, m.CosPhi, m.RPMMax, m.RPMMin });
            Assert.Equal(ErrorCode.NoResults, Box.GetMotorData("X4'99").ErrorCode);
            Assert.Equal(ErrorCode.NoResults, Box.GetMotorData("").ErrorCode);
        }

        [Fact]
        public void GetMotorsBeltKeepsMotorsWithinHalfAndTwiceTheRpmAndCapsEachPoleGroup()
        {
            // 2.07 kW * 1.3 = 2.69 kW; 2 poli fuori da 690..2760 rpm; X4-3 (100L) fuori dal legame,
            // quindi il primo 4 poli e' 4 kW e il tetto 12 kW; 6 e 8 poli partono da 3 kW, tetto 9 kW
            GetMotorsArgs a = MotorsArgs("CR-500", 1380, 2.07, TransmissionType.Belt);
            Assert.Equal(new[] { "X4-11", "X4-4", "X4-4-IE2", "X4-5.5", "X4-7.5", "X6-3", "X6-5.5", "X8-3", "X8-7.5" }, Codes(Box.GetMotors(ref a)));
        }

        [Fact]
        public void GetMotorsInverterDropsMotorsShortOfDeclassedPowerOrOutOfTheirRpmRange()
        {
            // potenza da coprire 2.07 * 1.2 = 2.484 kW; sotto i giri nominali il motore da' P * 0.95 * 1380 / RPM:
            // X2-5.5 da' 2.478 kW, X4-3 2.731 kW (ma 100L), X6-3 a pieno 2.85 kW; 8 poli oltre RPMmax 1100
            GetMotorsArgs a = MotorsArgs("CR-500", 1380, 2.07, TransmissionType.Inverter);
            // Unlike the belt case, 2-pole motors stay, because the inverter runs them below rated
            // speed with the power derated.
            Assert.Equal(new[] { "X2-11", "X2-22", "X4-11", "X4-4", "X4-4-IE2", "X4-5.5", "X4-7.5", "X6-3", "X6-5.5" }, Codes(Box.GetMotors(ref a)));
        }

        [Fact]
        public void GetMotorsDirectRunsTheFanAtMotorSpeedUpToItsMaxRpm()
        {
            // AX-630 (max 1800 rpm, nessun legame): niente 2 poli; 1 kW a 1400 rpm diventa 1 * (RPM/1400)^3
            // kW: X4-0.75 (1.04 kW) non basta, X4-1.5 si' e fissa il tetto a 6 kW; 6 e 8 poli tetto 3 kW
            GetMotorsArgs a = MotorsArgs("AX-630", 1400, 1.0, TransmissionType.Direct);
            Assert.Equal(new[] { "X4-1.5", "X4-2.2", "X4-3", "X4-4", "X4-4-IE2", "X4-5.5", "X6-0.75", "X6-1.5", "X6-3", "X8-0.75", "X8-1.5", "X8-3" }, Codes(Box.GetMotors(ref a)));
            a.BrandCode = "TECHTOP";
            // No TECHTOP motor is listed at 460 V, and Codes asserts there is no error, so an
            // empty list is a valid result and not an error.
            a.Voltage = 460;
            Assert.Empty(Codes(Box.GetMotors(ref a)));
        }

        [Fact]
        public void GetMotorsAndGetProposedMotorCheckTheirInputInOrder()
        {
            // Each lambda breaks one input. The first empties the brand and zeroes the voltage and
            // expects InvalidMotorBrand, which shows the brand is checked before the voltage. The
            // last two give InvalidTransmissionType: AX-630 run on an inverter, and CR-400 on a
            // belt.
            Func<GetMotorsArgs, GetMotorsArgs>[] bad =
            {
                a => { a.BrandCode = ""; a.Voltage = 0; return a; }, a => { a.Voltage = 0; return a; }, a => { a.Frequency = -50; return a; },
                a => { a.FanCode = null; return a; }, a => { a.WorkingRPM = 0; return a; }, a => { a.WorkingPower = 0; return a; },
                a => { a.DRFCoefficient = -1; return a; }, a => { a.Density = 0; return a; },
                a => { a.FanCode = "ZZ'1"; return a; }, a => { a.FanCode = "AX-630"; return a; },
                a => { a.FanCode = "CR-400"; a.TransmissionType = TransmissionType.Belt; return a; },
            };
            ErrorCode[] motors = { ErrorCode.InvalidMotorBrand, ErrorCode.InvalidMotorVoltage, ErrorCode.InvalidMotorFrequency, ErrorCode.InvalidFanCode, ErrorCode.InvalidWorkingRPM,
                ErrorCode.InvalidWorkingPower, ErrorCode.InvalidDRFCoefficient, ErrorCode.InvalidMDensity, ErrorCode.InvalidFanCode, ErrorCode.InvalidTransmissionType, ErrorCode.InvalidTransmissionType };
            for (int i = 0; i < bad.Length; i++)
            {
                // Each case starts from valid CR-500 inverter arguments, so the error comes only
                // from the fields the lambda changed.
                GetMotorsArgs a = bad[i](MotorsArgs("CR-500", 1380, 2.07, TransmissionType.Inverter));
                Assert.Equal(motors[i], Box.GetMotors(ref a).ErrorCode);
                // The same broken input is copied into proposed-motor arguments, so both methods
                // are held to the same checks in the same order.
                GetProposedMotorArgs p = new GetProposedMotorArgs { BrandCode = a.BrandCode, Voltage = a.Voltage, Frequency = a.Frequency, FanCode = a.FanCode, WorkingRPM = a.WorkingRPM, WorkingPower = a.WorkingPower, DRFCoefficient = a.DRFCoefficient, TransmissionType = a.TransmissionType, Density = a.Density, DensityStart = a.DensityStart };
                // un ventilatore sconosciuto da' NoResults alla proposta motore
                Assert.Equal(i == 8 ? ErrorCode.NoResults : motors[i], Box.GetProposedMotor(ref p).ErrorCode);
            }
            // 100 kW times the belt coefficient is larger than every motor in the catalogue, so no
            // motor is proposed.
            GetProposedMotorArgs big = ProposedArgs("CR-500", 1380, 100, TransmissionType.Belt);
            Assert.Equal(ErrorCode.NoResults, Box.GetProposedMotor(ref big).ErrorCode);
        }

        [Fact]
        public void GetProposedMotorTakesTheSmallestMotorOverThePowerWithItsBandCoefficient()
        {
            // cinghia: 2.07 * 1.3 = 2.69 kW -> X4-3 e' 100L (fuori dal legame), quindi X4-4, l'IE3 prima dell'IE2
            Assert.Equal("X4-4", Proposed(ProposedArgs("CR-500", 1380, 2.07, TransmissionType.Belt)));
            // 6.2 kW sta nella fascia 5-50: 6.2 * 1.2 = 7.44 kW -> 7.5 kW (con 1.3 sarebbero 8.06 kW)
            Assert.Equal("X4-7.5", Proposed(ProposedArgs("CR-500", 1380, 6.2, TransmissionType.Belt)));
            // i giri scelgono i poli: fino a 750 otto, 1075 sei, 2150 quattro, oltre due
            int[] rpm = { 700, 1000, 2200 };
            // Traced through the 50 Hz pole thresholds: 700 rpm gives 8 poles, 1000 gives 6, and
            // 2200 is above 2150 and gives 2.
            Assert.Equal(new[] { "X8-3", "X6-3", "X2-5.5" }, rpm.Select(n => Proposed(ProposedArgs("CR-500", n, 2.07, TransmissionType.Belt))));
            // a 60 Hz le soglie salgono (900, 1290, 2580): 2200 rpm restano 4 poli
            GetProposedMotorArgs us = ProposedArgs("CR-500", 2200, 2.07, TransmissionType.Belt);
            us.Voltage = 460;
            // Both voltage and frequency change so that the arguments match the X 460 V 60 Hz
            // combination in the catalogue.
            us.Frequency = 60;
            Assert.Equal("X4-3.7-60", Proposed(us));
            // diretto (CR-400, nessun legame): 1 kW a 1100 rpm sale col cubo dei giri del motore,
            // X4-1.5 e X4-2.2 non reggono 2.2 kW a ~1435 rpm
            Assert.Equal("X4-3", Proposed(ProposedArgs("CR-400", 1100, 1.0, TransmissionType.Direct)));
        }

        [Fact]
        public void GetProposedMotorTakesTheSafetyCoefficientOfTheFansGroup()
        {
            // CR-500G, gruppo G con coefficiente cinghia 2.0 e senza legame: 4 kW * 2 = 8 kW a 1200 rpm (4 poli)
            BlackBox box = SampleDatabase.Open(data =>
            {
                // CopyFan returns the new fan row, so its group can be set in place before the
                // database opens.
                SampleDatabase.CopyFan(data, "CR-500", "CR-500G").GroupPowerCoeff = "G";
                // Series CR, belt (T), band 0 to 1000 kW, group G, coefficient 2.0. This replaces
                // the usual belt factor of 1.3 below 5 kW.
                data.SafetyPower.Rows.Add("CR", "T", 0, 1000, "G", 2.0);
            });
            GetMotorsArgs motors = MotorsArgs("CR-500G", 1200, 4, TransmissionType.Belt);
            // All candidates must cover 8 kW. The 2-pole and 8-pole motors fall outside 600 to
            // 2400 rpm, half and twice 1200.
            Assert.Equal(new[] { "X4-11", "X4-15", "X4-22", "X6-11" }, Codes(box.GetMotors(ref motors)));
            GetProposedMotorArgs proposed = ProposedArgs("CR-500G", 1200, 4, TransmissionType.Belt);
            // The smallest candidate above 8 kW is the one proposed.
            Assert.Equal("X4-11", box.GetProposedMotor(ref proposed).Data.Code);
        }

        [Fact]
        public void SetMotorBondDecidesWhetherTheFanMotorWeightSizesLimitTheMotors()
        {
            GetProposedMotorArgs belt = ProposedArgs("CR-500", 1380, 2.07, TransmissionType.Belt);
            GetProposedMotorArgs inverter = ProposedArgs("CR-500", 1380, 2.07, TransmissionType.Inverter);
            GetProposedMotorArgs dense = ProposedArgs("CR-500", 1380, 2.07, TransmissionType.Belt);
            // Starting density is 1.2 times the working density, which raises the power to cover
            // from 2.69 kW to 3.23 kW, beyond X4-3.
            dense.DensityStart = 1.44;
            GetMotorsArgs motors = MotorsArgs("CR-500", 1380, 2.07, TransmissionType.Belt);
            try
            {
                Box.SetMotorBond("BondOFF");
                Assert.Equal("X4-3", Proposed(belt));
                // With the bond off, the inverter proposes X4-3 just as the belt does, because its
                // 2.731 kW derated output covers 2.484 kW.
                Assert.Equal("X4-3", Proposed(inverter));
                // densita' di partenza 1.44 su 1.2: 2.07 * 1.2 * 1.3 = 3.23 kW
                Assert.Equal("X4-4", Proposed(dense));
                // senza legame il primo 4 poli e' X4-3: tetto 9 kW, X4-11 esce
                Assert.Equal(new[] { "X4-3", "X4-4", "X4-4-IE2", "X4-5.5", "X4-7.5", "X6-3", "X6-5.5", "X8-3", "X8-7.5" }, Codes(Box.GetMotors(ref motors)));
                Box.SetMotorBond("BondON");
                // With the bond back on, the 100L size is excluded again, so the inverter moves up
                // to X4-4.
                Assert.Equal("X4-4", Proposed(inverter));
                Box.SetMotorBond("BondOFF");
                // The test expects the bond-on result of X4-4 after this call, so "off" in lower
                // case does not keep the bond off.
                Box.SetMotorBond("off");
                Assert.Equal("X4-4", Proposed(belt));
            }
            finally
            {
                // Restores the shared Box, so tests that expect the bond on get it whatever order
                // they run in.
                Box.SetMotorBond("BondON");
            }
        }
    }
}
