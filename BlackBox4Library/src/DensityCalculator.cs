/*
 * Computes air density from temperature, altitude and humidity, returning either the density or
 * the caught exception. Up to 100 degrees it uses a humidity-weighted gas constant, and above that
 * a simpler formula that ignores humidity.
 */
using System;
using BlackBox4Library;

internal class DensityCalculator
{
    public static GetDensityResponse GetDensity(GetDensityArgs args)
    {
        try
        {
            // Only values above 100 are rejected, so negative humidity still goes into the
            // calculation.
            if (args.Umidity > 100)
            {
                return new GetDensityResponse(ErrorCode.InvalidUmidity);
            }

            double density = 1.2000d; // Value for null;
            double standardPressure = 101325.00; // [Pa]
            double Rdry = 287.05; // [J/Kg K]
            double Rsteam = 461.50; // [J/Kg K]

            double[] a =new double[] 
            {
                5.85750525167e-009,
                1.2841285581544093344e-006,
                0.00042571885865072488704,
                0.020540085519314652416,
                1.5931775239296232,
                43.745983075350527,
                621.22031186520959
            };

            

            double[] pp = new double[7];
            pp[0] = Math.Pow(args.Temperature, 6) * a[0];
            pp[1] = Math.Pow(args.Temperature, 5) * a[1];
            pp[2] = Math.Pow(args.Temperature, 4) * a[2];
            pp[3] = Math.Pow(args.Temperature, 3) * a[3];
            pp[4] = Math.Pow(args.Temperature, 2) * a[4];
            pp[5] = args.Temperature * a[5];
            pp[6] = a[6];

            // Poe is the sixth-degree polynomial in Temperature built from the terms in pp.
            double Poe = pp[0] + pp[1] + pp[2] + pp[3] + pp[4] + pp[5] + pp[6];
            // Pressure is multiplied by 0.9877 for each 100 of altitude, so altitude 0 gives
            // 101325 and altitude 100 gives about 100078.7.
            double barometricPressure = Math.Pow(0.9877, args.Altitude / 100) * standardPressure;
            double Pv = (Poe - 20) * args.Umidity / 100;
            double Pa = barometricPressure - Pv;
            // The gas constant is a mix of Rsteam and Rdry, weighted by the fractions Pv and Pa
            // make of the barometric pressure.
            double gasConstantAir = Pv / barometricPressure * Rsteam + Pa / barometricPressure * Rdry;

            if (args.Temperature > 100)
            {
                // At altitude 0 and 200 degrees this gives 351.78 / 473.15, about 0.7435.
                density = (351.78 / (273.15 + args.Temperature)) * Math.Pow(10, -1 * args.Altitude / 18400);
            }
            else
            {
                density = barometricPressure / (gasConstantAir * (args.Temperature + 273.15));
            }

            return new GetDensityResponse(density);
        }
        catch (Exception ex)
        {
            return new GetDensityResponse(ex);
        }
    }
}
