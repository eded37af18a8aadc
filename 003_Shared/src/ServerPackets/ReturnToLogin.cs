/*
 * A server packet that carries no data, only its index. ReadPacket and WritePacket are empty, and
 * Observable is overridden to false.
 */
using System;

namespace ServerPackets
{
    public sealed class ReturnToLogin : Packet
    {
        public override short Index { get { return (short)ServerPacketIds.ReturnToLogin; } }

        public override bool Observable { get { return false; } }

        protected override void ReadPacket(System.IO.BinaryReader reader)
        {
        }
        protected override void WritePacket(System.IO.BinaryWriter writer)
        {
        }
    }
}
