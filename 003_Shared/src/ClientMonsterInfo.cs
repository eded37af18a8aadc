/*
 * Monster index and name, written as an Int32 and then a length-prefixed string; the reader
 * constructor mirrors Save's order.
 */
using System.IO;

public class ClientMonsterInfo
{
    public int Index;
    public string Name = string.Empty;

    public ClientMonsterInfo() { }

    public ClientMonsterInfo(BinaryReader reader)
    {
        Index = reader.ReadInt32();
        Name = reader.ReadString();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Index);
        writer.Write(Name);
    }
}
