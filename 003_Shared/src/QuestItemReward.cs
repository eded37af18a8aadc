/*
 * Pairs an ItemInfo with a count for a quest reward and serializes it as the item followed by a
 * UInt16 count.
 */
using System.IO;

public class QuestItemReward
{
    public ItemInfo Item;
    public ushort Count = 1;

    public QuestItemReward() { }

    public QuestItemReward(BinaryReader reader)
    {
        Item = new ItemInfo(reader, int.MaxValue, int.MaxValue);
        Count = reader.ReadUInt16();
    }
    public void Save(BinaryWriter writer)
    {
        Item.Save(writer);
        writer.Write(Count);
    }
}
