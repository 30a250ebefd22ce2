/*
 * Tests GetInverterData on the sample database. It checks the frequency for a working speed and
 * the power left after DRF derating and frequency scaling. It also checks whether that power
 * covers the working power times the safety coefficient, and the highest frequency the fan, motor
 * and power allow. Every test shares one static BlackBox. Args fixes a 1440 rpm, 50 Hz motor, 2 kW
 * working power, a 300 to 2200 rpm motor range and 20 degrees, leaving the fan, working speed,
 * motor power and DRF to each test.
 */
using System;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Serie CR, inverter sotto 5 kW: coefficiente di sicurezza 1.2, quindi 2 kW di lavoro chiedono e = 2.4 kW
    public class InverterTests
    {
        /// <summary>
        /// One box is shared by every test in the class.
        /// </summary>
        private static readonly BlackBox Box = SampleDatabase.Open();

        private static GetInverterDataArgs Args(string fan, int workingRpm, double motorPower, int drf)
        {
            return new GetInverterDataArgs { FanCode = fan, WorkingRPM = workingRpm, MotorRPM = 1440, Frequency = 50, WorkingPower = 2.0, MotorPower = motorPower, DRFCoefficient = drf, MotorRPMMin = 300, MotorRPMMax = 2200, AISIDowngrade = false, Temperature = 20 };
        }

        /// <summary>
        /// Fails the test on any error, so it is used only where success is expected.
        /// </summary>
        private static GetInverterOutputData Data(GetInverterDataArgs a)
        {
            GetInverterDataResponse r = Box.GetInverterData(ref a);
            Assert.True(!r.HasErrors, r.Exception?.ToString() ?? r.ErrorCode.Description);
            return r.Data;
        }

        [Fact]
        public void GetInverterDataBelowNominalSpeedGivesFrequencyDeclassedPowerAndMaxFrequency()
        {
            // 4 kW con DRF 10 = 3.6 kW; 50 * 1200 / 1440 = 41.67 Hz e 3.6 * 41.67 / 50 = 3.0 kW >= 2.4;
            // d = 1200 * (3.6 / 2.4)^(1/3) = 1373.7 < 1440: f max = sqrt(3.6 * 1200^3 / (1440 * 2.4)) * 50 / 1440
            GetInverterOutputData d = Data(Args("CR-500", 1200, 4.0, 10));
            Assert.Equal(41.6667, d.InverterFrequency, 4);
            Assert.Equal(1200, d.WorkingRPM, 6);
            Assert.Equal(3.0, d.DeclassedPower, 6);
            Assert.Equal(46.585, d.MaxFrequency, 3);
            // The speed at maximum frequency is sqrt(1.8e6) = 1341.641 rpm, which gives 46.585 Hz.
            // The power there is 3.6 * 1341.641 / 1440 = 3.3541 kW.
            Assert.Equal(1341.641, d.RPMMaxFrequency, 3);
            Assert.Equal(3.3541, d.PowerMaxFrequency, 4);
            Assert.True(d.PowerIsSufficient);
            Assert.True(d.InverterAvailable);
            // 3 kW con DRF 10: 2.7 * 41.67 / 50 = 2.25 kW < 2.4
            Assert.False(Data(Args("CR-500", 1200, 3.0, 10)).PowerIsSufficient);
        }

        [Fact]
        public void GetInverterDataAboveNominalSpeedIsCappedByTheFanAndMotorLimits()
        {
            // 7.5 kW: d = 1500 * (7.5 / 2.4)^(1/3) = 2193 rpm, sopra il limite AISI di CR-500 2500 * 0.85 = 2125
            GetInverterDataArgs a = Args("CR-500", 1500, 7.5, 0);
            a.AISIDowngrade = true;
            GetInverterOutputData d = Data(a);
            // DRF 0 means no derating: all 7.5 kW remain.
            Assert.Equal(7.5, d.DeclassedPower, 6);
            Assert.Equal(2125, d.RPMMaxFrequency, 6);
            // That is 50 * 2125 / 1440 = 73.78 Hz, while the power stays at the full 7.5 kW.
            Assert.Equal(50.0 * 2125 / 1440, d.MaxFrequency, 6);
            Assert.Equal(7.5, d.PowerMaxFrequency, 6);
            // senza AISI e con 150 gradi: 2500 * (1 - 1.167 * 50 / 1000) = 2354 e RPMmax 2200, entrambi sopra 2193
            a.AISIDowngrade = false;
            a.Temperature = 150;
            d = Data(a);
            // That is 1500 * 3.125^(1/3) = 2193 rpm, since no limit cuts it.
            Assert.Equal(1500 * Math.Pow(7.5 / 2.4, 1.0 / 3), d.RPMMaxFrequency, 6);
            Assert.Equal(50 * d.RPMMaxFrequency / 1440, d.MaxFrequency, 6);
            // RPMmax del motore 1300 sotto i giri nominali: f max 45.14 Hz e potenza in proporzione
            a = Args("CR-500", 1200, 7.5, 0);
            a.MotorRPMMax = 1300;
            d = Data(a);
            Assert.Equal(1300, d.RPMMaxFrequency, 6);
            // 1300 / 1440 of 7.5 kW is 6.77 kW.
            Assert.Equal(50.0 * 1300 / 1440 / 50 * 7.5, d.PowerMaxFrequency, 6);
        }

        [Fact]
        public void GetInverterDataChecksMotorRpmFanAndAisi()
        {
            GetInverterDataArgs a = Args("CR-500", 1200, 4.0, 10);
            // The minimum motor speed is above the 2200 maximum.
            a.MotorRPMMin = 2300;
            Assert.Equal(ErrorCode.InvalidMotorRPM, Box.GetInverterData(ref a).ErrorCode);
            // Only the working speed differs from a valid call: 250 rpm, under MotorRPMMin 300,
            // gives InvalidMotorRPM.
            a = Args("CR-500", 250, 4.0, 10);
            Assert.Equal(ErrorCode.InvalidMotorRPM, Box.GetInverterData(ref a).ErrorCode);
            a = Args("", 1200, 4.0, 10);
            Assert.Equal(ErrorCode.InvalidFanCode, Box.GetInverterData(ref a).ErrorCode);
            a = Args("ZZ'1", 1200, 4.0, 10);
            Assert.Equal(ErrorCode.InvalidFanCode, Box.GetInverterData(ref a).ErrorCode);
            // AX non ammette AISI e non ha inverter
            a = Args("AX-630", 1200, 4.0, 10);
            Assert.False(Data(a).InverterAvailable);
            a.AISIDowngrade = true;
            // Asking for AISI on a series without it gives NoResults.
            Assert.Equal(ErrorCode.NoResults, Box.GetInverterData(ref a).ErrorCode);
        }
    }
}
