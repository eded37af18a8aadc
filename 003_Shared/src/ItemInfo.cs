/*
 * Item definition, written as Int32 index, string name, item type as one byte, and then Stats. The
 * reader constructor passes version and customVersion on to Stats, and both default to
 * int.MaxValue when the caller gives none.
 */
using System.IO;
using Shared;

public class ItemInfo
{
    public int Index;
    public string Name = string.Empty;
    public ItemType Type;
    public Stats Stats = new Stats();

    public ItemInfo() { }

    public ItemInfo(BinaryReader reader, int version = int.MaxValue, int customVersion = int.MaxValue)
    {
        Index = reader.ReadInt32();
        Name = reader.ReadString();
        Type = (ItemType)reader.ReadByte();
        Stats = new Stats(reader, version, customVersion);
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Index);
        writer.Write(Name);
        writer.Write((byte)Type);
        Stats.Save(writer);
    }
}
