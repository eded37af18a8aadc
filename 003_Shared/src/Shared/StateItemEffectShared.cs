/*
 * Describes one state item's animation effect (source library, starting frame, frame count,
 * duration, blending and opacity) and a manifest that groups such effects under version and asset
 * pack labels. An effect round-trips through the reader constructor and Save, so both must keep
 * the same field order and types.
 */
using System.Collections.Generic;
using System.IO;

namespace Shared;

public sealed class StateItemEffectInfo
{
    public string ItemName = string.Empty;
    public string Library = "StateitemEff";
    public ushort StartIndex;
    public ushort FrameCount;
    public ushort Duration;
    public bool Blend = true;
    public byte Opacity = byte.MaxValue;

    public StateItemEffectInfo()
    {
    }

    public StateItemEffectInfo(BinaryReader reader)
    {
        ItemName = reader.ReadString();
        Library = reader.ReadString();
        StartIndex = reader.ReadUInt16();
        FrameCount = reader.ReadUInt16();
        Duration = reader.ReadUInt16();
        Blend = reader.ReadBoolean();
        Opacity = reader.ReadByte();
    }

    public void Save(BinaryWriter writer)
    {
        // Null strings are written as empty, because BinaryWriter.Write(string) throws on null.
        writer.Write(ItemName ?? string.Empty);
        writer.Write(Library ?? string.Empty);
        writer.Write(StartIndex);
        writer.Write(FrameCount);
        writer.Write(Duration);
        writer.Write(Blend);
        writer.Write(Opacity);
    }
}

public sealed class StateItemEffectManifestInfo
{
    public string Version = string.Empty;
    public string AssetPack = string.Empty;
    public List<StateItemEffectInfo> Effects = [];
}
