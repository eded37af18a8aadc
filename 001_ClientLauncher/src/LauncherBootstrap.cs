/*
 * Turns command-line arguments into launcher settings, then either builds the shell view model for
 * the window or runs a patch-and-launch pass with no window. CreateContext parses startup options,
 * loads saved settings (test config or not, as the options say), applies the -clientroot and
 * -skippatch overrides and normalizes. CreateShell and RunAsync each call it.
 */
namespace ClientLauncher;

internal static class LauncherBootstrap
{
    public static ViewModels.ShellViewModel CreateShell(string[] args)
    {
        var context = CreateContext(args);
        return new ViewModels.ShellViewModel(context.Settings, context.Startup, context.UseTestConfig);
    }

    /// <summary>
    /// Returns 0 after showing help, null when nothing asks for autostart so the caller can show
    /// the window, and otherwise the exit code from the headless run. The context is built before
    /// the help check, so settings load even for -help.
    /// </summary>
    public static async Task<int?> RunAsync(string[] args)
    {
        var context = CreateContext(args);
        if (HasFlag(args, "-help") || HasFlag(args, "--help") || HasFlag(args, "/?"))
        {
            System.Windows.MessageBox.Show(HelpText(), "GarlaDex Launcher");
            return 0;
        }

        // -patchonly alone forces the headless path, even when both autostart switches are off.
        var autoStart = context.Startup.AutoStart || context.Settings.AutoStart || HasFlag(args, "-patchonly");
        if (!autoStart)
            return null;

        return await RunHeadlessAsync(context.Settings, context.Startup, HasFlag(args, "-patchonly"));
    }

    private static LauncherContext CreateContext(string[] args)
    {
        var startup = LauncherCore.LauncherStartupOptions.Parse(args);
        var useTestConfig = startup.UseTestConfig;
        var settings = LauncherCore.LauncherSettings.Load(useTestConfig);
        // A client root from the command line replaces the saved one for this run only.
        if (!string.IsNullOrWhiteSpace(startup.ClientRoot))
            settings.ClientRoot = LauncherCore.LauncherSettings.NormalizeRoot(startup.ClientRoot);
        if (HasFlag(args, "-skippatch"))
            settings.SkipPatching = true;
        // Normalize runs after the overrides so that it also sees them.
        settings.Normalize();
        return new LauncherContext(settings, startup, useTestConfig);
    }

    /// <summary>
    /// Patching comes first. Returns 1 if patching fails, credentials or a character index are
    /// missing, or anything throws (the exception is saved through App.SaveError). Otherwise
    /// returns 0.
    /// </summary>
    private static async Task<int> RunHeadlessAsync(LauncherCore.LauncherSettings settings, LauncherCore.LauncherStartupOptions startup, bool patchOnly)
    {
        try
        {
            var result = await new LauncherCore.PatchService(settings).ApplyAsync();
            if (patchOnly)
                return result.Ok ? 0 : 1;
            if (!result.Ok)
                return 1;

            // Command-line values take precedence over saved ones.
            var accountId = startup.AccountId ?? settings.AccountId;
            var password = startup.Password ?? settings.Password;
            var characterName = startup.CharacterName ?? settings.LauncherCharacterName;
            // A saved index below zero counts as unset: saved -1 with no -charindex gives null, so
            // the run returns 1.
            var characterIndex = startup.CharacterIndex ?? (settings.LauncherCharacterIndex >= 0 ? settings.LauncherCharacterIndex : null);
            if (string.IsNullOrWhiteSpace(accountId) || string.IsNullOrWhiteSpace(password) || characterIndex is null)
                return 1;

            new LauncherCore.GameLauncher(settings).Launch(accountId, password, characterName, characterIndex.Value);
            return 0;
        }
        catch (Exception ex)
        {
            App.SaveError(ex);
            return 1;
        }
    }

    /// <summary>
    /// Matches whole arguments, ignoring case: "-PatchOnly" matches, but "-patchonly=1" does not.
    /// </summary>
    private static bool HasFlag(string[] args, string name)
    {
        return args.Any(arg => arg.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    private static string HelpText()
    {
        return """
GarlaDex launcher

-tc              Use Mir2Test.ini beside the launcher.
-autostart       Launch using saved/provided account and character.
-patchonly       Patch packages and exit.
-skippatch       Skip package patching for this run.
-account VALUE   Account for autostart.
-password VALUE  Password for autostart.
-charindex N     Character index for autostart.
-charname VALUE  Character name for autostart.
-clientroot PATH Override client root.
""";
    }

    private sealed record LauncherContext(
        LauncherCore.LauncherSettings Settings,
        LauncherCore.LauncherStartupOptions Startup,
        bool UseTestConfig);
}
