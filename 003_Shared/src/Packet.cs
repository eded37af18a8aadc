using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Base of every packet. On the wire a packet is one frame: an Int32 length of the whole frame, the
/// Int16 index, then the payload, deflated when Compressed is set.
/// </summary>
public abstract class Packet
{
    private const int HeaderSize = 6;

    public abstract short Index { get; }
    public virtual bool Observable => true;
    public virtual bool Compressed => false;

    protected abstract void ReadPacket(BinaryReader reader);
    protected abstract void WritePacket(BinaryWriter writer);

    public byte[] GetPacketBytes()
    {
        using var payload = new MemoryStream();
        Stream target = Compressed ? new DeflateStream(payload, CompressionLevel.Optimal, true) : payload;
        // Closing the writer flushes the deflate stream; an uncompressed payload stays open.
        using (var writer = new BinaryWriter(target, System.Text.Encoding.UTF8, !Compressed))
            WritePacket(writer);

        using var frame = new MemoryStream();
        using var frameWriter = new BinaryWriter(frame);
        frameWriter.Write(HeaderSize + (int)payload.Length);
        frameWriter.Write(Index);
        frameWriter.Write(payload.GetBuffer(), 0, (int)payload.Length);
        return frame.ToArray();
    }

    /// <summary>
    /// Reads the first frame of rawBytes into the packet class its index names. Returns null, with
    /// extra holding all of rawBytes, while the frame is not complete yet.
    /// </summary>
    public static Packet? ReceivePacket(byte[] rawBytes, out byte[] extra)
    {
        extra = rawBytes;
        if (rawBytes.Length < HeaderSize) return null;

        int length = BinaryPrimitives.ReadInt32LittleEndian(rawBytes);
        if (length < HeaderSize) throw new InvalidDataException($"Packet length {length} is shorter than its header.");
        if (rawBytes.Length < length) return null;

        short index = BinaryPrimitives.ReadInt16LittleEndian(rawBytes.AsSpan(4));
        Type type = Type.GetType($"ServerPackets.{(ServerPacketIds)index}")
            ?? throw new InvalidDataException($"Unknown packet index {index}.");
        var packet = (Packet)Activator.CreateInstance(type)!;

        // ReadPacket gets a stream holding exactly this payload, so it may test for its end.
        var payload = new MemoryStream(rawBytes, HeaderSize, length - HeaderSize, false);
        if (packet.Compressed)
        {
            var inflated = new MemoryStream();
            using (var deflate = new DeflateStream(payload, CompressionMode.Decompress))
                deflate.CopyTo(inflated);
            inflated.Position = 0;
            payload = inflated;
        }

        using (var reader = new BinaryReader(payload))
            packet.ReadPacket(reader);

        extra = rawBytes[length..];
        return packet;
    }
}
