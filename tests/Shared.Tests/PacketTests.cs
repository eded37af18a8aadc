/*
 * Exercises the packet wire format. A frame starts with a four-byte total length and a two-byte
 * packet index. ReceivePacket reads one frame, hands back the bytes after it as extra, and returns
 * null while a frame is incomplete. The tests cover a round trip for every listed server packet,
 * chained frames, deflated payloads, shortened frames, skipped payloads, unknown indexes and
 * records with their own save and load.
 */
using System.Drawing;
using System.IO.Compression;
using Library;
using ServerPackets;
using Shared;

public class PacketTests
{
    /// <summary>
    /// Shared by several packets below and by the field checks.
    /// </summary>
    private static readonly UserItem Sword = new() { UniqueID = 77, ItemIndex = 5, Count = 2 };

    /// <summary>
    /// Each entry runs once through the round-trip theory; null slots and empty packets are
    /// included so those paths are covered too.
    /// </summary>
    public static TheoryData<Packet> AllServerPackets() => new()
    {
        new DropItem { UniqueID = 9, Count = 3, Success = true },
        new SetCompass { Location = new Point(12, -4) },
        new NewMonsterInfo { Info = new ClientMonsterInfo { Index = 4, Name = "Hen" } },
        new NewNPCInfo { Info = new ClientNPCInfo { Index = 8, Name = "Smith" } },
        new DungeonEntranceSpawned { MapX = 1, MapY = 2, SetIndex = 3, EffectIndex = 4, EffectLibrary = 5, EffectFrameCount = 6, EffectFrameSpeed = 7, EffectColor = 8, EffectTransparency = 9 },
        new DungeonEntranceClosed { MapX = 10, MapY = 11 },
        new UserCurrencyStorage { Storage = [Sword, null!, Sword] },
        new StoreCurrencyItem { From = 1, To = 2, Success = true, InventoryCount = 3, StorageCount = 4 },
        new TakeBackCurrencyItem { From = 1, To = 2, Success = true, InventoryCount = 3, StorageCount = 4 },
        new BreachStart { CenterX = -5, CenterY = 300 },
        new BreachEnd(),
        new ArenaScreen { Message = "Fight!", DurationSecs = 30, Colour = 2 },
        new ReservedSpellVisualManifest(),
        new StateItemEffectManifest { Manifest = new StateItemEffectManifestInfo { Version = "v2", AssetPack = "pack", Effects = [new StateItemEffectInfo { ItemName = "Torch", StartIndex = 10, FrameCount = 4 }] } },
        new MonsterGlowProfileManifest(),
        new NewMapInfo { MapIndex = 3, Info = new ClientMapInfo { Title = "Bichon", Width = 400, Height = 300 } },
        new WorldMapSetupInfo { Setup = new WorldMapSetup { Enabled = true, Icons = [new WorldMapIcon { Title = "Town", Location = new Point(5, 6), MapIndex = 2 }] }, TeleportToNPCCost = 500 },
        new SearchMapResult { MapIndex = 4, NPCIndex = 12 },
        new UserSlotsRefresh { Inventory = [null!, Sword], Equipment = null! },
        new UserLocation { Location = new Point(7, 8), Direction = MirDirection.DownLeft },
        new ChangeAMode { Mode = AttackMode.Guild },
        new ChangePMode { Mode = PetMode.AttackOnly },
        new ReturnToLogin(),
        new TimeOfDay { Lights = LightSetting.Night },
    };

    [Theory]
    [MemberData(nameof(AllServerPackets))]
    public void EveryServerPacketReadsBackAsTheSameClassAndBytes(Packet sent)
    {
        byte[] bytes = sent.GetPacketBytes();

        Packet? received = Packet.ReceivePacket(bytes, out byte[] extra);

        Assert.IsType(sent.GetType(), received);
        Assert.Empty(extra);
        // Encoding the received packet again must give identical bytes, so any field lost or
        // altered on reading fails here.
        Assert.Equal(bytes, received!.GetPacketBytes());
    }

    [Fact]
    public void FieldsSurviveTheWireAndFollowingBytesAreLeftOver()
    {
        byte[] first = new UserSlotsRefresh { Inventory = [null!, Sword] }.GetPacketBytes();
        byte[] second = new UserLocation { Location = new Point(7, 8), Direction = MirDirection.Left }.GetPacketBytes();

        // Two frames back to back: the first read returns the slots packet and leaves the whole
        // second frame in extra, which is then read in turn.
        var slots = (UserSlotsRefresh)Packet.ReceivePacket([.. first, .. second], out byte[] extra)!;
        var location = (UserLocation)Packet.ReceivePacket(extra, out extra)!;

        // Equipment was never set and is expected back as null.
        Assert.Null(slots.Equipment);
        Assert.Null(slots.Inventory[0]);
        Assert.Equal((77UL, 5, (ushort)2), (slots.Inventory[1].UniqueID, slots.Inventory[1].ItemIndex, slots.Inventory[1].Count));
        Assert.Equal((new Point(7, 8), MirDirection.Left), (location.Location, location.Direction));
        Assert.Empty(extra);
    }

