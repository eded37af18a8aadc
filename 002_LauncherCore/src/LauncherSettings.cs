/*
 * Holds the launcher and game settings and moves them to and from an INI file through IniFile.
 * Load reads each key with a fallback equal to the property default, maps legacy and alternate
 * keys, then calls Normalize, so every loaded instance has its ranges, URLs, resolution and client
 * folder fixed up. Save loads the existing file first so unknown keys survive, writes every
 * property along with some fixed keys, and blanks remembered credentials when RememberMe is off.
 * GetConfigPath picks the file, and the client-folder helpers create the folder they return.
 */
namespace LauncherCore;

public sealed class LauncherSettings
{
    /// <summary>
    /// These bounds set the internal render size: CalculateRenderSizeForResolution clamps any
    /// chosen resolution into 1024–1366 wide by 720–768 high.
    /// </summary>
    public const int MaxRenderWidth = 1366;
    public const int MaxRenderHeight = 768;
    public const int MinRenderWidth = 1024;
    public const int MinRenderHeight = 720;
    public const int DefaultRenderWidth = 1366;
    public const int DefaultRenderHeight = 768;

    public bool RememberMe { get; set; }

    public string AccountId { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string LauncherCharacterName { get; set; } = string.Empty;

    /// <summary>
    /// -1 is the value written by Save, and used by Load, when no character index is remembered.
    /// </summary>
    public int LauncherCharacterIndex { get; set; } = -1;

    public string ServerAddress { get; set; } = "203.0.113.10";

    public int ServerPort { get; set; } = 7000;

    public bool FullScreen { get; set; } = true;

    public bool Borderless { get; set; } = true;

    /// <summary>
    /// The screen width in pixels. Normalize derives ResolutionHeight from it whenever the height
    /// is below 480, so the default height of 0 means the height comes from the width.
    /// </summary>
    public int Resolution { get; set; } = 1920;

    public int ResolutionHeight { get; set; } = 0;

    /// <summary>
    /// Normalize overwrites both render values from the resolution, so values set here or loaded
    /// from the file do not survive a Normalize call.
    /// </summary>
    public int RenderWidth { get; set; } = DefaultRenderWidth;

    public int RenderHeight { get; set; } = DefaultRenderHeight;

    public bool VSync { get; set; } = true;

    public int MaxFPS { get; set; } = 0;

    public bool FSR { get; set; }

    public float FSRSharpness { get; set; } = 0.2f;

    public bool DebugMode { get; set; }

    public bool SkipPatching { get; set; }

    public bool AutoStart { get; set; }

    public bool PatcherEnabled { get; set; } = true;

    public string Host { get; set; } = "http://203.0.113.10/launcher/paks/";

    public bool NeedLogin { get; set; }

    public string Login { get; set; } = string.Empty;

    public string PatchPassword { get; set; } = string.Empty;

    public string ServerName { get; set; } = string.Empty;

    public string BrowserAddress { get; set; } = "http://203.0.113.10/Launcher";

    public string PortalUrl { get; set; } = "http://203.0.113.10/";

    public string PakManifestUrl { get; set; } = "http://203.0.113.10/launcher/paks/manifest.json";

    public string ClientManifestUrl { get; set; } = "http://203.0.113.10/launcher/client/manifest.json";

    /// <summary>
    /// The initializer runs NormalizeRoot, which creates the default client folder on disk each
    /// time a LauncherSettings is constructed.
    /// </summary>
    public string ClientRoot { get; set; } = NormalizeRoot(GetDefaultClientRoot());

    public int ConcurrentDownloads { get; set; } = 1;

    /// <summary>
    /// Reading this property can create the settings folder and copy an older config file; see
    /// GetConfigPath.
    /// </summary>
    public static string DefaultConfigPath => GetConfigPath(false);

    public static string TestConfigPath => System.IO.Path.Combine(AppContext.BaseDirectory, "Mir2Test.ini");

    public static LauncherSettings Load(bool useTestConfig = false)
    {
        var ini = IniFile.Load(GetConfigPath(useTestConfig));
        var settings = new LauncherSettings
        {
            RememberMe = ini.ReadBoolean("Game", "RememberMe", false),
            AccountId = ini.ReadString("Game", "RMLogin", string.Empty),
            Password = ini.ReadString("Game", "RMPassword", string.Empty),
            LauncherCharacterName = ini.ReadString("Game", "LauncherCharacterName", string.Empty),
            LauncherCharacterIndex = ini.ReadInt32("Game", "LauncherCharacterIndex", -1),
            ServerAddress = ini.ReadString("Network", "IPAddress", "203.0.113.10"),
            ServerPort = ini.ReadInt32("Network", "Port", 7000),
            FullScreen = ini.ReadBoolean("Graphics", "FullScreen", true),
            Borderless = ini.ReadBoolean("Graphics", "Borderless", true),
            Resolution = ini.ReadInt32("Graphics", "Resolution", 1920),
            ResolutionHeight = ini.ReadInt32("Graphics", "ResolutionHeight", 0),
            RenderWidth = ini.ReadInt32("Graphics", "RenderWidth", DefaultRenderWidth),
            RenderHeight = ini.ReadInt32("Graphics", "RenderHeight", DefaultRenderHeight),
        };
        // Frame timing is read after the initializer so that LoadFrameTimingSettings can fall back
        // on the property defaults.
        settings.LoadFrameTimingSettings(ini);
        settings.FSR = ini.ReadBoolean("Graphics", "FSR", false);
        // When present, Upscaler overrides the FSR key: FSR, FSR_EASU and EASU turn the flag on;
        // Off and the two RCAS names turn it off; any other value keeps the FSR key. Without
        // Upscaler the fallback mirrors the FSR flag, so that flag is kept.
        var upscaler = ini.ReadString("Graphics", "Upscaler", settings.FSR ? "FSR" : "Off");
        if (upscaler.Equals("FSR_RCAS", StringComparison.OrdinalIgnoreCase) ||
            upscaler.Equals("FSR EASU + RCAS", StringComparison.OrdinalIgnoreCase))
        {
            settings.FSR = false;
        }
        else if (upscaler.Equals("FSR", StringComparison.OrdinalIgnoreCase) ||
                 upscaler.Equals("FSR_EASU", StringComparison.OrdinalIgnoreCase) ||
                 upscaler.Equals("EASU", StringComparison.OrdinalIgnoreCase))
        {
            settings.FSR = true;
        }
        else if (upscaler.Equals("Off", StringComparison.OrdinalIgnoreCase))
        {
            settings.FSR = false;
        }

        // Sharpness is clamped to 0–2, so 3.5 becomes 2 and -1 becomes 0.
        settings.FSRSharpness = Math.Clamp(ini.ReadSingle("Graphics", "FSRSharpness", 0.2f), 0f, 2f);
        settings.DebugMode = ini.ReadBoolean("Graphics", "DebugMode", false);
        settings.PatcherEnabled = ini.ReadBoolean("Launcher", "Enabled", true);
        settings.SkipPatching = ini.ReadBoolean("Launcher", "SkipPatching", false);
        settings.AutoStart = ini.ReadBoolean("Launcher", "AutoStart", false);
        settings.Host = ini.ReadString("Launcher", "Host", settings.Host);
        settings.NeedLogin = ini.ReadBoolean("Launcher", "NeedLogin", false);
        var patcherLogin = ini.ReadString("Launcher", "Login", settings.Login);
        var patcherPassword = ini.ReadString("Launcher", "Password", settings.PatchPassword);

        // With NeedLogin, the patcher values become the patch-server login. Otherwise they only
        // fill a game account or password that was blank in the Game section.
        if (settings.NeedLogin)
        {
            settings.Login = patcherLogin;
            settings.PatchPassword = patcherPassword;
        }
        else
        {
            if (string.IsNullOrWhiteSpace(settings.AccountId) && !string.IsNullOrWhiteSpace(patcherLogin))
            {
                settings.AccountId = patcherLogin;
            }

            if (string.IsNullOrWhiteSpace(settings.Password) && !string.IsNullOrWhiteSpace(patcherPassword))
            {
                settings.Password = patcherPassword;
            }
        }

        settings.ServerName = ini.ReadString("Launcher", "ServerName", settings.ServerName);
        settings.BrowserAddress = ini.ReadString("Launcher", "Browser", settings.BrowserAddress);
        settings.PortalUrl = ini.ReadString("Launcher", "PortalUrl", settings.PortalUrl);
        settings.PakManifestUrl = ini.ReadString("Launcher", "PakManifestUrl", settings.PakManifestUrl);
        settings.ClientManifestUrl = ini.ReadString("Launcher", "ClientManifestUrl", settings.ClientManifestUrl);
        settings.ConcurrentDownloads = ini.ReadInt32("Launcher", "ConcurrentDownloads", settings.ConcurrentDownloads);
        // ClientRoot falls back to the already-normalized default. Normalize runs last so that
        // every value read above goes through its checks.
        settings.ClientRoot = ini.ReadString("Launcher", "ClientRoot", settings.ClientRoot);
        settings.Normalize();
        return settings;
    }

    /// <summary>
    /// Starts from the file on disk so that keys this class does not know are written back
    /// unchanged. With RememberMe off, the account, password and character name are stored blank
    /// and the index as -1; with NeedLogin off, the patcher login and password are blanked.
    /// UseConfig, Renderer and FSRIntegrationVersion are written with fixed values, and FSRMode and
    /// Upscaler are derived from FSR.
    /// </summary>
    public void Save(bool useTestConfig = false)
    {
        var ini = IniFile.Load(GetConfigPath(useTestConfig));
        ini.Write("Game", "RememberMe", RememberMe);
        ini.Write("Game", "RMLogin", RememberMe ? AccountId : string.Empty);
        ini.Write("Game", "RMPassword", RememberMe ? Password : string.Empty);
        ini.Write("Game", "LauncherCharacterName", RememberMe ? LauncherCharacterName : string.Empty);
        ini.Write("Game", "LauncherCharacterIndex", RememberMe ? LauncherCharacterIndex : -1);
        ini.Write("Network", "UseConfig", true);
        ini.Write("Network", "IPAddress", ServerAddress);
        ini.Write("Network", "Port", ServerPort);
        ini.Write("Graphics", "FullScreen", FullScreen);
        ini.Write("Graphics", "Borderless", Borderless);
        ini.Write("Graphics", "Resolution", Resolution);
        ini.Write("Graphics", "ResolutionHeight", ResolutionHeight);
        ini.Write("Graphics", "RenderWidth", RenderWidth);
        ini.Write("Graphics", "RenderHeight", RenderHeight);
        ini.Write("Graphics", "VSync", VSync);
        ini.Write("Graphics", "MaxFPS", MaxFPS);
        ini.Write("Graphics", "Renderer", "DesktopGL");
        ini.Write("Graphics", "FSR", FSR);
        ini.Write("Graphics", "FSRMode", FSR ? 1 : 0);
        ini.Write("Graphics", "FSRSharpness", FSRSharpness);
        ini.Write("Graphics", "FSRIntegrationVersion", 2);
        ini.Write("Graphics", "Upscaler", FSR ? "FSR" : "Off");
        ini.Write("Graphics", "DebugMode", DebugMode);
        ini.Write("Launcher", "Enabled", PatcherEnabled);
        ini.Write("Launcher", "SkipPatching", SkipPatching);
        ini.Write("Launcher", "AutoStart", AutoStart);
        ini.Write("Launcher", "Host", Host);
        ini.Write("Launcher", "NeedLogin", NeedLogin);
        ini.Write("Launcher", "Login", NeedLogin ? Login : string.Empty);
        ini.Write("Launcher", "Password", NeedLogin ? PatchPassword : string.Empty);
        ini.Write("Launcher", "ServerName", ServerName);
        ini.Write("Launcher", "Browser", BrowserAddress);
        ini.Write("Launcher", "PortalUrl", PortalUrl);
        ini.Write("Launcher", "PakManifestUrl", PakManifestUrl);
        ini.Write("Launcher", "ClientManifestUrl", ClientManifestUrl);
        ini.Write("Launcher", "ConcurrentDownloads", ConcurrentDownloads);
        ini.Write("Launcher", "ClientRoot", ClientRoot);
        ini.Save();
        if (!OperatingSystem.IsWindows())
        {
            // The file can hold the remembered password, so only its owner may read it.
            File.SetUnixFileMode(ini.Path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }
    }

    public void Normalize()
    {
        if (!Host.EndsWith("/", StringComparison.Ordinal))
        {
            Host += "/";
        }

        if (Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
        {
            Host = "http://" + Host;
        }

        if (BrowserAddress.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
        {
            BrowserAddress = "http://" + BrowserAddress;
        }

        // The portal URL gets a trailing slash before combining because Uri resolution otherwise
        // replaces the last path segment: a portal ending in /site gives
        // /site/launcher/paks/manifest.json with the slash, but /launcher/paks/manifest.json
        // without it.
        if (string.IsNullOrWhiteSpace(PakManifestUrl) && Uri.IsWellFormedUriString(PortalUrl, UriKind.Absolute))
        {
            PakManifestUrl = new Uri(new Uri(PortalUrl.EndsWith("/") ? PortalUrl : PortalUrl + "/"), "launcher/paks/manifest.json").ToString();
        }

        // The client manifest is also rebuilt when it is the loopback default recognized by
        // IsDefaultLocalClientManifest, but only when PortalUrl is a well-formed absolute URL;
        // otherwise the old value stays.
        if (string.IsNullOrWhiteSpace(ClientManifestUrl) || IsDefaultLocalClientManifest(ClientManifestUrl))
        {
            if (Uri.IsWellFormedUriString(PortalUrl, UriKind.Absolute))
            {
                ClientManifestUrl = new Uri(new Uri(PortalUrl.EndsWith("/") ? PortalUrl : PortalUrl + "/"), "launcher/client/manifest.json").ToString();
            }
        }

        if (PakManifestUrl.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
        {
            PakManifestUrl = "http://" + PakManifestUrl;
        }

        if (ClientManifestUrl.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
        {
            ClientManifestUrl = "http://" + ClientManifestUrl;
        }

        if (string.IsNullOrWhiteSpace(ServerAddress))
        {
            ServerAddress = "203.0.113.10";
        }

        ServerPort = Math.Clamp(ServerPort, 1, 65535);
        // Widths below 640 fall back to 1366. A height below 480, including the default 0, is
        // looked up from the width: 1920 gives 1080, 3440 gives 1440, and an unlisted width such
        // as 1024 gives 768.
        if (Resolution < 640)
        {
            Resolution = 1366;
        }

        if (ResolutionHeight < 480)
        {
            ResolutionHeight = Resolution switch
            {
                1280 => 720,
                1366 => 768,
                1600 => 900,
                1920 => 1080,
                2560 => 1440,
                3440 => 1440,
                3840 => 2160,
                7680 => 4320,
                _ => 768
            };
        }

        (RenderWidth, RenderHeight) = CalculateRenderSizeForResolution(Resolution, ResolutionHeight);
        // Downloads are kept between 1 and 100, and the frame cap between 0 and 1000, the same
        // range LoadFrameTimingSettings applies.
        ConcurrentDownloads = Math.Clamp(ConcurrentDownloads, 1, 100);
        MaxFPS = Math.Clamp(MaxFPS, 0, 1000);

        // The render size computed just above is the resolution clamped into the render bounds. So
        // 1920x1080 renders at 1366x768 and turns FSR on here, while 1280x720 renders at 1280x720
        // and leaves FSR as configured. This step can force FSR on but never forces it off.
        if (Resolution > RenderWidth || ResolutionHeight > RenderHeight)
        {
            FSR = true;
        }

        // Normalizing last means a blank ClientRoot becomes the default client folder, which is
        // created on disk.
        ClientRoot = NormalizeRoot(ClientRoot);
    }

    /// <summary>
    /// True only for an absolute URL whose host is localhost or the IPv4 loopback and whose path is
    /// exactly /launcher/client/manifest.json, ignoring case. The port is not checked, and anything
    /// that does not parse as an absolute URI gives false.
    /// </summary>
    private static bool IsDefaultLocalClientManifest(string value)
    {
        if (Uri.TryCreate(value, UriKind.Absolute, out var uri))
        {
            if ((uri.Host.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                 uri.Host.Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase)) &&
                uri.AbsolutePath.Equals("/launcher/client/manifest.json", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each axis is clamped on its own, so the aspect ratio can change: 800x600 gives 1024x720, and
    /// 3440x1440 gives 1366x768.
    /// </summary>
    public static (int width, int height) CalculateRenderSizeForResolution(int width, int height)
    {
        var resolvedWidth = Math.Clamp(width, MinRenderWidth, MaxRenderWidth);
        var resolvedHeight = Math.Clamp(height, MinRenderHeight, MaxRenderHeight);
        return (resolvedWidth, resolvedHeight);
    }

    /// <summary>
    /// The legacy FPSCap key is used only when neither VSync nor MaxFPS exists: true gives VSync on
    /// with a cap of 60, and false gives VSync off and 0. Otherwise each newer key is read with the
    /// current property value as fallback, and MaxFPS is clamped to 0–1000.
    /// </summary>
    private void LoadFrameTimingSettings(IniFile ini)
    {
        var hasVSync = ini.ContainsKey("Graphics", "VSync");
        var hasMaxFPS = ini.ContainsKey("Graphics", "MaxFPS");
        var hasLegacyFpsCap = ini.ContainsKey("Graphics", "FPSCap");
        if (!hasVSync && !hasMaxFPS && hasLegacyFpsCap)
        {
            var fpsCap = ini.ReadBoolean("Graphics", "FPSCap", true);
            VSync = fpsCap;
            MaxFPS = fpsCap ? 60 : 0;
            return;
        }

        VSync = ini.ReadBoolean("Graphics", "VSync", VSync);
        MaxFPS = Math.Clamp(ini.ReadInt32("Graphics", "MaxFPS", MaxFPS), 0, 1000);
    }

    /// <summary>
    /// The test config sits beside the launcher binaries. The normal config lives in an
    /// app-specific folder under the user's application-data folder, or under the base directory
    /// when that folder is unknown. That folder is created on every call, and a config file next to
    /// the binaries is copied into it only while the new file does not yet exist.
    /// </summary>
    private static string GetConfigPath(bool useTestConfig)
    {
        if (useTestConfig)
        {
            return TestConfigPath;
        }

        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (string.IsNullOrWhiteSpace(appData))
        {
            appData = AppContext.BaseDirectory;
        }

        var directory = System.IO.Path.Combine(appData, "GarlaDex");
        Directory.CreateDirectory(directory);

        var configPath = System.IO.Path.Combine(directory, "Mir2Config.ini");
        var legacyPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Mir2Config.ini");
        if (!File.Exists(configPath) && File.Exists(legacyPath))
        {
            File.Copy(legacyPath, configPath);
        }

        return configPath;
    }

    /// <summary>
    /// Blank input falls back to GetDefaultClientRoot. The result is absolute, exists on disk
    /// because the folder is created, and ends with exactly one separator, so /games/client and
    /// /games/client// both give /games/client/.
    /// </summary>
    public static string NormalizeRoot(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            value = GetDefaultClientRoot();
        }

        var full = System.IO.Path.GetFullPath(value);
        Directory.CreateDirectory(full);
        return full.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Picks the folder the client is expected in, based on where the launcher runs. That is the
    /// parent of a LauncherRuntime folder; or, for a Release or Debug folder inside a
    /// ClientLauncher or ClientLauncher.Avalonia folder, the matching folder under a sibling Client
    /// folder if it exists; otherwise the launcher's base directory.
    /// GameLauncher.ResolveCandidateRoots follows the same layout rules but adds the sibling folder
    /// without this existence check.
    /// </summary>
    private static string GetDefaultClientRoot()
    {
        var baseDirectory = AppContext.BaseDirectory;
        var runtimeDirectory = baseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var folderName = Path.GetFileName(runtimeDirectory);

        if (folderName.Equals("LauncherRuntime", StringComparison.OrdinalIgnoreCase))
        {
            var parent = Directory.GetParent(runtimeDirectory);
            if (parent != null)
            {
                return parent.FullName;
            }
        }

        if (folderName.Equals("Release", StringComparison.OrdinalIgnoreCase) ||
            folderName.Equals("Debug", StringComparison.OrdinalIgnoreCase))
        {
            var launcherFolder = Directory.GetParent(runtimeDirectory);
            if (launcherFolder != null &&
                (launcherFolder.Name.Equals("ClientLauncher.Avalonia", StringComparison.OrdinalIgnoreCase) ||
                 launcherFolder.Name.Equals("ClientLauncher", StringComparison.OrdinalIgnoreCase)))
            {
                var solutionFolder = launcherFolder.Parent;
                if (solutionFolder != null)
                {
                    var slnClient = Path.Combine(solutionFolder.FullName, "Client", folderName);
                    if (Directory.Exists(slnClient))
                    {
                        return slnClient;
                    }
                }
            }
        }

        return baseDirectory;
    }
}
