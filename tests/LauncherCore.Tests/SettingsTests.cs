/*
 * Tests LauncherSettings save and load through TestConfigPath, Normalize's repairs, and
 * LauncherStartupOptions parsing. The first two tests share the same config file, and each one
 * overwrites it before reading.
 */
using LauncherCore;

public class SettingsTests
{
    [Fact]
    public void TestConfigIsSavedAndLoadedBesideTheLauncher()
    {
        // Deleting first makes Load see only what Save wrote.
        File.Delete(LauncherSettings.TestConfigPath);
        var settings = new LauncherSettings
        {
            RememberMe = true,
            AccountId = "tester",
            Password = "secret",
            LauncherCharacterName = "Aldric",
            LauncherCharacterIndex = 3,
            PortalUrl = "http://127.0.0.1:8087/",
            Resolution = 1600,
            ResolutionHeight = 900,
            FSR = true,
            FSRSharpness = 0.5f,
            MaxFPS = 144,
            ConcurrentDownloads = 4,
            ClientRoot = LauncherSettings.NormalizeRoot(Directory.CreateTempSubdirectory().FullName),
        };
        settings.Save(useTestConfig: true);

        LauncherSettings loaded = LauncherSettings.Load(useTestConfig: true);

        Assert.Equal(("tester", "secret", "Aldric", 3), (loaded.AccountId, loaded.Password, loaded.LauncherCharacterName, loaded.LauncherCharacterIndex));
        Assert.Equal((1600, 900, true, 0.5f, 144, 4), (loaded.Resolution, loaded.ResolutionHeight, loaded.FSR, loaded.FSRSharpness, loaded.MaxFPS, loaded.ConcurrentDownloads));
        Assert.Equal(("http://127.0.0.1:8087/", settings.ClientRoot), (loaded.PortalUrl, loaded.ClientRoot));
        // The remembered password is stored under the RMPassword key.
        Assert.Contains("RMPassword=secret", File.ReadAllLines(LauncherSettings.TestConfigPath));
        // Outside Windows, the saved file must be readable and writable by its owner only.
        Assert.True(OperatingSystem.IsWindows() || File.GetUnixFileMode(LauncherSettings.TestConfigPath) == (UnixFileMode.UserRead | UnixFileMode.UserWrite));
    }

    [Fact]
    public void LoadReadsLegacyKeysAndKeepsThePasswordOnlyWhenRemembered()
    {
        // Legacy keys: FPSCap=1 loads as VSync on with MaxFPS 60, Upscaler=FSR_RCAS leaves FSR
        // off, and the Login under Launcher becomes AccountId while Login itself ends up empty.
        File.WriteAllText(LauncherSettings.TestConfigPath, """
            [Graphics]
            FPSCap=1
            Resolution=1366
            Upscaler=FSR_RCAS
            [Launcher]
            Login=patcher
            Password=pw
            """);

        LauncherSettings loaded = LauncherSettings.Load(useTestConfig: true);
        // RememberMe is off in this file, so the typed password is saved as an empty RMPassword.
        loaded.Password = "typed";
        loaded.Save(useTestConfig: true);

        Assert.Equal((true, 60, false), (loaded.VSync, loaded.MaxFPS, loaded.FSR));
        Assert.Equal(("patcher", string.Empty), (loaded.AccountId, loaded.Login));
        Assert.Contains("RMPassword=", File.ReadAllLines(LauncherSettings.TestConfigPath));
    }

    [Fact]
    public void NormalizeRepairsAddressesAndSizes()
    {
        var settings = new LauncherSettings
        {
            Host = "www.example.test/paks",
            PakManifestUrl = string.Empty,
            PortalUrl = "http://127.0.0.1:8087",
            ServerAddress = " ",
            ServerPort = 70000,
            Resolution = 1920,
            ResolutionHeight = 0,
            ConcurrentDownloads = 0,
        };

        settings.Normalize();

        Assert.Equal("http://www.example.test/paks/", settings.Host);
        Assert.Equal("http://127.0.0.1:8087/launcher/paks/manifest.json", settings.PakManifestUrl);
        Assert.Equal(("203.0.113.10", 65535, 1080, 1), (settings.ServerAddress, settings.ServerPort, settings.ResolutionHeight, settings.ConcurrentDownloads));
        Assert.Equal((1366, 768, true), (settings.RenderWidth, settings.RenderHeight, settings.FSR));
    }

    [Fact]
    public void StartupOptionsReadTheFlagsOfTheHelpText()
    {
        // "-charindex x" is not a number, and the final "-charindex" has no value, so neither sets
        // CharacterIndex; the second Parse shows that a numeric value does.
        LauncherStartupOptions options = LauncherStartupOptions.Parse(
            ["-TC", "-autostart", "-account", "tester", "-password", "secret", "-charname", "Aldric", "-charindex", "x", "-clientroot", "/games/client", "-charindex"]);

        Assert.True(options.UseTestConfig && options.AutoStart);
        Assert.Equal(("tester", "secret", "Aldric", "/games/client"), (options.AccountId, options.Password, options.CharacterName, options.ClientRoot));
        Assert.Null(options.CharacterIndex);
        Assert.Equal(7, LauncherStartupOptions.Parse(["-charindex", "7"]).CharacterIndex);
    }
}
