/*
 * Carries an attack mode from server to client as a single byte. WritePacket narrows the enum to a
 * byte and ReadPacket casts it back.
 */
using System;
using System.IO;

namespace ServerPackets
{
    public sealed class ChangeAMode : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ChangeAMode; } }

        public AttackMode Mode;

        protected override void ReadPacket(BinaryReader reader)
        {
            Mode = (AttackMode)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Both sides must use the same one-byte width, or every field after this one would be
            // read out of step.
            writer.Write((Byte)Mode);

        }
    }
}
