/// <summary>
/// Byte-backed formula kinds numbered 0 to 3, with Health as the default.
/// </summary>
public enum StatFormula : byte
{
    Health,
    Mana,
    Weight,
    Stat,
}
