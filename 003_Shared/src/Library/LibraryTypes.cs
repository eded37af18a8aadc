/*
 * Door states, monster rarities and world-map icons. WorldMapIcon writes its title, the location's
 * X and Y as two Int32 values, and then the map index. Its reader constructor reads the fields
 * back in that same order.
 */
using System.Drawing;
using System.IO;

namespace Library
{
    public enum DoorState : byte
    {
        Closed,
        Opening,
        Open,
        Closing,
    }

    /// <summary>
    /// Byte-backed: glow assignments save the rarity as one byte.
    /// </summary>
    public enum MonsterType : byte
    {
        /// <summary>
        /// Saved as its byte value, so Normal is 0 and BreachCorrupted is 4.
        /// </summary>
        Normal,
        Magic,
        Rare,
        BreachTouched,
        BreachCorrupted,
    }

    public class WorldMapIcon
    {
        public string Title = string.Empty;
        public Point Location;
        public int MapIndex;

        public WorldMapIcon() { }

        public WorldMapIcon(BinaryReader reader)
        {
            Title = reader.ReadString();
            Location = new Point(reader.ReadInt32(), reader.ReadInt32());
            MapIndex = reader.ReadInt32();
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(Title);
            writer.Write(Location.X);
            writer.Write(Location.Y);
            writer.Write(MapIndex);
        }
    }
}
