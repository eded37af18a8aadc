/*
 * NPC index and name, written as a UInt32 and then a string; the reader constructor reads them in
 * Save's order.
 */
using System.IO;

public class ClientNPCInfo
{
    public uint Index;
    public string Name = string.Empty;

    public ClientNPCInfo() { }

    public ClientNPCInfo(BinaryReader reader)
    {
        Index = reader.ReadUInt32();
        Name = reader.ReadString();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Index);
        writer.Write(Name);
    }
}
