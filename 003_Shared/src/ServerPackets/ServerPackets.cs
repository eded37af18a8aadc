/*
 * Defines the payloads the server sends to the client, one sealed Packet subclass each. Every
 * class reports its ServerPacketIds value through Index, and pairs a ReadPacket with a WritePacket
 * that must handle the same fields, in the same order, at the same byte widths. Nested data
 * objects such as ClientMonsterInfo, UserItem and the manifest entries read themselves through a
 * reader constructor and write themselves through Save. Item arrays go out as a length followed by
 * a presence flag for each slot. A few packets override Observable or Compressed, and the glow
 * manifest passes through MonsterGlowProfileData.Normalize on both the read and the write side.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Shared;

namespace ServerPackets
{
    public sealed class DropItem : Packet
    {
        public override short Index => (short)ServerPacketIds.DropItem;
        public ulong UniqueID;
        public ushort Count;
        public bool Success;

        /// <summary>
        /// The layout is an 8-byte UniqueID, a 2-byte Count and a 1-byte Success, 11 bytes in all.
        /// WritePacket must keep this exact order, or every later field on the client shifts.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            UniqueID = reader.ReadUInt64();
            Count = reader.ReadUInt16();
            Success = reader.ReadBoolean();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(UniqueID);
            writer.Write(Count);
            writer.Write(Success);
        }
    }

    public sealed class SetCompass : Packet
    {
        public override short Index => (short)ServerPacketIds.SetCompass;

        public Point Location;

        /// <summary>
        /// The Point goes out as two 32-bit ints, X first and then Y, 8 bytes in total. The Point
        /// is rebuilt only after both ints have been read.
        /// </summary>
        protected override void ReadPacket(BinaryReader reader)
        {
            int x = reader.ReadInt32();
            int y = reader.ReadInt32();

            Location = new Point(x, y);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Location.X);
            writer.Write(Location.Y);
        }
    }

    public sealed class NewMonsterInfo : Packet
    {
        public override short Index => (short)ServerPacketIds.NewMonsterInfo;
        public override bool Observable => false;

        public ClientMonsterInfo Info;

        protected override void ReadPacket(BinaryReader reader)
        {
            // The ClientMonsterInfo constructor consumes its own bytes from the reader, so its
            // Save method has to write exactly the layout this constructor expects.
            Info = new ClientMonsterInfo(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            Info.Save(writer);
        }
    }

    public sealed class NewNPCInfo : Packet
    {
        public override short Index => (short)ServerPacketIds.NewNPCInfo;
        public override bool Observable => false;

        public ClientNPCInfo Info;

        protected override void ReadPacket(BinaryReader reader)
        {
            // This works like NewMonsterInfo: the whole payload is whatever ClientNPCInfo's reader
            // constructor and Save agree on.
            Info = new ClientNPCInfo(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            Info.Save(writer);
        }
    }

    public sealed class DungeonEntranceSpawned : Packet
    {
        public override short Index => (short)ServerPacketIds.DungeonEntranceSpawned;

        public int MapX;
        public int MapY;
        public int SetIndex;
        public ushort EffectIndex;
        /// <summary>
        /// These initial values take effect when reading as well as writing. If the payload ends
        /// before the frame count or speed, the defaults of 1 frame and speed 200 stay in place.
        /// </summary>
        public byte EffectLibrary = 7;
        public ushort EffectFrameCount = 1;
        public ushort EffectFrameSpeed = 200;
        /// <summary>
        /// 0xFFFFFFFF is larger than int.MaxValue, so unchecked reinterprets its bits as the int -1
        /// instead of failing to compile.
        /// </summary>
        public int EffectColor = unchecked((int)0xFFFFFFFF);
        public byte EffectTransparency = 128;

        protected override void ReadPacket(BinaryReader reader)
        {
            MapX = reader.ReadInt32();
            MapY = reader.ReadInt32();
            SetIndex = reader.ReadInt32();
            // The read order does not follow the declaration order: library comes before index,
            // and color and transparency come before the frame fields. WritePacket has to follow
            // this order, not the order of the field list.
            EffectLibrary = reader.ReadByte();
            EffectIndex = reader.ReadUInt16();
            EffectColor = reader.ReadInt32();
            EffectTransparency = reader.ReadByte();
            // The frame count and frame speed are optional trailing fields. After the fixed 20
            // bytes (4+4+4+1+2+4+1), the count is read only if bytes remain, and then the speed
            // only if bytes still remain. A 22-byte payload sets just the count, and a 24-byte one
            // sets both. The check looks at the whole underlying stream, so it only notices a
            // short payload when that stream ends where this packet ends.
            if (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                EffectFrameCount = reader.ReadUInt16();
                if (reader.BaseStream.Position < reader.BaseStream.Length)
                    EffectFrameSpeed = reader.ReadUInt16();
            }
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(MapX);
            writer.Write(MapY);
            writer.Write(SetIndex);
            writer.Write(EffectLibrary);
            writer.Write(EffectIndex);
            writer.Write(EffectColor);
            writer.Write(EffectTransparency);
            // Writing always includes both trailing fields, so packets built here are always the
            // full 24 bytes.
            writer.Write(EffectFrameCount);
            writer.Write(EffectFrameSpeed);
        }
    }

    public sealed class DungeonEntranceClosed : Packet
    {
        public override short Index => (short)ServerPacketIds.DungeonEntranceClosed;
        public int MapX;
        public int MapY;

        protected override void ReadPacket(BinaryReader reader)
        {
            MapX = reader.ReadInt32();
            MapY = reader.ReadInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(MapX);
            writer.Write(MapY);
        }
    }

    public sealed class UserCurrencyStorage : Packet
    {
        public override short Index => (short)ServerPacketIds.UserCurrencyStorage;

        public UserItem[] Storage;

        protected override void ReadPacket(BinaryReader reader)
        {
            // The array length comes first as an int32, and then each slot has a boolean. A false
            // flag leaves that slot null and reads no item bytes.
            Storage = new UserItem[reader.ReadInt32()];

            for (int i = 0; i < Storage.Length; i++)
            {
                if (!reader.ReadBoolean()) continue;
                Storage[i] = new UserItem(reader, int.MaxValue, int.MaxValue);
            }
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // Storage must be set before writing. For example, [item, null, item] is written as 3,
            // true, item bytes, false, true, item bytes.
            writer.Write(Storage.Length);

            for (int i = 0; i < Storage.Length; i++)
            {
                UserItem item = Storage[i];
                writer.Write(item != null);
                if (item == null) continue;
                item.Save(writer);
            }
        }
    }

    public sealed class StoreCurrencyItem : Packet
    {
        public override short Index => (short)ServerPacketIds.StoreCurrencyItem;

        public int From, To;
        public bool Success;
        public ushort InventoryCount, StorageCount;

        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();

            // Here the inventory count precedes the storage count. TakeBackCurrencyItem uses the
            // reverse order, so the two layouts are not interchangeable.
            InventoryCount = reader.ReadUInt16();
            StorageCount = reader.ReadUInt16();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(Success);

            writer.Write(InventoryCount);
            writer.Write(StorageCount);
        }
    }

    public sealed class TakeBackCurrencyItem : Packet
    {
        public override short Index => (short)ServerPacketIds.TakeBackCurrencyItem;

        public int From, To;
        public bool Success;
        public ushort StorageCount, InventoryCount;

        protected override void ReadPacket(BinaryReader reader)
        {
            From = reader.ReadInt32();
            To = reader.ReadInt32();
            Success = reader.ReadBoolean();

            // The storage count comes before the inventory count, which is the mirror of
            // StoreCurrencyItem. Both ReadPacket and WritePacket keep this order.
            StorageCount = reader.ReadUInt16();
            InventoryCount = reader.ReadUInt16();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(From);
            writer.Write(To);
            writer.Write(Success);

            writer.Write(StorageCount);
            writer.Write(InventoryCount);
        }
    }

    public sealed class BreachStart : Packet
    {
        public override short Index => (short)ServerPacketIds.BreachStart;

        /// <summary>
        /// The center is sent as two 16-bit shorts (4 bytes), unlike the int coordinates in other
        /// packets, so only values from -32768 to 32767 can be carried.
        /// </summary>
        public short CenterX;
        public short CenterY;

        protected override void ReadPacket(BinaryReader reader)
        {
            CenterX = reader.ReadInt16();
            CenterY = reader.ReadInt16();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(CenterX);
            writer.Write(CenterY);
        }
    }

    public sealed class BreachEnd : Packet
    {
        /// <summary>
        /// This packet has no payload, and the packet's Index alone signals the event.
        /// </summary>
        public override short Index => (short)ServerPacketIds.BreachEnd;

        protected override void ReadPacket(BinaryReader reader)
        {
        }

        protected override void WritePacket(BinaryWriter writer)
        {
        }
    }

    public sealed class ArenaScreen : Packet
    {
        public override short Index => (short)ServerPacketIds.ArenaScreen;

        public string Message;
        public int DurationSecs;
        public byte Colour;

        protected override void ReadPacket(BinaryReader reader)
        {
            // ReadString expects the length-prefixed encoding that BinaryWriter.Write(string)
            // produces. That writer throws on a null string, so Message must be set before
            // sending.
            Message = reader.ReadString();
            DurationSecs = reader.ReadInt32();
            Colour = reader.ReadByte();
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Message);
            writer.Write(DurationSecs);
            writer.Write(Colour);
        }
    }

    public sealed class ReservedSpellVisualManifest : Packet
    {
        public override short Index => (short)ServerPacketIds.ReservedSpellVisualManifest;
        public override bool Compressed => true;

        protected override void ReadPacket(BinaryReader reader)
        {
            // Moving Position to Length skips whatever payload bytes the stream holds, so reading
            // ends at the end of the stream whatever was sent. The matching WritePacket writes
            // nothing.
            reader.BaseStream.Position = reader.BaseStream.Length;
        }

        protected override void WritePacket(BinaryWriter writer)
        {
        }
    }

    public sealed class StateItemEffectManifest : Packet
    {
        public override short Index => (short)ServerPacketIds.StateItemEffectManifest;
        public override bool Compressed => true;

        /// <summary>
        /// Starting with an empty manifest means a packet that is never filled in still writes
        /// empty strings and a zero effect count.
        /// </summary>
        public StateItemEffectManifestInfo Manifest = new StateItemEffectManifestInfo();

        protected override void ReadPacket(BinaryReader reader)
        {
            Manifest = new StateItemEffectManifestInfo
            {
                Version = reader.ReadString(),
                AssetPack = reader.ReadString()
            };

            int effectCount = reader.ReadInt32();
            // The list is created with a capacity of effectCount, and each StateItemEffectInfo
            // then reads its own bytes in turn. A negative count makes the List constructor throw.
            Manifest.Effects = new List<StateItemEffectInfo>(effectCount);
            for (int i = 0; i < effectCount; i++)
                Manifest.Effects.Add(new StateItemEffectInfo(reader));
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            // A null manifest, Version or AssetPack is written as an empty string, and null
            // Effects are written as a count of 0. The reader therefore always gets strings and a
            // list, never null.
            writer.Write(Manifest?.Version ?? string.Empty);
            writer.Write(Manifest?.AssetPack ?? string.Empty);

            List<StateItemEffectInfo> effects = Manifest?.Effects ?? new List<StateItemEffectInfo>();
            writer.Write(effects.Count);
            for (int i = 0; i < effects.Count; i++)
                effects[i].Save(writer);
        }
    }

    public sealed class MonsterGlowProfileManifest : Packet
    {
        public override short Index => (short)ServerPacketIds.MonsterGlowProfileManifest;
        public override bool Compressed => true;

        /// <summary>
        /// The starting value comes from MonsterGlowProfileData.CreateDefaultManifest, so an unset
        /// packet still serializes whatever that default holds.
        /// </summary>
        public MonsterGlowManifestInfo Manifest = MonsterGlowProfileData.CreateDefaultManifest();

        protected override void ReadPacket(BinaryReader reader)
        {
            // The wire order is Version, then the three int caps, then a profile count followed by
            // its profiles, then an assignment count followed by its assignments.
            Manifest = new MonsterGlowManifestInfo
            {
                Version = reader.ReadString(),
                MaxFullAuraMonsters = reader.ReadInt32(),
                MaxParticleMonsters = reader.ReadInt32(),
                GlobalParticleCap = reader.ReadInt32(),
                Profiles = new List<MonsterGlowProfileInfo>(),
                Assignments = new List<MonsterGlowAssignmentInfo>()
            };

            int profileCount = reader.ReadInt32();
            for (int i = 0; i < profileCount; i++)
                Manifest.Profiles.Add(new MonsterGlowProfileInfo(reader));

            int assignmentCount = reader.ReadInt32();
            for (int i = 0; i < assignmentCount; i++)
                Manifest.Assignments.Add(new MonsterGlowAssignmentInfo(reader));

            // The decoded manifest is replaced by Normalize's result, so callers see it only after
            // Normalize has processed it.
            Manifest = MonsterGlowProfileData.Normalize(Manifest);
        }

        protected override void WritePacket(BinaryWriter writer)
        {
            // Writing serializes Normalize's result rather than the Manifest field directly, so
            // both directions pass through the same Normalize step. The Profiles and Assignments
            // of that result are used without a null check.
            MonsterGlowManifestInfo manifest = MonsterGlowProfileData.Normalize(Manifest);
            writer.Write(manifest.Version ?? string.Empty);
            writer.Write(manifest.MaxFullAuraMonsters);
            writer.Write(manifest.MaxParticleMonsters);
            writer.Write(manifest.GlobalParticleCap);

            writer.Write(manifest.Profiles.Count);
            for (int i = 0; i < manifest.Profiles.Count; i++)
                manifest.Profiles[i].Save(writer);

            writer.Write(manifest.Assignments.Count);
            for (int i = 0; i < manifest.Assignments.Count; i++)
                manifest.Assignments[i].Save(writer);
        }
    }

    #region Maps & Locations

    public sealed class NewMapInfo : Packet
    {
        public override short Index => (short)ServerPacketIds.NewMapInfo;

        public int MapIndex;
        public ClientMapInfo Info;

        protected override void ReadPacket(BinaryReader reader)
        {
            // MapIndex travels ahead of the ClientMapInfo block, whose layout is defined by its
            // own constructor and Save.
            MapIndex = reader.ReadInt32();
            Info = new ClientMapInfo(reader);
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(MapIndex);
            Info.Save(writer);
        }
    }

    public sealed class WorldMapSetupInfo : Packet
    {
        public override short Index => (short)ServerPacketIds.WorldMapSetupInfo;

        public WorldMapSetup Setup;
        public int TeleportToNPCCost;

        protected override void ReadPacket(BinaryReader reader)
        {
            Setup = new WorldMapSetup(reader);
            TeleportToNPCCost = reader.ReadInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // The setup's own bytes come first and the teleport cost follows as one int32. Reading
            // relies on WorldMapSetup consuming exactly what its Save wrote.
            Setup.Save(writer);
            writer.Write(TeleportToNPCCost);
        }
    }

    public sealed class SearchMapResult : Packet
    {
        public override short Index => (short)ServerPacketIds.SearchMapResult;

        /// <summary>
        /// Unless MapIndex is assigned, the packet carries -1 for it.
        /// </summary>
        public int MapIndex = -1;
        public uint NPCIndex;

        protected override void ReadPacket(BinaryReader reader)
        {
            MapIndex = reader.ReadInt32();
            NPCIndex = reader.ReadUInt32();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(MapIndex);
            writer.Write(NPCIndex);
        }
    }

    public sealed class UserSlotsRefresh : Packet
    {
        public override short Index => (short)ServerPacketIds.UserSlotsRefresh;

        public UserItem[] Inventory, Equipment;

        protected override void ReadPacket(BinaryReader reader)
        {
            // Each array has a leading presence flag. A false flag leaves the array null, which
            // tells "not sent" apart from an empty array, and a true flag is followed by the same
            // length-and-slot format as UserCurrencyStorage. For example, a null Inventory plus a
            // two-slot empty Equipment arrive as false, true, 2, false, false.
            if (reader.ReadBoolean())
            {
                Inventory = new UserItem[reader.ReadInt32()];

                for (int i = 0; i < Inventory.Length; i++)
                {
                    if (!reader.ReadBoolean()) continue;
                    Inventory[i] = new UserItem(reader, int.MaxValue, int.MaxValue);
                }
            }

            if (reader.ReadBoolean())
            {
                Equipment = new UserItem[reader.ReadInt32()];

                for (int i = 0; i < Equipment.Length; i++)
                {
                    if (!reader.ReadBoolean()) continue;
                    Equipment[i] = new UserItem(reader, int.MaxValue, int.MaxValue);
                }
            }
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            // The flag is written before the section it guards, and the inventory section must
            // come before the equipment section to match ReadPacket.
            writer.Write(Inventory != null);

            if (Inventory != null)
            {
                writer.Write(Inventory.Length);
                for (int i = 0; i < Inventory.Length; i++)
                {
                    UserItem item = Inventory[i];
                    writer.Write(item != null);
                    if (item == null) continue;
                    item.Save(writer);
                }
            }

            writer.Write(Equipment != null);

            if (Equipment != null)
            {
                writer.Write(Equipment.Length);
                for (int i = 0; i < Equipment.Length; i++)
                {
                    UserItem item = Equipment[i];
                    writer.Write(item != null);
                    if (item == null) continue;
                    item.Save(writer);
                }
            }
        }
    }

    public sealed class UserLocation : Packet
    {
        public override short Index => (short)ServerPacketIds.UserLocation;
        public override bool Observable => false;

        public Point Location;
        public MirDirection Direction;

        protected override void ReadPacket(BinaryReader reader)
        {
            // C# evaluates arguments from left to right, so the first ReadInt32 becomes X and the
            // second becomes Y, which matches WritePacket's order.
            Location = new Point(reader.ReadInt32(), reader.ReadInt32());
            // Direction travels as a single byte. Casting it back to MirDirection does not check
            // that the byte matches a defined member.
            Direction = (MirDirection)reader.ReadByte();
        }
        protected override void WritePacket(BinaryWriter writer)
        {
            writer.Write(Location.X);
            writer.Write(Location.Y);
            writer.Write((byte)Direction);
        }
    }

    #endregion
}
