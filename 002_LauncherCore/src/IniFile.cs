/*
 * Reads, edits and writes a simple INI file held in memory as sections of key/value pairs, with
 * section and key names compared case-insensitively. Load parses the file once, and the typed Read
 * methods look values up, falling back when a value is missing or cannot be parsed. The Write
 * methods change only memory, and Save rewrites the whole file from memory in sorted order.
 */
using System.Globalization;

namespace LauncherCore;

public sealed class IniFile
{
    /// <summary>
    /// Keys that appear before any [section] header are stored under the empty section name.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> _sections = new(StringComparer.OrdinalIgnoreCase);

    private IniFile(string path)
    {
        Path = path;
    }

    public string Path { get; }

    /// <summary>
    /// A missing file yields an empty instance, so a later Save creates the file. Lines starting
    /// with ; or # and lines without '=' are dropped. The split is at the first '=', so "Host=a=b"
    /// gives key Host and value a=b. A repeated key keeps its last value, and a repeated section
    /// merges into the first.
    /// </summary>
    public static IniFile Load(string path)
    {
        var file = new IniFile(path);
        if (!File.Exists(path))
        {
            return file;
        }

        var currentSection = string.Empty;
        foreach (var rawLine in File.ReadAllLines(path))
        {
            var line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(';') || line.StartsWith('#'))
            {
                continue;
            }

            if (line.StartsWith('[') && line.EndsWith(']'))
            {
                currentSection = line[1..^1].Trim();
                // Called for its side effect, so that a section with no keys still exists and is
                // written back by Save.
                file.GetSection(currentSection);
                continue;
            }

            var separator = line.IndexOf('=');
            if (separator < 0)
            {
                continue;
            }

            var key = line[..separator].Trim();
            var value = line[(separator + 1)..].Trim();
            if (key.Length > 0)
            {
                file.GetSection(currentSection)[key] = value;
            }
        }

        return file;
    }

    public string ReadString(string section, string key, string fallback)
    {
        return _sections.TryGetValue(section, out var values) && values.TryGetValue(key, out var value)
            ? value
            : fallback;
    }

    public bool ContainsKey(string section, string key)
    {
        return _sections.TryGetValue(section, out var values) && values.ContainsKey(key);
    }

    /// <summary>
    /// A missing key reads as an empty string, which fails to parse and returns the fallback.
    /// </summary>
    public int ReadInt32(string section, string key, int fallback)
    {
        return int.TryParse(ReadString(section, key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? value
            : fallback;
    }

    /// <summary>
    /// bool.TryParse accepts True or False in any case; failing that, an integer is accepted, with
    /// 0 meaning false and any other number true. So "1" gives true, while "yes" gives the
    /// fallback.
    /// </summary>
    public bool ReadBoolean(string section, string key, bool fallback)
    {
        var value = ReadString(section, key, string.Empty);
        if (bool.TryParse(value, out var parsed))
        {
            return parsed;
        }

        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer)
            ? integer != 0
            : fallback;
    }

    public float ReadSingle(string section, string key, float fallback)
    {
        return float.TryParse(ReadString(section, key, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
            ? value
            : fallback;
    }

    public void Write(string section, string key, string value)
    {
        GetSection(section)[key] = value ?? string.Empty;
    }

    public void Write(string section, string key, int value)
    {
        Write(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    public void Write(string section, string key, bool value)
    {
        // True and False are forms that bool.TryParse reads back in ReadBoolean.
        Write(section, key, value ? "True" : "False");
    }

    public void Write(string section, string key, float value)
    {
        // The invariant culture keeps '.' as the decimal mark, matching ReadSingle, so 0.2f is
        // stored as 0.2.
        Write(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Comments, blank lines and the original order are not kept. Sections and keys are written in
    /// case-insensitive name order, with the headerless section first because the empty name sorts
    /// before all others, and a blank line follows each section. The target folder is created when
    /// the path has one.
    /// </summary>
    public void Save()
    {
        var directory = System.IO.Path.GetDirectoryName(Path);
        if (!string.IsNullOrWhiteSpace(directory))
        {
            Directory.CreateDirectory(directory);
        }

        using var writer = new StreamWriter(Path);
        foreach (var (section, values) in _sections.OrderBy(s => s.Key, StringComparer.OrdinalIgnoreCase))
        {
            if (section.Length > 0)
            {
                writer.WriteLine($"[{section}]");
            }

            foreach (var (key, value) in values.OrderBy(v => v.Key, StringComparer.OrdinalIgnoreCase))
            {
                writer.WriteLine($"{key}={value}");
            }

            writer.WriteLine();
        }
    }

    /// <summary>
    /// Creates and stores an empty case-insensitive section on first use, so callers can always
    /// write into the result.
    /// </summary>
    private Dictionary<string, string> GetSection(string section)
    {
        if (!_sections.TryGetValue(section, out var values))
        {
            values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _sections[section] = values;
        }

        return values;
    }
}
