/// <summary>
/// Byte-backed support gem kinds from None (0, the default) to SpellEcho (13).
/// </summary>
public enum SupportGemType : byte
{
    None,
    AddedDamage,
    IncreasedArea,
    Pierce,
    Fork,
    Chain,
    LifeLeech,
    ReducedManaCost,
    IncreasedCastSpeed,
    Multicast,
    Ignite,
    Chill,
    IncreasedAOE,
    SpellEcho,
}
