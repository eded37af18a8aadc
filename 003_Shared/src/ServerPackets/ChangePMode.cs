/*
 * Carries a pet mode as a single byte. WritePacket narrows the enum to a byte and ReadPacket casts
 * it back.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class ChangePMode : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ChangePMode; } }

        public PetMode Mode;

        protected override void ReadPacket(BinaryReader reader)
        {
            Mode = (PetMode)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Both sides must use the same one-byte width, or later fields would be read out of
            // step.
            writer.Write((Byte)Mode);

        }
    }
}
