/*
 * Map title, width and height, written as a string and two Int32 values; the reader constructor
 * must keep Save's order.
 */
using System.IO;

public class ClientMapInfo
{
    public string Title = string.Empty;
    public int Width, Height;

    public ClientMapInfo() { }

    public ClientMapInfo(BinaryReader reader)
    {
        Title = reader.ReadString();
        Width = reader.ReadInt32();
        Height = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Title);
        writer.Write(Width);
        writer.Write(Height);
    }
}
