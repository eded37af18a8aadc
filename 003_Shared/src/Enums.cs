/// <summary>
/// Byte-backed enums whose members count up from zero in declared order. Inserting or reordering
/// members changes the numbers that saved data and packets carry for every member after the change.
/// </summary>
public enum AttackMode : byte
{
    Peace,
    Group,
    Guild,
    All,
}

public enum PetMode : byte
{
    Both,
    MoveOnly,
    AttackOnly,
    None,
}

public enum LightSetting : byte
{
    Normal,
    Dawn,
    Day,
    Evening,
    Night,
}

public enum MirDirection : byte
{
    Up,
    UpRight,
    Right,
    DownRight,
    Down,
    DownLeft,
    Left,
    UpLeft,
}

public enum ItemType : byte
{
    Weapon,
    Armour,
    Helmet,
    Necklace,
    Bracelet,
    Glove,
    Ring,
    Amulet,
    Belt,
    Boots,
    Stone,
    Torch,
    Mask,
    Ribbon,
}

/// <summary>
/// Byte-backed: Stats saves each key as one byte.
/// </summary>
public enum Stat : byte
{
    HP,
    MP,
    MinAC,
    MaxAC,
    MinDC,
    MaxDC,
    Accuracy,
    Agility,
}
