/// <summary>
/// Pairs two int fields, Quot and Rem, as one division result.
/// </summary>
internal struct DivisionResult
{
    public int Quot;
    public int Rem;
}
