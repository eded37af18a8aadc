/*
 * Top-level launcher view model that builds the login, character, play and settings child view
 * models over shared settings and hands them callbacks for busy state and status text. A
 * successful login switches the active pane to characters through a callback, while logout resets
 * both children and returns to the login pane. The settings panel opens by toggle and is closed by
 * the settings child through a callback. Both version strings are fixed once at construction.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LauncherCore;

namespace ClientLauncher.ViewModels;

public sealed partial class ShellViewModel : ObservableObject
{
    private readonly LauncherSettings _settings;

    [ObservableProperty]
    private LauncherPane activePane;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    private string status = "Ready.";

    [ObservableProperty]
    private bool isSettingsOpen;

    /// <summary>
    /// Falls back to "1.0.0" when the assembly has no version; ToString(3) keeps only
    /// major.minor.build.
    /// </summary>
    public string LauncherVersion { get; } = typeof(ShellViewModel).Assembly.GetName().Version?.ToString(3) ?? "1.0.0";
    public string ClientVersion { get; } = ReadClientPackageVersion();

    public ShellViewModel(LauncherSettings settings, LauncherStartupOptions startup, bool useTestConfig)
    {
        _settings = settings;
        // Characters is created first because Login and Play both take it as a constructor
        // argument.
        Characters = new CharacterSelectViewModel(settings, useTestConfig, SetBusy, SetStatus);
        Login = new LoginViewModel(
            settings,
            startup,
            useTestConfig,
            Characters,
            SetBusy,
            SetStatus,
            () => ActivePane = LauncherPane.Characters);
        Settings = new SettingsViewModel(settings, useTestConfig, SetStatus, CloseSettings);
        Play = new PlayViewModel(settings, useTestConfig, Login, Characters, SetBusy, SetStatus);
    }

    public LoginViewModel Login { get; }
    public CharacterSelectViewModel Characters { get; }
    public PlayViewModel Play { get; }
    public SettingsViewModel Settings { get; }

    [RelayCommand]
    private void ToggleSettings()
    {
        IsSettingsOpen = !IsSettingsOpen;
    }

    private void CloseSettings()
    {
        IsSettingsOpen = false;
    }

    [RelayCommand]
    private void Logout()
    {
        Login.Logout();
        Characters.Clear();
        ActivePane = LauncherPane.Login;
        Status = "Logged out.";
    }

    /// <summary>
    /// Sets the flag first, then has each child refresh its commands so they read the new busy
    /// value.
    /// </summary>
    private void SetBusy(bool value)
    {
        IsBusy = value;
        Login.RefreshCommands();
        Characters.RefreshCommands();
        Play.RefreshCommands();
        Settings.RefreshCommands();
    }

    private void SetStatus(string value)
    {
        Status = value;
    }

    private static string ReadClientPackageVersion()
    {
        try
        {
            // A non-blank text file beside the executable overrides the assembly version; a
            // missing or blank file or any read error falls back to the assembly version.
            var path = Path.Combine(AppContext.BaseDirectory, "PlayMir.version.txt");
            if (File.Exists(path))
            {
                var value = File.ReadAllText(path).Trim();
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }
        }
        catch
        {
        }

        return typeof(ShellViewModel).Assembly.GetName().Version?.ToString(3) ?? "1.0.0";
    }
}

public enum LauncherPane
{
    Login,
    Characters
}
