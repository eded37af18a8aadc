/*
 * Checks shared game data. Monster glow manifests are normalized when sent through their packet or
 * passed to Normalize. Stats add, compare and serialize per stat, and a corruption entry allows
 * only the item types it is flagged for.
 */
using System.Drawing;
using Library;
using ServerPackets;
using Shared;
using TalismanAlert.Shared.Models;

public class GameDataTests
{
    [Fact]
    public void GlowManifestIsNormalizedOnTheWayThroughItsPacket()
    {
        var manifest = new MonsterGlowManifestInfo
        {
            Version = "  v3 ",
            GlobalParticleCap = 5000,
            MaxFullAuraMonsters = 0,
            Profiles =
            [
                new MonsterGlowProfileInfo { Id = " boss ", GlowRadius = 99, LightRadius = 200, ParticleColor = Color.Red },
                new MonsterGlowProfileInfo { Id = "  " },
            ],
            Assignments =
            [
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.Rare, ProfileId = "BOSS" },
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.Magic, ProfileId = "missing" },
            ],
        };

        byte[] bytes = new MonsterGlowProfileManifest { Manifest = manifest }.GetPacketBytes();
        MonsterGlowManifestInfo read = ((MonsterGlowProfileManifest)Packet.ReceivePacket(bytes, out _)!).Manifest;

        // After the trip the version is expected trimmed, the particle cap of 5000 lowered to
        // 1024, and the zero aura count raised to 56.
        Assert.Equal(("v3", 1024, 56), (read.Version, read.GlobalParticleCap, read.MaxFullAuraMonsters));
        // The blank-id profile is dropped, the boss id is trimmed and lowercased, and three
        // built-in profiles are expected ahead of it.
        Assert.Equal(["magic", "rare", "breach-touched", "boss"], read.Profiles.Select(p => p.Id));
        MonsterGlowProfileInfo boss = read.Profiles[3];
        // A glow radius of 99 becomes 24, a light radius of 200 becomes 10, the display name is
        // filled from the id, and the colour is kept.
        Assert.Equal((24, (byte)10, "boss", Color.Red.ToArgb()), (boss.GlowRadius, boss.LightRadius, boss.DisplayName, boss.ParticleColor.ToArgb()));
        var assigned = read.Assignments.ToDictionary(a => a.Rarity, a => a.ProfileId);
        // The Rare assignment keeps "BOSS" as written. "missing" names no profile and falls back
        // to "magic", and BreachCorrupted, which was never assigned, is added.
        Assert.Equal("BOSS", assigned[MonsterType.Rare]);
        Assert.Equal("magic", assigned[MonsterType.Magic]);
        Assert.Equal("breach-touched", assigned[MonsterType.BreachCorrupted]);
        // The sender's own manifest is expected to be left as it was.
        Assert.Equal(" boss ", manifest.Profiles[0].Id);
    }

    [Fact]
    public void NormalizeOfNothingGivesTheDefaults()
    {
        MonsterGlowManifestInfo normalized = MonsterGlowProfileData.Normalize(null!);

        Assert.Equal("defaults", normalized.Version);
        Assert.Equal(4, normalized.Assignments.Count);
    }

    [Fact]
    public void StatsIndexAddCompareSaveAndLoad()
    {
        var stats = new Stats { [Stat.HP] = 5, [Stat.MP] = -3 };
        stats.Add(new Stats { [Stat.HP] = -5, [Stat.Agility] = 2 });

        // 5 plus -5 leaves HP at zero, and a zero stat is expected to drop out of Values rather
        // than be stored.
        Assert.Equal(0, stats[Stat.HP]);
        Assert.False(stats.Values.ContainsKey(Stat.HP));
        Assert.Equal(5, stats.Count);
        // Equality goes by the stored stats: the same pairs match, and a different stat with the
        // same value does not.
        Assert.True(stats.Equals(new Stats { [Stat.MP] = -3, [Stat.Agility] = 2 }));
        Assert.False(stats.Equals(new Stats { [Stat.MP] = -3, [Stat.Accuracy] = 2 }));
        Assert.False(stats.Equals(null));

        using var stream = new MemoryStream();
        stats.Save(new BinaryWriter(stream));
        stream.Position = 0;
        Assert.True(stats.Equals(new Stats(new BinaryReader(stream))));
    }

    [Fact]
    public void CorruptionAllowsOnlyTheItemTypesItIsFlaggedFor()
    {
        var corruption = new CorruptionInfo { OnRing = true, OnRibbon = true };

        Assert.Equal([ItemType.Ring, ItemType.Ribbon], Enum.GetValues<ItemType>().Where(corruption.AllowsItemType));
        // A number outside the enum is refused as well.
        Assert.False(corruption.AllowsItemType((ItemType)200));
    }
}
