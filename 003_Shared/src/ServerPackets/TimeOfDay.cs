/*
 * Sends a light setting as one byte. WritePacket narrows the enum to a byte and ReadPacket casts
 * it back.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class TimeOfDay : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.TimeOfDay; } }

        public LightSetting Lights;

        protected override void ReadPacket(BinaryReader reader)
        {
            Lights = (LightSetting)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Both sides must use the same one-byte width, or later fields would be misread.
            writer.Write((Byte)Lights);
            
        }
    }
}
