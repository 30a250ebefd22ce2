using System;
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Curve del diagramma, controllate su punti calcolati a mano dai coefficienti del database di esempio:
    // CR-500 (D 0.5 m) e CR-560 (D 0.56 m), psi = 1.1 - 4 phi^2, eta = 0.48 + 3.2 phi - 8 phi^2,
    // portata Q = 30 pi^2 D^3 n phi (m3/h), pressione p = psi rho/2 u^2 con u = pi D n / 60.
    public class CurveDataTests
    {
        const double D500 = 0.5, D560 = 0.56;

        static double Psi(double phi) => 1.1 - 4 * phi * phi;
        static double Eta(double phi) => 0.48 + 3.2 * phi - 8 * phi * phi;
        // punto k (0..99) della griglia PhiMin 0.05 .. PhiMax 0.35
        static double Phi(int k) => 0.05 + k * 0.3 / 99;
        static double Flow(double d, double n, double phi) => 30 * Math.PI * Math.PI * d * d * d * n * phi;
        static double Press(double d, double n, double phi)
        {
            double u = Math.PI * d * n / 60;
            return Psi(phi) * 1.2 / 2 * u * u;
        }

        static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-6 * Math.Abs(expected) + 1e-9, $"expected {expected}, got {actual}");
        }

        static void Ok<T>(Response<T> r)
        {
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
        }

        static double[] Refs(SafeArrayCollection c) => c.Collection.Select(s => s.ReferenceData).ToArray();

        [Fact]
        public void RpmCurvesRunFromMinRpmToTheChartLimitWithTheWorkingRpm()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataRPMArgs { FanCode = "CR-500", Density = 1.2, WorkingRPM = 1380 };
            GetGraphDataRPMResponse r = box.GetGraphDataRPM(ref args);
            Ok(r);
            // passo (2500 - 300) / 14 = 157 -> 160 -> 150: 2500, 2350 .. 550, poi MinRPM; 1380 prende il posto di 1450
            Assert.Equal(new double[] { 300, 550, 700, 850, 1000, 1150, 1300, 1380, 1600, 1750, 1900, 2050, 2200, 2350, 2500 }, Refs(r.Data));
            SafeArray c = r.Data.Collection[7];
            Near(Flow(D500, 1380, 0.05), c.X[0]);   // 2553.8 m3/h
            Near(Press(D500, 1380, 0.05), c.Y[0]);  // 853.6 Pa
            Near(Flow(D500, 1380, 0.35), c.X[99]);
            Near(Press(D500, 1380, 0.35), c.Y[99]);
        }

        [Fact]
        public void RpmCurvesAddOutletAndAtexSharesAndTakeOffDynamicPressureUpToTheAtexChartLimit()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataRPMArgs { FanCode = "CR-560", OutletType = OutletType.Ducted, PressureType = PressureType.Static, Density = 1.2, AtexType = AtexType.Type1 };
            GetGraphDataRPMResponse r = box.GetGraphDataRPM(ref args);
            Ok(r);
            SafeArray top = r.Data.Collection[14];
            Assert.Equal(2500, top.ReferenceData);
            // l'ultimo punto e' a PhiMaxChartBocc1 0.3, non a PhiMax 0.35
            double q = Flow(D560, 2500, 0.3);
            double pd = 0.6 * Math.Pow(q / 3600 / (0.45 * 0.56), 2);
            // uscita canalizzata su prova A: 0.4 * (0.3-0.05)/(0.35-0.05); ATEX 1: 0.3 * (0.3-0.05)/(0.35-0.05); statica: - pd
            double expected = Press(D560, 2500, 0.3) + pd * 0.4 * 0.25 / 0.3 + pd * 0.3 * 0.25 / 0.3 - pd;
            Near(q, top.X[99]);
            Near(expected, top.Y[99]);
        }

        [Fact]
        public void RpmListGivesExactlyTheListedSpeeds()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataRPMArgs { FanCode = "CR-500|500|1000|1500|2000", Density = 1.2 };
            GetGraphDataRPMResponse r = box.GetGraphDataRPM(ref args);
            Ok(r);
            Assert.Equal(new double[] { 500, 1000, 1500, 2000 }, Refs(r.Data));
            Near(Flow(D500, 500, 0.05), r.Data.Collection[0].X[0]);
            // la velocita' di lavoro sostituisce la piu' vicina
            args.WorkingRPM = 1380;
            r = box.GetGraphDataRPM(ref args);
            Ok(r);
            Assert.Equal(new double[] { 500, 1000, 1380, 2000 }, Refs(r.Data));
        }

        [Fact]
        public void RpmListPutsTheWorkingRpmOnTheNearestListedSpeedAndClampsEachSpeed()
        {
            BlackBox box = SampleDatabase.Open();
            // la prima velocita' elencata e' la piu' vicina a 650; ogni velocita' e' portata in MinRPM 300 .. MaxRPM 2500;
            // una sola velocita' con i giri di lavoro da' la sola curva ai giri di lavoro
            foreach (var (code, working, expected) in new[] {
                ("CR-560|600|1200|1800|2400", 650, new double[] { 650, 1200, 1800, 2400 }),
                ("CR-560|200|900|1600|2900", 0, new double[] { 300, 900, 1600, 2500 }),
                ("CR-560|1500", 1500, new double[] { 1500 }) })
            {
                var args = new GetGraphDataRPMArgs { FanCode = code, Density = 1.2, WorkingRPM = working };
                GetGraphDataRPMResponse r = box.GetGraphDataRPM(ref args);
                Ok(r);
                Assert.Equal(expected, Refs(r.Data));
                Near(Flow(D560, expected[0], 0.05), r.Data.Collection[0].X[0]);
            }
        }

        // pressione cinetica sull'uscita 450 x 560 mm rispetto alla pressione totale, per CR-560 a ogni velocita'
        static double DynamicShare(double phi) => Math.Pow(Math.PI * D560 * D560 * phi / (2 * 0.45 * 0.56), 2) / Psi(phi);

        [Fact]
        public void AreaLabelsCarryTheOutletCorrectedEfficiency()
        {
            BlackBox box = SampleDatabase.Open();
            // CR-560 prova A, canalizzata: eta (1 + 0.4 (phi - 0.05) / 0.3 * pd / p), come il rendimento di GetFans
            var area = new GetGraphDataAreaArgs { FanCode = "CR-560", Density = 1.2, OutletType = OutletType.Ducted };
            GetGraphDataAreaResponse r = box.GetGraphDataArea(ref area);
            Ok(r);
            foreach (var (line, phi) in new[] { (0, Phi(9)), (1, Phi(89)) })
                Near(Eta(phi) * 100 * (1 + 0.4 * (phi - 0.05) / 0.3 * DynamicShare(phi)), r.Data.Collection[line].ReferenceData);
        }

        [Fact]
        public void EtaLabelsAddTheOutletCorrectionToTheAtexOne()
        {
            BlackBox box = SampleDatabase.Open();
            // CR-560 canalizzata con ATEX 1: 0.4 (phi - 0.05) / 0.3 d'uscita piu' 0.3 (phi - 0.05) / 0.3 ATEX;
            // riga 6, punto 56 della griglia fino a PhiMaxChartBocc1 0.3
            var eta = new GetGraphDataEtaArgs { FanCode = "CR-560", Density = 1.2, OutletType = OutletType.Ducted, AtexType = AtexType.Type1 };
            GetGraphDataEtaResponse e = box.GetGraphDataEta(ref eta);
            Ok(e);
            double phi6 = 0.05 + 55 * 0.25 / 99;
            Near(Eta(phi6) * 100 * (1 + 0.7 * (phi6 - 0.05) / 0.3 * DynamicShare(phi6)), e.Data.Collection[5].ReferenceData);
        }

        [Fact]
        public void EtaCurvesFollowTenPhiPointsAcrossTheSpeeds()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataEtaArgs { FanCode = "CR-500", Density = 1.2 };
            GetGraphDataEtaResponse r = box.GetGraphDataEta(ref args);
            Ok(r);
            // punti 0, 11, .. 99: 62 %, 69.1 % .. 62 %
            double[] expected = Enumerable.Range(0, 10).Select(i => Eta(Phi(11 * i)) * 100).ToArray();
            double[] refs = Refs(r.Data);
            for (int i = 0; i < 10; i++) Near(expected[i], refs[i]);
            // velocita': passo (2500 - 300) / 99 -> 22, da 2500 in giu' fino a 344, poi MinRPM 300
            SafeArray line = r.Data.Collection[1];
            Near(Flow(D500, 300, Phi(11)), line.X[0]);
            Near(Flow(D500, 344, Phi(11)), line.X[1]);
            Near(Flow(D500, 2500, Phi(11)), line.X[99]);
            Near(Press(D500, 2500, Phi(11)), line.Y[99]);
            // statica: la pressione perde pd e il rendimento diventa eta * ps / pt
            args.PressureType = PressureType.Static;
            r = box.GetGraphDataEta(ref args);
            Ok(r);
            double pt = Press(D500, 2500, 0.05);
            double pd = 0.6 * Math.Pow(Flow(D500, 2500, 0.05) / 3600 / 0.2, 2);
            Near(pt - pd, r.Data.Collection[0].Y[99]);
            Near(62 * (pt - pd) / pt, r.Data.Collection[0].ReferenceData);
        }

        [Fact]
        public void PowerCurvesHoldTheMotorPowerInsideTheChartSpeeds()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataPowerArgs { FanCode = "CR-500", Density = 1.2, MotorUnit = MotorUnit.kW };
            GetGraphDataPowerResponse r = box.GetGraphDataPower(ref args);
            Ok(r);
            double[] refs = Refs(r.Data);
            Assert.Equal(new double[] { 27, 0.18, 4, 250 }, new[] { refs.Length, refs[0], refs[9], refs[26] });
            // P = Q p / eta: a phi 0.05 (psi 1.09, eta 0.62) u^3 = 4 P eta / (phi psi rho pi D^2)
            Func<double, double> rpm = p => Math.Pow(4 * p * 0.62 / (0.05 * 1.09 * 1.2 * Math.PI * 0.25), 1.0 / 3) * 60 / (Math.PI * D500);
            double n = rpm(4000);   // 2208 rpm, dentro 300 .. 2500
            Near(Flow(D500, n, 0.05), r.Data.Collection[9].X[0]);
            Near(Press(D500, n, 0.05), r.Data.Collection[9].Y[0]);
            // 7.5 kW a phi 0.05 vuole 2722 rpm, oltre ChartMaxRPM: punto assente
            Assert.True(rpm(7500) > 2500);
            Assert.Equal(-9999, r.Data.Collection[11].X[0]);
            Assert.Equal(-9999, r.Data.Collection[11].Y[0]);
            // BHP: la serie in HP, portata in kW (1 HP = 0.7457 kW)
            args.MotorUnit = MotorUnit.BHP;
            r = box.GetGraphDataPower(ref args);
            Ok(r);
            Near(0.745699872, r.Data.Collection[5].ReferenceData);
            n = rpm(745.699872);
            Near(Flow(D500, n, 0.05), r.Data.Collection[5].X[0]);
            Near(Press(D500, n, 0.05), r.Data.Collection[5].Y[0]);
        }

        [Fact]
        public void AreaCurvesAreTheTwoEfficiencyLimitLines()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataAreaArgs { FanCode = "CR-560", Density = 1.2 };
            GetGraphDataAreaResponse r = box.GetGraphDataArea(ref args);
            Ok(r);
            Assert.Equal(2, r.Data.Collection.Length);
            // limiti 0.85 * EtaMax 0.8 = 0.68: a sinistra di PhiMed l'ultimo punto sotto e' il 9 (phi 0.0773,
            // eta 67.95 %), a destra l'ultimo sopra e' l'89 (phi 0.3197, eta 68.54 %)
            Assert.True(Eta(Phi(9)) < 0.68 && Eta(Phi(10)) > 0.68 && Eta(Phi(89)) > 0.68 && Eta(Phi(90)) < 0.68);
            SafeArray left = r.Data.Collection[0], right = r.Data.Collection[1];
            Near(Eta(Phi(9)) * 100, left.ReferenceData);
            Near(Eta(Phi(89)) * 100, right.ReferenceData);
            // velocita' da MinRPM 300 a ChartMaxRPM + 100 = 2600
            Near(Flow(D560, 2600, Phi(9)), left.X[99]);
            Near(Press(D560, 2600, Phi(9)), left.Y[99]);
            Near(Flow(D560, 300, Phi(89)), right.X[0]);
            Near(Press(D560, 300, Phi(89)), right.Y[0]);
            // CR-500 non ha limiti
            var none = new GetGraphDataAreaArgs { FanCode = "CR-500", Density = 1.2 };
            Assert.Equal(ErrorCode.NoResults, box.GetGraphDataArea(ref none).ErrorCode);
        }

        [Fact]
        public void InstabilityZoneIsOneClosedCurveFromTheInstabilityRpmToTheChartLimit()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataInstabArgs { FanCode = "CR-560", Density = 1.2 };
            GetGraphDataInstabResponse r = box.GetGraphDataInstab(ref args);
            Ok(r);
            SafeArray z = Assert.Single(r.Data.Collection);
            Near(0.62, z.ReferenceData);
            // da PhiMin 0.05 al limite sinistro phi 0.0773 (eta < 0.68), da RPMInstability1 1200 a 2500
            double lim = Phi(9);
            Near(Flow(D560, 1200, 0.05), z.X[0]);
            Near(Press(D560, 1200, 0.05), z.Y[0]);
            Near(Flow(D560, 2500, lim), z.X[49]);
            Near(Press(D560, 2500, lim), z.Y[49]);
            Near(Flow(D560, 1200, lim), z.X[75]);
            Assert.Equal(z.X[0], z.X[99]);
            Assert.Equal(z.Y[0], z.Y[99]);
            // CR-500 non ha zona di instabilita'
            var none = new GetGraphDataInstabArgs { FanCode = "CR-500", Density = 1.2 };
            Assert.Equal(ErrorCode.NoResults, box.GetGraphDataInstab(ref none).ErrorCode);
        }

        [Fact]
        public void SoundCurvesForEachSoundTypeUseItsCoefficientSet()
        {
            BlackBox box = SampleDatabase.Open();
            // CR-560: Lw = k(phi) + 50 log(pi n / 60) + 70 log D; k = k0 + 50 phi^2, dB (kdb, kdc) o dBA (kd5A)
            foreach (var (type, isDB, k0) in new[] { (SoundType.Inlet, true, 8.0), (SoundType.InletLw5, false, 5.0), (SoundType.Outlet, true, 9.0) })
            {
                var args = new GetGraphDataSoundArgs { FanCode = "CR-560", Density = 1.2, SoundType = type };
                GetGraphDataSoundResponse r = box.GetGraphDataSound(ref args);
                Ok(r);
                Assert.Equal(isDB, r.Data.isDB);
                Assert.Equal(Enumerable.Range(0, 32).Select(i => 60.0 + 2 * i), Refs(r.Data.Data));
                // curva 80 dB a phi 0.05: per Inlet n = 1178 rpm
                double n = 60 / Math.PI * Math.Pow(10, (80 - (k0 + 50 * 0.05 * 0.05) - 70 * Math.Log10(D560)) / 50);
                SafeArray c80 = r.Data.Data.Collection[10];
                Near(Flow(D560, n, 0.05), c80.X[0]);
                Near(Press(D560, n, 0.05), c80.Y[0]);
                // 122 dB vorrebbe velocita' oltre ChartMaxRPM in ogni punto
                Assert.All(r.Data.Data.Collection[31].X, x => Assert.Equal(-9999, x));
            }
        }

        [Fact]
        public void ReductionOutlinesTheSpeedsAboveTheReducedMaxRpm()
        {
            BlackBox box = SampleDatabase.Open();
            var args = new GetGraphDataReductionArgs { FanCode = "CR-500", Density = 1.2, Temperature = 20, AISIDowngrade = true };
            GetGraphDataReductionResponse r = box.GetGraphDataReduction(ref args);
            Ok(r);
            SafeArray z = Assert.Single(r.Data.Collection);
            // AISI: 0.85 * MaxRPM 2500 = 2125 in basso, ChartMaxRPM 2500 in alto, phi 0.05 .. 0.35
            Near(Flow(D500, 2125, 0.05), z.X[0]);
            Near(Press(D500, 2125, 0.05), z.Y[0]);
            Near(Flow(D500, 2500, 0.35), z.X[49]);
            Near(Flow(D500, 2125, 0.35), z.X[75]);
            Assert.Equal(z.X[0], z.X[99]);
            // 150 gradi e AISI: 2500 * 0.85 * (1 - 1.167 * 50 / 1000) = 2001
            args.Temperature = 150;
            r = box.GetGraphDataReduction(ref args);
            Ok(r);
            Near(Flow(D500, 2001, 0.05), r.Data.Collection[0].X[0]);
            // senza AISI e fino a 100 gradi non c'e' riduzione
            args.Temperature = 100;
            args.AISIDowngrade = false;
            Assert.Equal(ErrorCode.NoResults, box.GetGraphDataReduction(ref args).ErrorCode);
            // ATEX 3 porta con se' il declassamento AISI
            var atex3 = new GetGraphDataReductionArgs { FanCode = "CR-560", Density = 1.2, Temperature = 20, AtexType = AtexType.Type3 };
            r = box.GetGraphDataReduction(ref atex3);
            Ok(r);
            Near(Flow(D560, 2125, 0.05), r.Data.Collection[0].X[0]);
            // una temperatura impossibile manda fuori scala i giri: errore della chiamata stessa
            args.Temperature = 1e9;
            Assert.Equal(ErrorCode.GetGraphDataReductionError, box.GetGraphDataReduction(ref args).ErrorCode);
        }

        [Fact]
        public void UnknownFanAndMissingAtexCoefficientGiveNoResults()
        {
            BlackBox box = SampleDatabase.Open();
            // CR-560 ha tutti i dati delle curve ma nessun coefficiente ATEX 2
            foreach (var (code, atex) in new[] { ("XX-999", AtexType.No), ("CR-560", AtexType.Type2) })
            {
                var rpm = new GetGraphDataRPMArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataRPM(ref rpm).ErrorCode);
                rpm.FanCode = code + "|500|1000";
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataRPM(ref rpm).ErrorCode);
                var eta = new GetGraphDataEtaArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataEta(ref eta).ErrorCode);
                var power = new GetGraphDataPowerArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataPower(ref power).ErrorCode);
                var area = new GetGraphDataAreaArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataArea(ref area).ErrorCode);
                var instab = new GetGraphDataInstabArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataInstab(ref instab).ErrorCode);
                var sound = new GetGraphDataSoundArgs { FanCode = code, Density = 1.2, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataSound(ref sound).ErrorCode);
                var reduction = new GetGraphDataReductionArgs { FanCode = code, Density = 1.2, AISIDowngrade = true, AtexType = atex };
                Assert.Equal(ErrorCode.NoResults, box.GetGraphDataReduction(ref reduction).ErrorCode);
            }
        }
    }
}
