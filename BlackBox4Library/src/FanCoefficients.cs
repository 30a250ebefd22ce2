/// <summary>
/// Bundles six double fields, from flow coefficient to LossC, into one value.
/// </summary>
internal struct FanCoefficients
{
    public double FlowCoefficient;
    public double PressureCoefficient;
    public double Efficiency;
    public double EtaStatico;
    public double LossA;
    public double LossC;
}
