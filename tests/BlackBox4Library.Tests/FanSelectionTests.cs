using System;
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // GetFans e SetMotorUSA sul database di esempio. MotorBond e' spento (e riacceso in Dispose)
    // perche' la selezione non dipenda dalle righe motore di FanMotorWeight.
    public class FanSelectionTests : IDisposable
    {
        private readonly BlackBox box;

        public FanSelectionTests()
        {
            box = SampleDatabase.Open();
            box.SetMotorBond("BondOFF");
        }

        public void Dispose()
        {
            box.SetMotorBond("BondON");
        }

        internal static GetFansArgs Args(double volume, double pressure, string serie, PressureType pressureType = PressureType.Total, OutletType outletType = OutletType.Free)
        {
            GetFansArgs args = new GetFansArgs();
            args.Volume = volume;
            args.Pressure = pressure;
            args.Density = 1.2;
            args.DensityStart = 1.2;
            args.Serie = serie;
            args.Temperature = 20;
            args.PressureType = pressureType;
            args.OutletType = outletType;
            return args;
        }

        internal static GetFanOutputData[] Fans(BlackBox box, GetFansArgs args)
        {
            GetFansResponse response = box.GetFans(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString() ?? response.ErrorCode?.Description);
            return response.Data;
        }

        private static string Codes(GetFanOutputData[] fans)
        {
            return string.Join(",", fans.Select(f => f.FanCode));
        }

        internal static GetFanOutputData Fan(GetFanOutputData[] fans, string code)
        {
            return fans.Single(f => f.FanCode == code);
        }

        internal static void Near(double expected, double actual, double tolerance)
        {
            Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + " got " + actual);
        }

        // Punto di lavoro su curva intera: p = rho/2 u^2 (a0 + a2 phi^2), phi n = Q / (30 pi^2 D^3)
        internal static double Rpm(double volume, double pressure, double diameter, double a0, double a2)
        {
            double k = 0.6 * Math.Pow(Math.PI * diameter / 60, 2);
            double c = volume / (30 * Math.PI * Math.PI * Math.Pow(diameter, 3));
            return Math.Sqrt((pressure / k - a2 * c * c) / a0);
        }

        private static double EnergySum(params double[] levels)
        {
            return 10 * Math.Log10(levels.Sum(l => Math.Pow(10, l / 10)));
        }

        [Fact]
        public void GetFansReturnsTheFanWhoseFieldHoldsThePoint()
        {
            // 7200 m3/h, 2600 Pa: CR-400 arriva a 2453 Pa ai 3000 giri massimi, CR-500 a 2765 Pa ai 2500
            GetFanOutputData[] fans = Fans(box, Args(7200, 2600, "CR"));
            Assert.DoesNotContain("CR-400", Codes(fans));
            GetFanOutputData fan = Fan(fans, "CR-500");
            double n = Rpm(7200, 2600, 0.5, 1.1, -4);
            double phi = 7200 / (30 * Math.PI * Math.PI * 0.125 * n);
            double eta = 0.48 + 3.2 * phi - 8 * phi * phi;
            Near(n, fan.WorkingRPM, 1);
            Near(phi, fan.WorkingPhi, 0.0001);
            Near(1.1 - 4 * phi * phi, fan.WorkingPsi, 0.0001);
            Near(100 * eta, fan.TotalEfficiency, 0.01);
            Near(100 * eta * 2540 / 2600, fan.StaticEfficiency, 0.01);
            Near(2600, fan.WorkingTotalPressure, 0.5);
            Near(2540, fan.WorkingStaticPressure, 0.5);
            Near(10, fan.OutletSpeed, 1e-9);
            Near(2 * 2600 / eta / 1000, fan.WorkingPower, 0.005);
            // banda di sicurezza CR diretto 5.5-30 kW: 1.15, poi la taglia IEC superiore
            Near(1.15 * fan.WorkingPower, fan.MinimumMotorPower, 1e-9);
            Assert.Equal(11, fan.MinimumTheoreticalMotorPower);
            Assert.Equal(1, fan.MaxEfficiencyFlag);
            Assert.True(fan.EtaMaxLeftSide);
            Assert.False(fan.InstabilityA1 || fan.InstabilityA2 || fan.InstabilityA3);

            // a 800 Pa entrambe: CR-400 (eta 79.9 %) e' la piu' efficiente, CR-500 (77.2 %) no
            fans = Fans(box, Args(7200, 800, "CR"));
            Assert.Equal(1, Fan(fans, "CR-400").MaxEfficiencyFlag);
            Assert.Equal(0, Fan(fans, "CR-500").MaxEfficiencyFlag);

            Assert.Empty(Fans(box, Args(7200, 5000, "CR")));
        }

        [Fact]
        public void GetFansGivesTheEnSoundLevelsAndTheInstabilityOfTheMixedFlowFan()
        {
            GetFansArgs args = Args(5400, 1000, "AX", PressureType.Total, OutletType.Ducted);
            args.AcousticData = true;
            GetFanOutputData fan = Fan(Fans(box, args), "AX-500M");
            double n = Rpm(5400, 1000, 0.5, 0.9, -5);
            double phi = 5400 / (30 * Math.PI * Math.PI * 0.125 * n);
            double eta = (0.4 + 4 * phi - 10 * phi * phi) / (1.05 - 0.05 * n / 2800);
            Near(n, fan.WorkingRPM, 1);
            Near(100 * eta, fan.TotalEfficiency, 0.01);
            // cinghia (T), serie AX sotto 5.5 kW: 1.25
            Near(1.25 * 1.5 * 1000 / eta / 1000, fan.MinimumMotorPower, 0.005);
            Assert.Equal(3, fan.MinimumTheoreticalMotorPower);

            // phi 0.087 a sinistra di PhiMed con eta 0.67 < 0.9 * 0.8: zona SIN, 1679 giri oltre 1200 e 1500, non 2000
            Assert.True(fan.InstabilityA1);
            Assert.True(fan.InstabilityA2);
            Assert.False(fan.InstabilityA3);

            double speedAndSize = 50 * Math.Log10(Math.PI * fan.WorkingRPM / 60) + 20 * Math.Log10(0.5);
            double lw3 = -6 + 25 * phi * phi + speedAndSize;
            double lw4 = -4 + 25 * phi * phi + speedAndSize;
            double lwA5 = -12 + speedAndSize;
            Sounds s = fan.Sounds;
            Near(lw3, s.WorkingLw3, 0.001);
            Near(lw3 - 7, s.Level3Unweighted006, 0.001);
            Near(lw3 - 22 - 1.1, s.Level3AWeighted800, 0.001);
            Near(EnergySum(lw3 - 7 - 26.2, lw3 - 6 - 16.1, lw3 - 6 - 8.6, lw3 - 7 - 3.2, lw3 - 9, lw3 - 12 + 1.2, lw3 - 16 + 1, lw3 - 22 - 1.1), s.WorkingLwA3, 0.001);
            // mandata: spettro della zona SIN, non quello ALL
            Near(lw4, s.WorkingLw4, 0.001);
            Near(lw4 - 5, s.Level4Unweighted006, 0.001);
            Near(lw4 - 23, s.Level4Unweighted800, 0.001);
            // in condotto Lw6d = Lw4 + Era banda per banda, e Lw4 resta
            Near(lw4 - 5 - 10, s.Level6dUnweighted06, 0.001);
            Near(EnergySum(lw4 - 15, lw4 - 11, lw4 - 10, lw4 - 9, lw4 - 10, lw4 - 13, lw4 - 17, lw4 - 23), s.WorkingLw6d, 0.001);
            Assert.Equal(s.WorkingLwA4, s.WorkingLwA6d);
            // Lw5 dato in dBA: bande non pesate = LwA5 + scarto
            Near(lwA5, s.WorkingLwA5, 0.001);
            Near(lwA5 - 3.8, s.Level5Unweighted006, 0.001);
            Near(EnergySum(lwA5 - 3.8, lwA5 - 1.9, lwA5 - 1.4, lwA5 - 2.8, lwA5 - 5, lwA5 - 8.2, lwA5 - 12, lwA5 - 16.9), s.WorkingLw5, 0.001);

            // 9000 m3/h, 600 Pa: phi 0.174, zona MED: nessuna instabilita', spettro di mandata ALL
            args = Args(9000, 600, "AX", PressureType.Total, OutletType.Ducted);
            args.AcousticData = true;
            fan = Fan(Fans(box, args), "AX-500M");
            Assert.False(fan.InstabilityA1 || fan.InstabilityA2 || fan.InstabilityA3);
            Near(fan.Sounds.WorkingLw4 - 8, fan.Sounds.Level4Unweighted006, 0.001);

            // mandata libera: la correzione di bocca da' Lw6 e azzera Lw4
            args.OutletType = OutletType.Free;
            s = Fan(Fans(box, args), "AX-500M").Sounds;
            Assert.True(s.WorkingLw6 > 0);
            Assert.Equal(0, s.WorkingLw4);
        }

        [Fact]
        public void GetFansTakesTheSpectrumZoneFromThePhiOnTheLabCurve()
        {
            // CR-560 provato a bocca libera (A), qui canalizzato con coefficiente 1: a 11400 m3/h e 520 Pa il phi
            // reale e' 0.2196, sulla curva di prova 0.2099; PhiMed 0.215 li separa, limiti 1.2 * 0.8 sopra il rendimento
            BlackBox own = SampleDatabase.Open(data =>
            {
                BBDataSet.FanDataRow fan = data.FanData.Single(f => f.FanCode == "CR-560");
                fan.FreeOutletCoefficient = 1;
                fan.PhiMed = 0.215;
                fan.LeftLimit = fan.RightLimit = 1.2;
                fan.SpectrumCalculation = fan.Lw3Lw7Flag = true;
                data.Spectrum.Rows.Add("CR560", "DB", "ASP", "SIN", 0, 3000, 5, 5, 5, 5, 5, 5, 5, 5);
                data.Spectrum.Rows.Add("CR560", "DB", "ASP", "DES", 0, 3000, 15, 15, 15, 15, 15, 15, 15, 15);
            });
            GetFansArgs args = Args(11400, 520, "CR", PressureType.Total, OutletType.Ducted);
            args.AcousticData = true;
            GetFanOutputData found = Fan(Fans(own, args), "CR-560");
            Near(0.2196, found.WorkingPhi, 0.0001);
            // zona SIN del phi di prova, non DES
            Near(found.Sounds.WorkingLw3 - 5, found.Sounds.Level3Unweighted006, 0.001);
        }

        [Fact]
        public void GetFansGivesTheAmcaSoundOfTheAxialFan()
        {
            GetFansArgs args = Args(10000, 300, null, PressureType.Static, OutletType.Ducted);
            args.FanCode = "AX-630";
            args.AcousticData = true;
            GetFanOutputData fan = Fans(box, args).Single();
            // curva completa: p = rho/2 u^2 (0.5 - 2 phi^2), n = 996
            double n = Rpm(10000, 300, 0.63, 0.5, -2);
            Near(n, fan.WorkingRPM, 1);
            // ottava di 1 kHz: terzi 800, 1000, 1250 Hz, larghezze 190, 220, 280, correzione di aspirazione 0.
            // Y = c - 2 (10 log10(f/n) + 20 - 6); c interpolata in portata (ridotta ai giri di riga) e poi in giri
            double q = 10000 / 3600.0;
            double c900 = 66 + (64 - 66) * (q * 900 / n - 2) / (3 - 2);
            double c1200 = 65 + (63 - 65) * (q * 1200 / n - 2.7) / (4 - 2.7);
            double c = c900 * (1200 - n) / 300 + c1200 * (n - 900) / 300;
            double common = 40 * Math.Log10(n / 1000) + 70 * Math.Log10(630 / 508.0);
            double[] f = { 800, 1000, 1250 };
            double[] width = { 190, 220, 280 };
            double octave = EnergySum(Enumerable.Range(0, 3).Select(i => c - 2 * (10 * Math.Log10(f[i] / n) + 14) + common + 10 * Math.Log10(width[i])).ToArray());
            Near(octave, fan.Sounds.Level7Unweighted100, 0.01);
            Near(octave, fan.Sounds.Level7AWeighted100, 0.01);
            Near(fan.Sounds.Level7Unweighted800 - 1.1, fan.Sounds.Level7AWeighted800, 1e-9);
        }

        [Fact]
        public void GetFansRefusesBadInput()
        {
            GetFansArgs args = Args(0, 800, "CR");
            ErrorCode volume = box.GetFans(ref args).ErrorCode;
            Assert.Same(ErrorCode.InvalidVolume, volume);
            args = Args(7200, -1, "CR");
            ErrorCode pressure = box.GetFans(ref args).ErrorCode;
            Assert.Same(ErrorCode.InvalidPressure, pressure);
            // il chiamante COM li distingue dal codice
            Assert.Equal(new[] { -302001, -302002 }, new[] { volume.Code, pressure.Code });
            args = Args(7200, 800, "CS");
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetFans(ref args).ErrorCode);
            args = Args(7200, 800, "CR");
            args.FanCode = "CR-999";
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetFans(ref args).ErrorCode);
        }

        [Fact]
        public void GetFansMatchesTotalOrStaticPressure()
        {
            // statica 800 Pa = totale 860 Pa (dinamica 60 Pa all'uscita 0.2 m2)
            GetFanOutputData fan = Fan(Fans(box, Args(7200, 800, "CR", PressureType.Static)), "CR-500");
            Near(Rpm(7200, 860, 0.5, 1.1, -4), fan.WorkingRPM, 1);
            Near(800, fan.WorkingStaticPressure, 0.5);
            // la curva completa di AX-630 non da' pressione totale
            Assert.Contains("AX-630", Codes(Fans(box, Args(10000, 300, "AX", PressureType.Static, OutletType.Ducted))));
            Assert.DoesNotContain("AX-630", Codes(Fans(box, Args(10000, 300, "AX", PressureType.Total, OutletType.Ducted))));
        }

        [Fact]
        public void GetFansMatchesTheOutletToTheLaboratoryInstallation()
        {
            // AX-630, provato in condotto, non converte la mandata libera
            string codes = Codes(Fans(box, Args(10000, 300, "AX", PressureType.Static, OutletType.Free)));
            Assert.Contains("AX-500M", codes);
            Assert.DoesNotContain("AX-630", codes);
            // CR-500, provato a bocca libera, in condotto aggiunge pdin * 0.4 * (phi - PhiMin) / (PhiMax - PhiMin)
            GetFanOutputData fan = Fan(Fans(box, Args(7200, 800, "CR", PressureType.Total, OutletType.Ducted)), "CR-500");
            double curve = fan.WorkingPsi * 0.6 * fan.BladeTipSpeed * fan.BladeTipSpeed;
            Near(60 * 0.4 * (fan.WorkingPhi - 0.05) / 0.3, fan.WorkingTotalPressure - curve, 1e-6);
            Assert.True(fan.WorkingRPM < 1380);
        }

        [Fact]
        public void GetFansSelectsBySerieCodeOrDiameter()
        {
            GetFansArgs args = Args(7200, 800, "CR");
            args.FanCode = "CR-400";
            Assert.Equal("CR-400", Codes(Fans(box, args)));
            // il diametro sostituisce la serie
            args = Args(7200, 800, "CR");
            args.Diameter = 500;
            GetFanOutputData[] fans = Fans(box, args);
            Assert.All(fans, f => Assert.Equal(500, f.Diameter));
            Assert.Contains("AX-500M,CR-500", Codes(fans));
            // codice e diametro insieme: l'uno o l'altro
            args.FanCode = "CR-400";
            fans = Fans(box, args);
            Assert.All(fans, f => Assert.True(f.Diameter == 500 || f.FanCode == "CR-400"));
            Assert.Contains("CR-400,CR-500", Codes(fans));
        }

        [Fact]
        public void GetFansKeepsTheTemperatureRange()
        {
            GetFansArgs args = Args(7200, 800, "CR");
            args.Temperature = 80;
            Assert.DoesNotContain("CR-400", Codes(Fans(box, args)));
            // sopra 100 gradi i giri massimi calano dello 0.1167 % a grado
            args.Temperature = 120;
            Assert.Equal(Convert.ToInt32(2500 * (1 - 1.167 * 20 / 1000)), Fan(Fans(box, args), "CR-500").MaxRPM);
            args.Temperature = -25;
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetFans(ref args).ErrorCode);
        }

        [Fact]
        public void GetFansHonoursTheAtexCategoryOfTheSeries()
        {
            // serie CR categoria 2: 2G ammessa per CR-500, che ha il coefficiente ATEX di tipo 1
            GetFansArgs args = Args(7200, 800, "CR");
            args.AtexCategory = AtexCategory.Atex2G;
            GetFanOutputData fan = Fans(box, args).Single(f => f.FanCode == "CR-500");
            Assert.Equal(AtexType.Type1, fan.AtexType);
            // la pressione cresce di pdin * 0.3 * (phi - PhiMinAtex) / (PhiMax - PhiMinAtex)
            double curve = fan.WorkingPsi * 0.6 * fan.BladeTipSpeed * fan.BladeTipSpeed;
            Near(60 * (fan.WorkingPhi - 0.05), fan.WorkingTotalPressure - curve, 1e-6);
            // serie AX categoria 3: 3G si', 2G no
            args = Args(9000, 600, "AX", PressureType.Total, OutletType.Ducted);
            args.AtexCategory = AtexCategory.Atex2G;
            Assert.Empty(Fans(box, args));
            args.AtexCategory = AtexCategory.Atex3G;
            Assert.Equal(AtexType.Type1, Fan(Fans(box, args), "AX-500M").AtexType);
        }

        [Fact]
        public void GetFansAppliesTheAisiDowngrade()
        {
            GetFansArgs args = Args(7200, 800, "CR");
            args.AISIDowngrade = true;
            GetFanOutputData[] fans = Fans(box, args);
            Assert.Equal(2550, Fan(fans, "CR-400").MaxRPM);
            Assert.Equal(2125, Fan(fans, "CR-500").MaxRPM);
            // 2426 giri oltre i 2125 declassati
            args.Pressure = 2600;
            Assert.Empty(Fans(box, args));
            // la serie AX non ammette AISI
            args = Args(9000, 600, "AX", PressureType.Total, OutletType.Ducted);
            args.AISIDowngrade = true;
            Assert.Empty(Fans(box, args));
        }

        [Fact]
        public void SetMotorUsaSwitchesTheSuggestedMotorToHorsepower()
        {
            // CR-500 a 7200 m3/h e 800 Pa: 2.072 kW * 1.2 = 2.487 kW
            GetFansArgs args = Args(7200, 800, null);
            args.FanCode = "CR-500";
            Assert.Equal(3, Fans(box, args).Single().MinimumTheoreticalMotorPower);
            try
            {
                box.SetMotorUSA(true);
                // 2.487 kW = 3.33 hp, motore da 5 hp
                Near(5 * 0.745699872, Fans(box, args).Single().MinimumTheoreticalMotorPower, 1e-9);
            }
            finally
            {
                box.SetMotorUSA(false);
            }
        }
    }
}