    [Fact]
    public void AnIncompleteFrameWaitsForMoreBytes()
    {
        byte[] bytes = new ArenaScreen { Message = "Fight!" }.GetPacketBytes();

        // With one byte missing, nothing is returned and every byte stays in extra for the next
        // read.
        Assert.Null(Packet.ReceivePacket(bytes[..^1], out byte[] extra));
        Assert.Equal(bytes.Length - 1, extra.Length);
    }

    [Fact]
    public void CompressedPayloadIsDeflatedOnTheWire()
    {
        var manifest = new StateItemEffectManifestInfo { Version = new string('x', 2000) };

        byte[] bytes = new StateItemEffectManifest { Manifest = manifest }.GetPacketBytes();

        // Two thousand repeated characters fit under 200 bytes only if the payload is deflated.
        Assert.True(bytes.Length < 200);
        Assert.Equal(manifest.Version, ((StateItemEffectManifest)Packet.ReceivePacket(bytes, out _)!).Manifest.Version);
    }

    [Fact]
    public void DungeonEntranceWithoutTrailingFieldsKeepsTheirDefaults()
    {
        byte[] full = new DungeonEntranceSpawned { MapX = 1, EffectFrameCount = 6, EffectFrameSpeed = 7 }.GetPacketBytes();
        // Cutting four bytes and rewriting the length at offset 0 gives a valid but shorter frame,
        // and the full frame is appended after it.
        byte[] shortFrame = full[..^4];
        BitConverter.GetBytes(shortFrame.Length).CopyTo(shortFrame, 0);

        var packet = (DungeonEntranceSpawned)Packet.ReceivePacket([.. shortFrame, .. full], out byte[] extra)!;

        // The cut fields take the defaults 1 and 200 instead of the 6 and 7 that were sent, and
        // the following frame is left whole in extra.
        Assert.Equal((1, (ushort)1, (ushort)200), (packet.MapX, packet.EffectFrameCount, packet.EffectFrameSpeed));
        Assert.Equal(full, extra);
    }

    [Fact]
    public void ReservedManifestSkipsAnyPayloadItIsSent()
    {
        byte[] frame = new ReservedSpellVisualManifest().GetPacketBytes();
        using var payload = new MemoryStream();
        using (var deflate = new DeflateStream(payload, CompressionLevel.Optimal, true))
            deflate.Write(new byte[50]);
        // Hand-built frame: a length of 6 plus the payload, the real index bytes from offset 4, a
        // deflated block of 50 zero bytes, then a normal frame.
        byte[] padded = [.. BitConverter.GetBytes(6 + (int)payload.Length), .. frame[4..6], .. payload.ToArray(), .. frame];

        Assert.IsType<ReservedSpellVisualManifest>(Packet.ReceivePacket(padded, out byte[] extra));
        Assert.Equal(frame, extra);
    }

    [Fact]
    public void AnUnknownIndexIsRefused()
    {
        byte[] bytes = new BreachEnd().GetPacketBytes();
        // Offset 4 holds the packet index, and 999 is written over it.
        BitConverter.GetBytes((short)999).CopyTo(bytes, 4);

        Assert.Throws<InvalidDataException>(() => Packet.ReceivePacket(bytes, out _));
    }

    [Fact]
    public void RecordsWithVersionedReadersMirrorTheirSave()
    {
        var item = new ItemInfo { Index = 3, Name = "Sword", Type = ItemType.Weapon };
        item.Stats[Stat.MaxDC] = 12;
        var reward = new QuestItemReward { Item = item, Count = 4 };
        using var stream = new MemoryStream();
        reward.Save(new BinaryWriter(stream));
        stream.Position = 0;

        var read = new QuestItemReward(new BinaryReader(stream));

        Assert.Equal((3, "Sword", ItemType.Weapon, (ushort)4), (read.Item.Index, read.Item.Name, read.Item.Type, read.Count));
        Assert.Equal(item.Stats, read.Item.Stats);
        // The reader must stop exactly where Save stopped writing.
        Assert.Equal(stream.Length, stream.Position);
    }
}
