/*
 * Computes a fan energy index as the ratio of a reference electrical input, derived from volume,
 * static pressure and density, to the input implied by the given power; any exception is returned
 * in the response.
 */
using System;
using BlackBox4Library;

sealed class FeiCalculator
{
    public static GetFeiResponse GetFei(GetFeiArgs args)
    {
        try
        {
            // With volume 1, static pressure 500 and density 1.2 this gives 1.118 * 600 / 0.6 /
            // 1000 = 1.118.
            double referenceShaftPower = (args.Volume + 0.118) * (args.StaticPressure + (83.333333333333343 * args.Density)) / 0.6 / 1000.0;

            double transmissionEfficiency = 0.96 * Math.Pow((referenceShaftPower / (referenceShaftPower + 1.64)), 0.05);

            double transmissionInput = referenceShaftPower / transmissionEfficiency;

            // Motor efficiency is a log10 polynomial below 185 and fixed at 0.962 from there; the
            // same curve is applied to args.Power.
            double referenceMotorEfficiency = (transmissionInput < 185.0) ? (((-0.003812 * Math.Pow(Math.Log10(transmissionInput), 4.0)) + (0.025834 * Math.Pow(Math.Log10(transmissionInput), 3.0))) - (0.072577 * Math.Pow(Math.Log10(transmissionInput), 2.0)) + (0.125559 * Math.Log10(transmissionInput)) + 0.850274) : 0.962;

            double referencePower = transmissionInput / referenceMotorEfficiency;

            double motorEfficiency = (args.Power < 185.0) ? (((-0.003812 * Math.Pow(Math.Log10(args.Power), 4.0)) + (0.025834 * Math.Pow(Math.Log10(args.Power), 3.0))) - (0.072577 * Math.Pow(Math.Log10(args.Power), 2.0)) + (0.125559 * Math.Log10(args.Power)) + 0.850274) : 0.962;

            double actualPower = args.Power / motorEfficiency;

            return new GetFeiResponse(referencePower / actualPower);

        }
        catch (Exception ex)
        {
            return new GetFeiResponse(ex);
        }
    }

}
