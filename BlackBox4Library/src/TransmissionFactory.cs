using BlackBox4Library;

/// <summary>
/// Tipo di trasmissione dal codice di accoppiamento del ventilatore (FanData.DefaultTransmissionType).
/// </summary>
internal static class TransmissionFactory
{
    public static TransmissionType CreateTransmissionType(string coupling)
    {
        switch (coupling)
        {
            case "T": return TransmissionType.Belt;
            case "I": return TransmissionType.Inverter;
            default: return TransmissionType.Direct;
        }
    }
}
