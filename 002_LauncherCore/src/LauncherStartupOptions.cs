/*
 * Turns launcher command-line arguments into an immutable options object. Parse scans the array
 * once and sets values on a private mutable Builder, and Build copies them into init-only
 * properties. Options that are not given stay false or null.
 */
using System.Globalization;

namespace LauncherCore;

public sealed class LauncherStartupOptions
{
    public bool UseTestConfig { get; init; }

    public bool AutoStart { get; init; }

    public string? AccountId { get; init; }

    public string? Password { get; init; }

    public string? CharacterName { get; init; }

    public int? CharacterIndex { get; init; }

    public string? ClientRoot { get; init; }

    /// <summary>
    /// Switches match case-insensitively, and unknown arguments are ignored. A switch that takes a
    /// value uses the next argument and is ignored when it is the last one. When a switch repeats,
    /// the later value wins, and a null array yields all defaults.
    /// </summary>
    public static LauncherStartupOptions Parse(string[] args)
    {
        var builder = new Builder();
        if (args == null)
        {
            return builder.Build();
        }

        for (var i = 0; i < args.Length; i++)
        {
            var arg = args[i];
            if (arg.Equals("-tc", StringComparison.OrdinalIgnoreCase))
            {
                builder.UseTestConfig = true;
                continue;
            }

            if (arg.Equals("-autostart", StringComparison.OrdinalIgnoreCase))
            {
                builder.AutoStart = true;
                continue;
            }

            if (arg.Equals("-account", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
            {
                builder.AccountId = args[++i];
                continue;
            }

            if (arg.Equals("-password", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
            {
                builder.Password = args[++i];
                continue;
            }

            if (arg.Equals("-charname", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
            {
                builder.CharacterName = args[++i];
                continue;
            }

            // The index is advanced inside the condition, so the next argument is consumed even
            // when it is not an integer: "-charindex abc" skips abc and leaves CharacterIndex
            // null.
            if (arg.Equals("-charindex", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length
                && int.TryParse(args[++i], NumberStyles.Integer, CultureInfo.InvariantCulture, out var charIndex))
            {
                builder.CharacterIndex = charIndex;
                continue;
            }

            // No continue is needed because this is the last check in the loop body.
            if (arg.Equals("-clientroot", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
            {
                builder.ClientRoot = args[++i];
            }
        }

        return builder.Build();
    }

    /// <summary>
    /// Mutable counterpart of the options, so Parse can set values one at a time while the public
    /// type stays init-only.
    /// </summary>
    private sealed class Builder
    {
        public bool UseTestConfig { get; set; }
        public bool AutoStart { get; set; }
        public string? AccountId { get; set; }
        public string? Password { get; set; }
        public string? CharacterName { get; set; }
        public int? CharacterIndex { get; set; }
        public string? ClientRoot { get; set; }

        public LauncherStartupOptions Build()
        {
            return new LauncherStartupOptions
            {
                UseTestConfig = UseTestConfig,
                AutoStart = AutoStart,
                AccountId = AccountId,
                Password = Password,
                CharacterName = CharacterName,
                CharacterIndex = CharacterIndex,
                ClientRoot = ClientRoot
            };
        }
    }
}
