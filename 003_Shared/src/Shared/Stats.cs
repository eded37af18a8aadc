/*
 * Keeps a sparse set of stat values keyed by Stat, where the indexer reads missing stats as zero
 * and removes a stat whose value is set to zero. Copying, Add and equality all work through the
 * indexer. Save writes the entry count and then a byte key and an int value per entry, in key
 * order, and the reader constructor reads that layout back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Shared;

public sealed class Stats : IEquatable<Stats>
{
    /// <summary>
    /// Sums absolute values rather than counting entries, so {A: 3, B: -2} gives 5.
    /// </summary>
    public int Count => Values.Sum(pair => Math.Abs(pair.Value));

    public int this[Stat stat]
    {
        get => Values.TryGetValue(stat, out var value) ? value : 0;
        set
        {
            if (value == 0)
            {
                if (Values.ContainsKey(stat))
                    Values.Remove(stat);

                return;
            }

            Values[stat] = value;
        }
    }

    public SortedDictionary<Stat, int> Values { get; set; } = new();

    public Stats()
    {
    }

    public Stats(Stats stats)
    {
        foreach (var (stat, value) in stats.Values)
            this[stat] += value;
    }
    public Stats(BinaryReader reader, int version = int.MaxValue, int customVersion = int.MaxValue)
    {
        var valuesCount = reader.ReadInt32();
        for (var i = 0; i < valuesCount; i++)
            Values[(Stat)reader.ReadByte()] = reader.ReadInt32();
    }

    public void Add(Stats stats)
    {
        // Goes through the setter, so a sum of zero drops the stat: 5 plus -5 removes it.
        foreach (var (stat, value) in stats.Values)
            this[stat] += value;
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write(Values.Count);
        foreach (var (key, value) in Values)
        {
            writer.Write((byte)key);
            writer.Write(value);
        }
    }

    public void Clear() => Values.Clear();

    public bool Equals(Stats? other)
    {
        if (other == null)
            return false;

        if (Values.Count != other.Values.Count)
            return false;

        foreach ((Stat stat, int value) in Values)
        {
            if (other[stat] != value)
                return false;
        }

        return true;
    }
}
