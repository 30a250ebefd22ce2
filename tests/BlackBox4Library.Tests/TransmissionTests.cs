/*
 * Exercises the transmission search of BlackBox for the CR-500 fan driven by the BELT-M1 motor
 * from the sample database. Args builds one standard request, and each test changes a few fields
 * of it. The tests check which pulley pairs come out, in what order and with which best-technical
 * and best-cost flags, using the Key string. They also check the drive quantities computed for one
 * pair with the relative tolerance of Near. Further cases cover another support type, a higher
 * bearing life, 60 Hz, the custom-motor overload and the error code for each invalid argument.
 */
using System;
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Trasmissioni a cinghia del CR-500 con il motore BELT-M1 (4 poli, 1450 rpm, 7.5 kW, albero 38,
    // puleggia minima 112, MaxLife 20000 h, carico radiale 2800 N, esponente 3) e le pulegge PB
    public class TransmissionTests
    {
        static GetTransmissionsArgs Args(IMotor motor)
        {
            // ventola a 1000 rpm +-3% (rapporto 0.669..0.710), 5 kW assorbiti, interasse 450 mm;
            // la trasmissione deve stare tra 7.5*1.1 = 8.25 e 7.5*1.6 = 12 kW
            return new GetTransmissionsArgs
            {
                FanCode = "CR-500", Motor = motor, Brand = "PB", PulleyType = "", SupportType = "LK",
                MinGroovesNumber = 1, MaxGroovesNumber = 3, Interaxis = 450, WorkingRPM = 1000, WorkingPower = 5.0,
                MinBearingLife = 20000, ServiceFactor = 1.1, RPMTolerance = 3, PowerCoefficient = 1.6,
                Density = 1.2, DensityStart = 1.2, Temperature = 20
            };
        }

        /// <summary>
        /// Copies every field of a except Motor, and writes the BELT-M1 data out by hand (4 poles,
        /// 1450 rpm, shaft 38, minimum pulley 112, 7.5 kW, MaxLife 20000, 2800 N, exponent 3). The
        /// custom-motor overload should then give the same drives as the catalog motor; Voltage,
        /// Frequency and PowerBHP are extra fields that only this overload takes.
        /// </summary>
        static GetTransmissionsCustomArgs Custom(GetTransmissionsArgs a)
        {
            return new GetTransmissionsCustomArgs
            {
                FanCode = a.FanCode, Brand = a.Brand, PulleyType = a.PulleyType, SupportType = a.SupportType,
                MinGroovesNumber = a.MinGroovesNumber, MaxGroovesNumber = a.MaxGroovesNumber, Interaxis = a.Interaxis,
                WorkingRPM = a.WorkingRPM, WorkingPower = a.WorkingPower, MinBearingLife = a.MinBearingLife,
                ServiceFactor = a.ServiceFactor, RPMTolerance = a.RPMTolerance, PowerCoefficient = a.PowerCoefficient,
                Poles = "4", RPM = 1450, ShaftDiameter = 38, MinPulleyDiameter = 112, Voltage = 400, Frequency = 50,
                MaxLife = 20000, Power = 7.5, RadialCharge = 2800, BearingFactor = 3, PowerBHP = 10,
                Density = a.Density, DensityStart = a.DensityStart, Temperature = a.Temperature
            };
        }

        /// <summary>
        /// Loads the catalog motor by code and fails the test with the exception text if the lookup
        /// reports errors, so later tests never run with missing motor data.
        /// </summary>
        static IMotor Motor(BlackBox box)
        {
            GetProposedMotorResponse motor = box.GetMotorData("BELT-M1");
            Assert.True(!motor.HasErrors, motor.Exception?.ToString());
            return motor.Data;
        }

        /// <summary>
        /// Passes args by ref and fails the test on any error. The message falls back to the error
        /// code description when no exception was recorded.
        /// </summary>
        static GetTransmissionsOutputData[] Run(BlackBox box, GetTransmissionsArgs args)
        {
            GetTransmissionsResponse response = box.GetTransmissions(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString() ?? response.ErrorCode.Description);
            return response.Data;
        }

        /// <summary>
        /// Builds a string such as "SPA 3x112/160 T" or "SPB 2x140/200 C" from type, grooves and
        /// motor/fan diameters, plus the flags. A whole result list can then be compared in order
        /// with a single Assert.Equal.
        /// </summary>
        static string Key(GetTransmissionsOutputData t)
        {
            return $"{t.PulleyType} {t.PulleyGroovesNumber}x{t.MotorPulleyDiameter}/{t.FanPulleyDiameter}"
                + (t.BestTechnical ? " T" : "") + (t.BestCost ? " C" : "");
        }

        static void Near(double expected, double actual)
        {
            // Uses a relative tolerance: for an expected 9.490228 the allowed gap is about
            // 0.000095. An expected 0 would need an exact match.
            Assert.True(Math.Abs(expected - actual) <= Math.Abs(expected) * 1e-5, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void GetTransmissionsGivesTheFittingPulleyPairsWithTheirDriveData()
        {
            BlackBox box = SampleDatabase.Open();
            // Runs the standard request against the unmodified sample database.
            GetTransmissionsOutputData[] found = Run(box, Args(Motor(box)));

            // coppie nel rapporto: 112/160 e 140/200 (0.7), 125/180 (0.694), SPB 160/236 (0.678).
            // SPA a 2 gole non regge 8.25 kW; SPA 3x140/200 ha lo stesso rapporto di 3x112/160 e cade.
            // Tecnica: prima SPA per gole e puleggia motore; costo: SPB 22+34 = 56 contro SPA 24+36 = 60
            Assert.Equal(new[] { "SPA 3x112/160 T", "SPA 3x125/180", "SPB 2x140/200 C", "SPB 2x160/236" }, found.Select(Key));

            // found[1] is SPA 3x125/180, ratio 0.694, the pair whose numbers are traced below.
            GetTransmissionsOutputData t = found[1];
            Assert.Equal("1610", t.MotorTapper);
            Assert.Equal("2012", t.FanTapper);
            Assert.Equal(1450, t.MotorRPM);
            Assert.Equal(38, t.MotorShaftDiameter);
            Assert.Equal(35, t.FanShaftDiameter);
            // 1450 * 125 / 180 = 1006.94
            Assert.Equal(1006, t.FanRPM);
            // L = 2*450 + 1.57*305 + 55^2/1800 = 1380.53: la 1400 e' piu' vicina della 1320,
            // interasse 450 + (1400 - 1380.53)/2 = 459.7
            Assert.Equal(1400, t.BeltLength);
            // The ideal interaxis of 459.7 is reported as 459, and FanRPM 1006.94 as 1006, so both
            // values are cut down rather than rounded.
            Assert.Equal(459, t.Interaxis);
            // v = pi * 1450/60 * 0.125
            Near(9.490228, t.BeltVelocity);
            // puleggia 125: -0.1 + 0.0026559*1450 - 2e-7*1450^2 - 1e-11*1450^3 = 3.30007 kW, piu'
            // 0.00017*1450 (rapporto 1.44 -> riga 1.5); arco 1 - 0.12x - 0.04x^2 a x = 55/450 = 0.98474;
            // lunghezza 0.7 + 0.2*1.3805 - 0.015*1.3805^2 = 0.94752; per 3 gole
            Near(9.927432, t.TransmissionPower);
            // 47750 * 5 / (1006.94 * 0.18)
            Near(1317.241379, t.BeltLoad);
            // 20000 * (2800 / 1317.24)^3
            Near(192091.432232, t.MotorDuration);
            // LK: (-(0.0000672*245.25*1006.94 + 245.25)*150 + 78.48*100 + (1317.24 + 4.5*9.81)*380)/300
            // = 1622.4 N; 1e6/(60*1006.94) * (30700/1622.4)^3
            Near(112716.293026, t.BearingLife);
            // 475*(2.5 - 0.98474)*8.25/(0.98474*3*9.4902) + 0.12*9.4902^2, per 3 gole per 2 rami
            Near(222.603997, t.StaticTensionOneBelt);
            // The total is six times the single-belt value: 222.604 * 6 = 1335.62.
            Near(1335.623983, t.StaticTension);
            // SPA: (T + 20)/25; freccia 450*(1 - 0.125*(55/450)^2)/100
            Near(9.70416, t.TestLoad);
            Near(4.491597, t.BeltDisplacement);
        }

        [Fact]
        public void BestCostIsTheCheapestOfTheDrivesThatAreOutput()
        {
            // la coppia SPA 3x140/200 costa meno di tutte, ma e' un doppione di 3x112/160 e non esce
            BlackBox box = SampleDatabase.Open(data =>
            {
                // Price 10 on the 3-groove SPA 140 and 200 pulleys makes that pair the cheapest of
                // all. Because it has the same ratio as 3x112/160 it is dropped, so the best-cost
                // flag must stay on SPB 2x140/200.
                foreach (BBDataSet.PulleyRow p in data.Pulley.Where(p => p.Type == "SPA" && p.Ropes == 3 && (p.Diameter == 140 || p.Diameter == 200)))
                    p.Price = 10;
            });
            GetTransmissionsArgs args = Args(Motor(box));
            Assert.Equal(new[] { "SPA 3x112/160 T", "SPA 3x125/180", "SPB 2x140/200 C", "SPB 2x160/236" }, Run(box, args).Select(Key));
            // solo SPA: 24 + 36 = 60 contro 27 + 42 = 69
            args.PulleyType = "SPA";
            // With only SPA allowed, two drives are left, and 3x112/160 carries both flags.
            Assert.Equal(new[] { "SPA 3x112/160 T C", "SPA 3x125/180" }, Run(box, args).Select(Key));
        }

        [Fact]
        public void SupportLifeAndFrequencyRulesShapeTheDrives()
        {
            BlackBox box = SampleDatabase.Open();
            GetTransmissionsArgs args = Args(Motor(box));

            // supporto ST: il carico della girante si somma; solo SPB, la prima e' la tecnica
            GetTransmissionsArgs st = args;
            // ST adds the impeller load to the bearing load, unlike LK in the first test.
            st.SupportType = "ST";
            st.PulleyType = "SPB";
            GetTransmissionsOutputData[] found = Run(box, st);
            // With a single drive family the first pair is the best-technical one, and here it is
            // also the cheapest.
            Assert.Equal(new[] { "SPB 2x140/200 T C", "SPB 2x160/236" }, found.Select(Key));
            // ((16.716 + 245.25)*120 + 78.48*150 + (1176.11 + 4.9*9.81)*380)/300 = 1694.6 N, a 1014.29 rpm
            Near(97623.250959, found[0].BearingLife);

            // vita minima 100000 h: cade 3x112/160 (81185 h) e 3x140/200 non e' piu' un doppione
            GetTransmissionsArgs life = args;
            // Raising the minimum life removes 3x112/160, which had 81185 h. Its ratio twin
            // 3x140/200 then comes out, and the best-technical flag moves to 3x125/180.
            life.MinBearingLife = 100000;
            Assert.Equal(new[] { "SPA 3x125/180 T", "SPA 3x140/200", "SPB 2x140/200 C", "SPB 2x160/236" }, Run(box, life).Select(Key));

            // a 60 Hz il carico radiale del motore cala del 6%: durata * 0.94^3
            GetTransmissionsCustomArgs hz60 = Custom(args);
            hz60.Frequency = 60;
            // Frequency is only a field of the custom arguments, so this case goes through the
            // custom overload.
            GetTransmissionsResponse response = box.GetTransmissions(ref hz60);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            // 0.94^3 = 0.830584. Data[1] is again 3x125/180, so the expected value is the first
            // test's MotorDuration scaled by this factor.
            Near(192091.432232 * 0.830584, response.Data[1].MotorDuration);
        }

        [Fact]
        public void CustomMotorGivesTheSameDrivesAndRefusesOtherFrequencies()
        {
            BlackBox box = SampleDatabase.Open();
            GetTransmissionsArgs args = Args(Motor(box));
            GetTransmissionsCustomArgs custom = Custom(args);
            GetTransmissionsResponse response = box.GetTransmissions(ref custom);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            // Compares the two result arrays element by element, so the custom data must reproduce
            // every output field of the catalog run.
            Assert.Equal(Run(box, args), response.Data);

            // 55 Hz is rejected, while 50 Hz here and 60 Hz in the previous test are accepted.
            custom.Frequency = 55;
            Assert.Same(ErrorCode.InvalidMotorFrequency, box.GetTransmissions(ref custom).ErrorCode);
        }

        [Fact]
        public void InvalidArgumentsGiveTheirErrorCodes()
        {
            BlackBox box = SampleDatabase.Open();
            GetTransmissionsArgs good = Args(Motor(box));
            // Each case applies one change to the good request and keeps only the returned
            // ErrorCode. Assert.Same then checks that exactly that error instance is returned.
            Func<Func<GetTransmissionsArgs, GetTransmissionsArgs>, ErrorCode> run = change =>
            {
                GetTransmissionsArgs a = change(good);
                return box.GetTransmissions(ref a).ErrorCode;
            };
            Func<Func<GetTransmissionsCustomArgs, GetTransmissionsCustomArgs>, ErrorCode> runCustom = change =>
            {
                GetTransmissionsCustomArgs a = change(Custom(good));
                return box.GetTransmissions(ref a).ErrorCode;
            };
            Assert.Same(ErrorCode.InvalidFanCode, run(a => { a.FanCode = ""; return a; }));
            Assert.Same(ErrorCode.InvalidPowerCoefficient, run(a => { a.PowerCoefficient = 0.9; return a; }));
            // Motor fields such as voltage, power and poles exist only in the custom arguments, so
            // these cases go through runCustom.
            Assert.Same(ErrorCode.InvalidMotorVoltage, runCustom(a => { a.Voltage = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMotorPower, runCustom(a => { a.Power = 0; return a; }));
            Assert.Same(ErrorCode.InvalidPoles, runCustom(a => { a.Poles = ""; return a; }));
            Assert.Same(ErrorCode.InvalidShaftDiameter, runCustom(a => { a.ShaftDiameter = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMaxLife, runCustom(a => { a.MaxLife = 0; return a; }));
            Assert.Same(ErrorCode.InvalidBearingFactor, runCustom(a => { a.BearingFactor = 0; return a; }));
            Assert.Same(ErrorCode.InvalidRadialCharge, runCustom(a => { a.RadialCharge = 0; return a; }));
            Assert.Same(ErrorCode.InvalidPulleyDiameter, runCustom(a => { a.MinPulleyDiameter = 0; return a; }));
            Assert.Same(ErrorCode.InvalidMotorRPM, runCustom(a => { a.RPM = 0; return a; }));
            Assert.Same(ErrorCode.InvalidGroovesNumber, run(a => { a.MinGroovesNumber = 0; return a; }));
            // Grooves fail both at a zero minimum and when the minimum exceeds the maximum.
            Assert.Same(ErrorCode.InvalidGroovesNumber, run(a => { a.MinGroovesNumber = 3; a.MaxGroovesNumber = 2; return a; }));
            Assert.Same(ErrorCode.InvalidInteraxis, run(a => { a.Interaxis = 0; return a; }));
            Assert.Same(ErrorCode.InvalidWorkingRPM, run(a => { a.WorkingRPM = 0; return a; }));
            Assert.Same(ErrorCode.InvalidWorkingPower, run(a => { a.WorkingPower = 0; return a; }));
            Assert.Same(ErrorCode.InvalidBearingLife, run(a => { a.MinBearingLife = 0; return a; }));
            Assert.Same(ErrorCode.InvalidServiceFactor, run(a => { a.ServiceFactor = 0; return a; }));
            Assert.Same(ErrorCode.InvalidSupportType, run(a => { a.SupportType = ""; return a; }));
            // CR-400 non ha righe Transmission, il CR-500 non ha il supporto XX
            Assert.Same(ErrorCode.NoResults, run(a => { a.FanCode = "CR-400"; return a; }));
            // A support type missing for the fan gives NoResults rather than InvalidSupportType,
            // which only an empty value triggers.
            Assert.Same(ErrorCode.NoResults, run(a => { a.SupportType = "XX"; return a; }));
        }
    }
}
