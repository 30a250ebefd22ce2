using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // CR-500 (tipo C) a PhiMed 0.2 e 1380 rpm: 30 * 1380 * pi^2 * 0.5^3 * 0.2 = 10215 m3/h; pressione totale
    // canalizzata 0.94 * 0.6 * (pi * 0.5 * 1380 / 60)^2 + 0.2 * 120.8 - 120.8 = 639.5 Pa (120.8 Pa dinamica
    // allo scarico 0.2 m2, 0.2 = 0.4 * (0.2 - 0.05) / 0.3); rendimento 0.8 + 0.2 * 0.8 * 120.8 / 639.5 = 0.8302;
    // potenza all'albero 10215 / 3600 * 639.5 / 0.8302 = 2.186 kW, aria 1.815 kW; target tipo C con inverter:
    // (4.56 ln P - 10.5 + 64) / 100 fino a 10 kW, (1.1 ln P - 2.6 + 64) / 100 oltre
    public class ErpTests
    {
        private static readonly BlackBox Box = SampleDatabase.Open();

        private static GetFanOutputData Fan(string serie, string code, double volume, double pressure, PressureType type, OutletType outlet)
        {
            GetFansArgs a = new GetFansArgs { Volume = volume, Pressure = pressure, Density = 1.2, DensityStart = 1.2, Serie = serie, Temperature = 20, PressureType = type, OutletType = outlet };
            GetFansResponse r = Box.GetFans(ref a);
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
            return r.Data.Single(f => f.FanCode == code);
        }

        private static GetERPOutputData Erp(GetFanOutputData fan, double rpm, double etaNotFinal, double etaFinal, TransmissionType2 type)
        {
            GetERPArgs a = new GetERPArgs { FanData = fan, EtaMotorNotFinal = etaNotFinal, CompensationFactorMatching = 1.0, EtaInverter = 95, EtaMotorFinal = etaFinal, TransmissionType = type, WorkingRPM = rpm, MotorPower = 3.0 };
            GetERPResponse r = Box.GetERP(ref a);
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
            return r.Data;
        }

        private static GetFanOutputData Cr500()
        {
            return Fan("CR", "CR-500", 7200, 800, PressureType.Total, OutletType.Free);
        }

        [Fact]
        public void GetErpRatesTheFanNotFinalAtMaxRpmAndFinalAtItsWorkingSpeed()
        {
            GetFanOutputData fan = Cr500();
            GetERPOutputData d = Erp(fan, fan.WorkingRPM, 90, 87.7, TransmissionType2.Direct);
            // non finale a MaxRPM 2500: 2.186 * (2500 / 1380)^3 = 12.996 kW all'albero, / 0.9 = 14.44 kW
            OutERP n = d.ERPNotFinal;
            Assert.Equal(new object[] { 2500, "B", ERPCompliant.IsCompliant, ERPCompliant.IsCompliant }, new object[] { n.RPM, n.CategoryMeasure, n.Compliant, n.CompliantInverter });
            Assert.Equal(0.8302, n.EtaRFan, 4);
            Assert.Equal(0.9, n.EtaMMotor, 6);
            Assert.Equal(1.0, n.EtaTTransmission, 6);
            Assert.Equal(14.440, n.PEPower, 3);
            Assert.Equal(0.7472, n.EtaE, 4);
            Assert.Equal(1.04, n.CompensationFactor, 6);
            Assert.Equal(0.7771, n.EtaEInverter, 4);
            Assert.Equal(0.6434, n.EtaTarget, 4);
            // finale a 1380 rpm col motore 87.7%: 2.186 / 0.877 = 2.492 kW, eta 1.815 / 2.492 = 0.7281;
            // con inverter 2.624 kW, fattore -0.03 ln 2.624 + 1.088 = 1.0591, eta 1.815 / 2.624 * 1.0591 = 0.7325
            OutERP f = d.ERPFinal;
            Assert.Equal(new object[] { 1380, ERPCompliant.IsCompliant, ERPCompliant.IsCompliant }, new object[] { f.RPM, f.Compliant, f.CompliantInverter });
            Assert.Equal(2.4924, f.PEPower, 4);
            Assert.Equal(0.7281, f.EtaE, 4);
            Assert.Equal(1.0591, f.CompensationFactor, 4);
            Assert.Equal(0.7325, f.EtaEInverter, 4);
            Assert.Equal(0.5766, f.EtaTarget, 4);
            // motore proposto TECHTOP 4 poli: T4-3 e' 100L, fuori dal legame di CR-500, quindi 5.5 kW (89.9%) > 3 kW
            Assert.Equal(5.5, d.NewMotorPower, 6);
            OutERP m = d.ERPFinalNewMotor;
            // col motore nuovo al punto di lavoro: phi 0.1409, rendimento totale 77.2%
            Assert.Equal(0.899, m.EtaMMotor, 6);
            Assert.Equal(fan.TotalEfficiency / 100, m.EtaRFan, 6);
            Assert.Equal(0.6941, m.EtaE, 4);
        }

        [Fact]
        public void GetErpIsNotCompliantWithAPoorMotorAndUsesTheProposedMotorWhenNoneIsGiven()
        {
            GetFanOutputData fan = Cr500();
            // giri negativi: anche il non finale a 1380 rpm; motore 60%: 2.186 / 0.6 = 3.643 kW,
            // eta 0.8302 * 0.6 = 0.498 sotto il target 0.594
            GetERPOutputData d = Erp(fan, -fan.WorkingRPM, 60, 60, TransmissionType2.Direct);
            Assert.Equal(1380, d.ERPNotFinal.RPM);
            Assert.Equal(0.4981, d.ERPNotFinal.EtaE, 4);
            Assert.Equal(0.5940, d.ERPNotFinal.EtaTarget, 4);
            Assert.Equal(new[] { ERPCompliant.NotCompliant, ERPCompliant.NotCompliant, ERPCompliant.NotCompliant, ERPCompliant.NotCompliant },
                new[] { d.ERPNotFinal.Compliant, d.ERPNotFinal.CompliantInverter, d.ERPFinal.Compliant, d.ERPFinal.CompliantInverter });
            // rendimento motore 0: quello del motore proposto (T4-5.5, 89.9%)
            Assert.Equal(0.899, Erp(fan, -fan.WorkingRPM, 0, 60, TransmissionType2.Direct).ERPNotFinal.EtaMMotor, 6);
            GetERPArgs a = new GetERPArgs { FanData = fan, EtaInverter = 95, EtaMotorFinal = 87.7, WorkingRPM = 1380 };
            a.FanData.FanCode = "ZZ-1";
            Assert.Equal(ErrorCode.InvalidFanCode, Box.GetERP(ref a).ErrorCode);
        }

        [Fact]
        public void GetErpTransmissionEfficiencyFollowsTheTransmissionType()
        {
            GetFanOutputData fan = Cr500();
            // 2.186 kW all'albero: diretto 1, alta efficienza 0.01 P + 0.93, bassa 0.0175 P + 0.8725
            TransmissionType2[] types = { TransmissionType2.Direct, TransmissionType2.High, TransmissionType2.Low };
            double[] eta = { 1.0, 0.95186, 0.91075 };
            for (int i = 0; i < types.Length; i++)
            {
                GetERPOutputData d = Erp(fan, -fan.WorkingRPM, 70, 75, types[i]);
                Assert.Equal(eta[i], d.ERPNotFinal.EtaTTransmission, 5);
                Assert.Equal(eta[i], d.ERPFinal.EtaTTransmission, 5);
            }
            // motore 70% (finale 75%): con inverter il diretto (0.8302 * 0.7 * 1.0523 = 0.6115) passa il target
            // 0.5893, la trasmissione a bassa efficienza (0.8302 * 0.7 * 0.9108 * 1.0495 = 0.5555 contro 0.5935) no
            GetERPOutputData v = Erp(fan, -fan.WorkingRPM, 70, 75, TransmissionType2.High);
            Assert.Equal(new[] { ERPCompliant.IsCompliant, ERPCompliant.NotCompliant, ERPCompliant.IsCompliant, ERPCompliant.NotCompliant },
                new[] { v.ERPNotFinal.DirectDriveWithVSD, v.ERPNotFinal.LowEfficencyDriveWithVSD, v.ERPFinal.DirectDriveWithVSD, v.ERPFinal.LowEfficencyDriveWithVSD });
        }

        [Fact]
        public void GetErpFinalWithoutVsdFlagsFollowEachDrivesFinalResult()
        {
            // motore non finale 60%: le trasmissioni non finali non passano; finale 95%: si'
            GetFanOutputData fan = Fan("CR", "CR-500", 9000, 700, PressureType.Total, OutletType.Free);
            GetERPOutputData d = Erp(fan, fan.WorkingRPM, 60, 95, TransmissionType2.High);
            Assert.Equal(new[] { ERPCompliant.NotCompliant, ERPCompliant.NotCompliant }, new[] { d.ERPNotFinal.HighEfficencyDriveWithoutVSD, d.ERPNotFinal.LowEfficencyDriveWithoutVSD });
            foreach (TransmissionType2 type in new[] { TransmissionType2.High, TransmissionType2.Low })
            {
                GetERPOutputData own = Erp(fan, fan.WorkingRPM, 60, 95, type);
                Assert.Equal(ERPCompliant.IsCompliant, own.ERPFinal.Compliant);
                Assert.Equal(ERPCompliant.IsCompliant, own.ERPFinalNewMotor.Compliant);
            }
            Assert.All(new[] { d.ERPFinal.HighEfficencyDriveWithoutVSD, d.ERPFinal.LowEfficencyDriveWithoutVSD,
                d.ERPFinalNewMotor.HighEfficencyDriveWithoutVSD, d.ERPFinalNewMotor.LowEfficencyDriveWithoutVSD }, c => Assert.Equal(ERPCompliant.IsCompliant, c));
        }

        [Fact]
        public void GetErpRatesATypeSFanNotFinalOnStaticPressureWithFreeOutletAsTheFinalOne()
        {
            // CR-500S, il CR-500 di tipo S (categoria A) a 1380 rpm: 0.94 * 0.6 * (pi * 0.5 * 1380 / 60)^2 = 736.16 Pa
            // statici a scarico libero, nel non finale come nel finale (non i 639.5 Pa totali canalizzati)
            BlackBox box = SampleDatabase.Open(data => SampleDatabase.CopyFan(data, "CR-500", "CR-500S").TypeOfFan = "S");
            GetFanOutputData fan = Cr500();
            fan.FanCode = "CR-500S";
            GetERPArgs a = new GetERPArgs { FanData = fan, EtaMotorNotFinal = 90, CompensationFactorMatching = 1.0, EtaInverter = 95, EtaMotorFinal = 87.7, TransmissionType = TransmissionType2.Direct, WorkingRPM = -fan.WorkingRPM, MotorPower = 3.0 };
            GetERPOutputData d = box.GetERP(ref a).Data;
            Assert.Equal("A", d.ERPNotFinal.CategoryMeasure);
            Assert.Equal(736.16, d.ERPNotFinal.PressureOEE, 2);
            Assert.Equal(736.16, d.ERPFinal.PressureOEE, 2);
        }

        [Fact]
        public void GetErpJudgesAnAxialFanOnTheAxialTargetAndOnlyWithInverterWithoutTransmission()
        {
            // AX-630 (tipo A, curva completa) a 828 rpm: 15325 m3/h, 0.375 * 0.6 * (pi * 0.63 * 828 / 60)^2 = 167.8 Pa,
            // rendimento 0.7: 1.021 kW; motore 70%: 1.458 kW, eta 0.49 contro (2.74 ln 1.458 - 6.33 + 49) / 100 = 0.437
            // (il target del tipo C sarebbe 0.552)
            GetFanOutputData fan = Fan("AX", "AX-630", 10000, 200, PressureType.Static, OutletType.Ducted);
            GetERPOutputData d = Erp(fan, fan.WorkingRPM, 70, 70, TransmissionType2.Direct);
            Assert.Equal(828, d.ERPFinal.RPM);
            Assert.Equal(0.49, d.ERPFinal.EtaE, 4);
            Assert.Equal(0.4370, d.ERPFinal.EtaTarget, 4);
            Assert.Equal(ERPCompliant.IsCompliant, d.ERPFinal.Compliant);
            // senza trasmissione il non finale (a MaxRPM 1800) non ha giudizio senza inverter
            Assert.Equal(1800, d.ERPNotFinal.RPM);
            Assert.Equal(ERPCompliant.NotApplicable, d.ERPNotFinal.Compliant);
            Assert.Equal(0.0, d.ERPNotFinal.EtaE);
            Assert.Equal(ERPCompliant.NotApplicable, d.ERPNotFinal.LowEfficencyDriveWithVSD);
            // TECHTOP 6 poli: T6-1.5 a 945 rpm chiederebbe 1.021 * (945 / 828)^3 = 1.52 kW, quindi 5.5 kW
            Assert.Equal(5.5, d.NewMotorPower, 6);
        }
    }
}
