/// <summary>
/// Mutable struct pairing a Stat with short Min and Max fields; copies are independent, so changing
/// a copy leaves the original unchanged.
/// </summary>
public struct StatFilter
{
    public Stat Stat;
    public short Min;
    public short Max;
}
