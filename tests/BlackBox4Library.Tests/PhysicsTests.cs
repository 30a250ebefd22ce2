/*
 * Checks BlackBox's formula-only calls against hand-computed values. GetDensity gives air density
 * from temperature, altitude and humidity; GetFei gives reference power over actual power;
 * GetSFPData gives electrical and specific fan power. Results are compared with Assert.Equal to a
 * fixed number of decimal places.
 */
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // GetDensity, GetFei e GetSFPData: calcoli senza tabelle, verificati a mano
    public class PhysicsTests
    {
        [Fact]
        public void GetDensityOfDryAirIsTheIdealGasLaw()
        {
            BlackBox box = SampleDatabase.Open();
            // 101325 / (287.05 * 293.15) = 1.20412
            GetDensityArgs args = new GetDensityArgs { Temperature = 20, Altitude = 0, Umidity = 0 };
            GetDensityResponse response = box.GetDensity(ref args);
            Assert.False(response.HasErrors);
            // The result is compared to 5 decimal places.
            Assert.Equal(1.20412, response.Data, 5);

            // sopra 100 gradi: 351.78 / (273.15 + 150) = 0.83134
            args = new GetDensityArgs { Temperature = 150, Altitude = 0, Umidity = 50 };
            Assert.Equal(0.83134, box.GetDensity(ref args).Data, 5);
        }

        [Fact]
        public void GetDensityRefusesHumidityOverOneHundred()
        {
            BlackBox box = SampleDatabase.Open();
            GetDensityArgs args = new GetDensityArgs { Temperature = 20, Umidity = 101 };
            Assert.Same(ErrorCode.InvalidUmidity, box.GetDensity(ref args).ErrorCode);
        }

        [Fact]
        public void GetFeiIsReferencePowerOverActualPower()
        {
            BlackBox box = SampleDatabase.Open();
            // potenza di riferimento 4.54641 kW, potenza effettiva 4 / 0.904694 = 4.42137 kW
            GetFeiArgs args = new GetFeiArgs { Volume = 2, StaticPressure = 1000, Density = 1.2, Power = 4 };
            GetFeiResponse response = box.GetFei(ref args);
            Assert.False(response.HasErrors);
            // 4.54641 / 4.42137 = 1.02828.
            Assert.Equal(1.02828, response.Data, 5);
        }

        [Fact]
        public void GetSFPDataGivesElectricalAndSpecificPower()
        {
            BlackBox box = SampleDatabase.Open();
            // 10 / (0.95 * 0.9) = 11.6959 kW; 11.6959 * 1000 / 3600 * 3600 = 11695.9
            GetSFPArgs args = new GetSFPArgs { Volume = 3600, WorkingPower = 10, DRFCoefficient = 5, NominalEfficiency = 90 };
            GetSFPResponse response = box.GetSFPData(ref args);
            Assert.False(response.HasErrors);
            Assert.Equal(11.6959, response.Data.ElectricalPower, 4);
            Assert.Equal(11695.9, response.Data.SFPPower, 1);

            args.Volume = 0;
            // A zero volume is refused with InvalidInputParameters.
            Assert.Same(ErrorCode.InvalidInputParameters, box.GetSFPData(ref args).ErrorCode);
        }
    }
}
