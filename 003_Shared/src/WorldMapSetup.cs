/*
 * Holds the world map's enabled flag and its icons. They are serialized as a boolean, an Int32
 * icon count, then each icon in list order, and the reader constructor consumes the same layout.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Library;

public class WorldMapSetup
{
    public bool Enabled;
    public List<WorldMapIcon> Icons = new List<WorldMapIcon>();

    public WorldMapSetup()
    {

    }

    public WorldMapSetup(BinaryReader reader)
    {
        Enabled = reader.ReadBoolean();

        // A count of zero or less reads no icons and leaves the list empty.
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
            Icons.Add(new WorldMapIcon(reader));
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Enabled);

        writer.Write(Icons.Count);
        for (int i = 0; i < Icons.Count; i++)
            Icons[i].Save(writer);
    }
}
