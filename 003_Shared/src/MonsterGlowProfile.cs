/*
 * Describes how monsters glow by rarity. Profiles hold colours, radii, pulse, floor halo and
 * particle settings. Assignments map a MonsterType to a profile Id, and a manifest groups both
 * with global caps on aura and particle monsters. Profiles and assignments read and write
 * themselves field by field in a fixed binary order. MonsterGlowProfileData builds the built-in
 * manifest, and Normalize merges any supplied manifest over it: it clamps values, drops invalid
 * entries and leaves one assignment per rarity that names an existing profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using Library;

public sealed class MonsterGlowProfileInfo
{
    public string Id = string.Empty;
    public string DisplayName = string.Empty;
    public bool Enabled = true;

    public Color InnerColor = Color.White;
    public Color OuterColor = Color.White;
    public Color LightColor = Color.White;

    public byte LightRadius = 3;

    public int GlowRadius = 9;
    public float Intensity = 1.0F;
    public float PulseSpeed = 1.0F;
    public float PulseAmount = 0.25F;
    public float BodyTintStrength = 0.18F;

    public bool FloorHaloEnabled = true;
    public Color FloorHaloColor = Color.White;
    public int FloorHaloRadius = 42;

    public bool ParticleEnabled = true;
    public Color ParticleColor = Color.White;
    public float ParticleRate = 2.0F;
    public int MaxParticlesPerMonster = 3;

    public MonsterGlowProfileInfo()
    {
    }

    /// <summary>
    /// Reads fields in exactly the order Save writes them, and colours come back from their 32-bit
    /// ARGB form, so any change to field order or type must be made in both places.
    /// </summary>
    public MonsterGlowProfileInfo(BinaryReader reader)
    {
        Id = reader.ReadString();
        DisplayName = reader.ReadString();
        Enabled = reader.ReadBoolean();

        InnerColor = Color.FromArgb(reader.ReadInt32());
        OuterColor = Color.FromArgb(reader.ReadInt32());
        LightColor = Color.FromArgb(reader.ReadInt32());

        LightRadius = reader.ReadByte();

        GlowRadius = reader.ReadInt32();
        Intensity = reader.ReadSingle();
        PulseSpeed = reader.ReadSingle();
        PulseAmount = reader.ReadSingle();
        BodyTintStrength = reader.ReadSingle();

        FloorHaloEnabled = reader.ReadBoolean();
        FloorHaloColor = Color.FromArgb(reader.ReadInt32());
        FloorHaloRadius = reader.ReadInt32();

        ParticleEnabled = reader.ReadBoolean();
        ParticleColor = Color.FromArgb(reader.ReadInt32());
        ParticleRate = reader.ReadSingle();
        MaxParticlesPerMonster = reader.ReadInt32();
    }

    /// <summary>
    /// A null Id or DisplayName is written as an empty string, so a round trip turns null into
    /// empty.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(Id ?? string.Empty);
        writer.Write(DisplayName ?? string.Empty);
        writer.Write(Enabled);

        writer.Write(InnerColor.ToArgb());
        writer.Write(OuterColor.ToArgb());
        writer.Write(LightColor.ToArgb());

        writer.Write(LightRadius);

        writer.Write(GlowRadius);
        writer.Write(Intensity);
        writer.Write(PulseSpeed);
        writer.Write(PulseAmount);
        writer.Write(BodyTintStrength);

        writer.Write(FloorHaloEnabled);
        writer.Write(FloorHaloColor.ToArgb());
        writer.Write(FloorHaloRadius);

        writer.Write(ParticleEnabled);
        writer.Write(ParticleColor.ToArgb());
        writer.Write(ParticleRate);
        writer.Write(MaxParticlesPerMonster);
    }

    /// <summary>
    /// A shallow copy is enough because every field is a value type or an immutable string, so the
    /// copy can be edited without touching the source.
    /// </summary>
    public MonsterGlowProfileInfo Clone()
    {
        return (MonsterGlowProfileInfo)MemberwiseClone();
    }
}

/// <summary>
/// Links one MonsterType to a profile by its Id text, with the rarity stored as a single byte.
/// </summary>
public sealed class MonsterGlowAssignmentInfo
{
    public MonsterType Rarity;
    public string ProfileId = string.Empty;

    public MonsterGlowAssignmentInfo()
    {
    }

    public MonsterGlowAssignmentInfo(BinaryReader reader)
    {
        Rarity = (MonsterType)reader.ReadByte();
        ProfileId = reader.ReadString();
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((byte)Rarity);
        writer.Write(ProfileId ?? string.Empty);
    }
}

/// <summary>
/// These field defaults (48, 24, 96) apply to a manifest built with new, while
/// CreateDefaultManifest sets its own larger caps.
/// </summary>
public sealed class MonsterGlowManifestInfo
{
    public string Version = string.Empty;

    public int MaxFullAuraMonsters = 48;
    public int MaxParticleMonsters = 24;
    public int GlobalParticleCap = 96;

    public List<MonsterGlowProfileInfo> Profiles = new List<MonsterGlowProfileInfo>();
    public List<MonsterGlowAssignmentInfo> Assignments = new List<MonsterGlowAssignmentInfo>();
}

public static class MonsterGlowProfileData
{
    /// <summary>
    /// Ids of the built-in profiles. Normalize compares Ids ignoring case, so "Magic" in a supplied
    /// manifest replaces the "magic" default.
    /// </summary>
    public const string MagicProfileId = "magic";
    public const string RareProfileId = "rare";
    public const string BreachTouchedProfileId = "breach-touched";

    /// <summary>
    /// Builds a fresh manifest on each call with three profiles and four assignments, and
    /// BreachCorrupted reuses the breach-touched profile. Color.FromArgb takes alpha, red, green
    /// and blue in that order. Fields not set here keep the class defaults, so Enabled,
    /// FloorHaloEnabled and ParticleEnabled stay true.
    /// </summary>
    public static MonsterGlowManifestInfo CreateDefaultManifest()
    {
        return new MonsterGlowManifestInfo
        {
            Version = "defaults",
            MaxFullAuraMonsters = 56,
            MaxParticleMonsters = 32,
            GlobalParticleCap = 160,
            Profiles = new List<MonsterGlowProfileInfo>
            {
                new MonsterGlowProfileInfo
                {
                    Id = MagicProfileId,
                    DisplayName = "Magic",
                    InnerColor = Color.FromArgb(210, 120, 235, 255),
                    OuterColor = Color.FromArgb(150, 24, 130, 255),
                    LightColor = Color.FromArgb(255, 35, 170, 255),
                    LightRadius = 2,
                    GlowRadius = 10,
                    Intensity = 0.95F,
                    PulseSpeed = 1.05F,
                    PulseAmount = 0.28F,
                    BodyTintStrength = 0.20F,
                    FloorHaloColor = Color.FromArgb(76, 20, 170, 255),
                    FloorHaloRadius = 34,
                    ParticleColor = Color.FromArgb(220, 125, 245, 255),
                    ParticleRate = 3.0F,
                    MaxParticlesPerMonster = 4
                },
                new MonsterGlowProfileInfo
                {
                    Id = RareProfileId,
                    DisplayName = "Rare",
                    InnerColor = Color.FromArgb(225, 255, 238, 100),
                    OuterColor = Color.FromArgb(170, 255, 174, 0),
                    LightColor = Color.FromArgb(255, 255, 206, 32),
                    LightRadius = 2,
                    GlowRadius = 11,
                    Intensity = 1.02F,
                    PulseSpeed = 0.85F,
                    PulseAmount = 0.24F,
                    BodyTintStrength = 0.22F,
                    FloorHaloColor = Color.FromArgb(84, 255, 170, 20),
                    FloorHaloRadius = 36,
                    ParticleColor = Color.FromArgb(235, 255, 150, 24),
                    ParticleRate = 5.0F,
                    MaxParticlesPerMonster = 6
                },
                new MonsterGlowProfileInfo
                {
                    Id = BreachTouchedProfileId,
                    DisplayName = "Breach Touched",
                    InnerColor = Color.FromArgb(224, 206, 132, 255),
                    OuterColor = Color.FromArgb(168, 94, 38, 214),
                    LightColor = Color.FromArgb(230, 166, 92, 255),
                    LightRadius = 2,
                    GlowRadius = 13,
                    Intensity = 1.05F,
                    PulseSpeed = 1.45F,
                    PulseAmount = 0.36F,
                    BodyTintStrength = 0.28F,
                    FloorHaloColor = Color.FromArgb(56, 98, 30, 200),
                    FloorHaloRadius = 34,
                    ParticleColor = Color.FromArgb(232, 194, 138, 255),
                    ParticleRate = 4.8F,
                    MaxParticlesPerMonster = 5
                }
            },
            Assignments = new List<MonsterGlowAssignmentInfo>
            {
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.Magic, ProfileId = MagicProfileId },
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.Rare, ProfileId = RareProfileId },
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.BreachTouched, ProfileId = BreachTouchedProfileId },
                new MonsterGlowAssignmentInfo { Rarity = MonsterType.BreachCorrupted, ProfileId = BreachTouchedProfileId }
            }
        };
    }

    /// <summary>
    /// Returns a new manifest and never changes the one passed in. Supplied profiles and
    /// assignments are layered over the defaults, so default profiles and rarity assignments
    /// survive unless overridden.
    /// </summary>
    public static MonsterGlowManifestInfo Normalize(MonsterGlowManifestInfo manifest)
    {
        MonsterGlowManifestInfo defaults = CreateDefaultManifest();

        // A null manifest yields the built-in defaults unchanged.
        if (manifest == null)
        {
            return defaults;
        }

        // Seeded with clones of the default profiles and keyed without regard to case, so a
        // supplied profile with a matching Id replaces the default and any other profile is added
        // alongside.
        Dictionary<string, MonsterGlowProfileInfo> profileMap = defaults.Profiles.ToDictionary(
            p => p.Id,
            p => p.Clone(),
            StringComparer.OrdinalIgnoreCase);

        if (manifest.Profiles != null)
        {
            foreach (MonsterGlowProfileInfo profile in manifest.Profiles)
            {
                // Entries with no usable Id are dropped rather than given one.
                if (profile == null || string.IsNullOrWhiteSpace(profile.Id))
                {
                    continue;
                }

                // Works on a clone so trimming and clamping do not alter the caller's profile
                // objects.
                MonsterGlowProfileInfo normalized = profile.Clone();
                normalized.Id = normalized.Id.Trim();
                // A blank DisplayName falls back to the trimmed Id, so Id " ice " with no name
                // shows as "ice".
                normalized.DisplayName = string.IsNullOrWhiteSpace(normalized.DisplayName) ? normalized.Id : normalized.DisplayName.Trim();
                // Each numeric setting is clamped to a fixed range, so GlowRadius 40 becomes 24
                // and Intensity -0.5 becomes 0. LightRadius is a byte, so it is widened to int
                // before clamping to 0 through 10.
                normalized.LightRadius = (byte)Math.Clamp((int)normalized.LightRadius, 0, 10);
                normalized.GlowRadius = Math.Clamp(normalized.GlowRadius, 0, 24);
                normalized.Intensity = Math.Clamp(normalized.Intensity, 0.0F, 2.0F);
                normalized.PulseSpeed = Math.Clamp(normalized.PulseSpeed, 0.0F, 4.0F);
                normalized.PulseAmount = Math.Clamp(normalized.PulseAmount, 0.0F, 1.0F);
                normalized.BodyTintStrength = Math.Clamp(normalized.BodyTintStrength, 0.0F, 1.0F);
                normalized.FloorHaloRadius = Math.Clamp(normalized.FloorHaloRadius, 0, 96);
                normalized.ParticleRate = Math.Clamp(normalized.ParticleRate, 0.0F, 12.0F);
                normalized.MaxParticlesPerMonster = Math.Clamp(normalized.MaxParticlesPerMonster, 0, 12);

                // A later profile with the same Id, in any casing, overwrites an earlier one or a
                // default.
                profileMap[normalized.Id] = normalized;
            }
        }

        // A cap of zero or less falls back to the default before clamping, so the results are at
        // least 1. For example, MaxFullAuraMonsters 0 becomes 56 and 500 becomes 256. A blank
        // Version becomes "defaults".
        MonsterGlowManifestInfo result = new MonsterGlowManifestInfo
        {
            Version = string.IsNullOrWhiteSpace(manifest.Version) ? defaults.Version : manifest.Version.Trim(),
            MaxFullAuraMonsters = Math.Clamp(manifest.MaxFullAuraMonsters <= 0 ? defaults.MaxFullAuraMonsters : manifest.MaxFullAuraMonsters, 0, 256),
            MaxParticleMonsters = Math.Clamp(manifest.MaxParticleMonsters <= 0 ? defaults.MaxParticleMonsters : manifest.MaxParticleMonsters, 0, 256),
            GlobalParticleCap = Math.Clamp(manifest.GlobalParticleCap <= 0 ? defaults.GlobalParticleCap : manifest.GlobalParticleCap, 0, 1024),
            Profiles = profileMap.Values.ToList(),
            Assignments = new List<MonsterGlowAssignmentInfo>()
        };

        // Holds every Id in the result, including untouched defaults, so the default assignments
        // always stay valid.
        HashSet<string> validProfileIds = new HashSet<string>(result.Profiles.Select(p => p.Id), StringComparer.OrdinalIgnoreCase);

        // Starts from the default rarity-to-profile mapping. Supplied assignments override it per
        // rarity, and the last one for a rarity wins.
        Dictionary<MonsterType, string> assignmentMap = defaults.Assignments.ToDictionary(
            a => a.Rarity,
            a => a.ProfileId);

        if (manifest.Assignments != null)
        {
            foreach (MonsterGlowAssignmentInfo assignment in manifest.Assignments)
            {
                // An assignment with a blank ProfileId is ignored and leaves that rarity's
                // existing mapping.
                if (assignment == null || string.IsNullOrWhiteSpace(assignment.ProfileId))
                {
                    continue;
                }

                string profileId = assignment.ProfileId.Trim();
                // An Id with no matching profile is skipped. The Id kept is the caller's trimmed
                // text, whose casing can differ from the profile's own Id.
                if (!validProfileIds.Contains(profileId))
                {
                    continue;
                }

                assignmentMap[assignment.Rarity] = profileId;
            }
        }

        // Emits exactly one assignment per rarity in the map.
        foreach (KeyValuePair<MonsterType, string> pair in assignmentMap)
        {
            result.Assignments.Add(new MonsterGlowAssignmentInfo
            {
                Rarity = pair.Key,
                ProfileId = pair.Value
            });
        }

        return result;
    }
}
