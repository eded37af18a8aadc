/*
 * Describes one corruption entry: the stat it changes, a value range, a weight, and a flag per
 * item type saying where it may appear; AllowsItemType maps an item type to its flag.
 */
namespace TalismanAlert.Shared.Models;

public class CorruptionInfo
{
    public int Index;
    public string Name = string.Empty;
    public Stat Stat;
    public int MinValue;
    public int MaxValue;
    public int Weight;

    // Type restrictions
    public bool OnWeapon;
    public bool OnArmour;
    public bool OnHelmet;
    public bool OnNecklace;
    public bool OnBracelet;
    public bool OnGlove;
    public bool OnRing;
    public bool OnAmulet;
    public bool OnBelt;
    public bool OnBoots;
    public bool OnStone;
    public bool OnTorch;
    public bool OnMask;
    public bool OnRibbon;

    /// <summary>
    /// Every flag defaults to false, so a new entry allows no item type until flags are set.
    /// </summary>
    public bool AllowsItemType(ItemType type)
    {
        // Any ItemType value without an arm here, including undefined numeric casts, falls to the
        // discard and yields false.
        return type switch
        {
            ItemType.Weapon => OnWeapon,
            ItemType.Armour => OnArmour,
            ItemType.Helmet => OnHelmet,
            ItemType.Necklace => OnNecklace,
            ItemType.Bracelet => OnBracelet,
            ItemType.Glove => OnGlove,
            ItemType.Ring => OnRing,
            ItemType.Amulet => OnAmulet,
            ItemType.Belt => OnBelt,
            ItemType.Boots => OnBoots,
            ItemType.Stone => OnStone,
            ItemType.Torch => OnTorch,
            ItemType.Mask => OnMask,
            ItemType.Ribbon => OnRibbon,
            _ => false
        };
    }
}
