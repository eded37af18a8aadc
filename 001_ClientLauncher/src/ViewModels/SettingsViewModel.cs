/*
 * Holds editable copies of the graphics, patching and client options and writes them back into the
 * shared LauncherSettings on Save. The constructor loads the current values. Save copies every
 * property back, runs Normalize, writes the test or normal config, then reloads so the view shows
 * the repaired values, reports, and closes. Any exception during Save is logged and reported, and
 * the flyout stays open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LauncherCore;

namespace ClientLauncher.ViewModels;

/// <summary>Settings flyout: the graphics, patching and client options no other screen sets.</summary>
public sealed partial class SettingsViewModel : ObservableObject
{
	private readonly LauncherSettings _settings;
	private readonly bool _useTestConfig;
	private readonly Action<string> _setStatus;
	private readonly Action _close;

	/// <summary>
	/// These are widths only; Normalize derives the matching height from the chosen width.
	/// </summary>
	public IReadOnlyList<int> Resolutions { get; } = [1280, 1366, 1600, 1920, 2560, 3440, 3840];

	[ObservableProperty] bool fullScreen;

	[ObservableProperty] bool borderless;

	[ObservableProperty] int resolution;

	[ObservableProperty] bool vSync;

	[ObservableProperty] int maxFPS;

	[ObservableProperty] bool fSR;

	[ObservableProperty] float fSRSharpness;

	[ObservableProperty] bool debugMode;

	[ObservableProperty] bool skipPatching;

	[ObservableProperty] bool autoStart;

	[ObservableProperty] string clientRoot = string.Empty;

	[ObservableProperty] int concurrentDownloads;

	public SettingsViewModel(LauncherSettings settings, bool useTestConfig, Action<string> setStatus, Action close)
	{
		_settings = settings;
		_useTestConfig = useTestConfig;
		_setStatus = setStatus;
		_close = close;
		LoadFromSettings();
	}

	[RelayCommand]
	private void Save()
	{
		try
		{
			// A new width takes its matching height from Normalize.
			if (Resolution != _settings.Resolution)
				_settings.ResolutionHeight = 0;
			_settings.FullScreen = FullScreen;
			_settings.Borderless = Borderless;
			_settings.Resolution = Resolution;
			_settings.VSync = VSync;
			_settings.MaxFPS = MaxFPS;
			_settings.FSR = FSR;
			_settings.FSRSharpness = FSRSharpness;
			_settings.DebugMode = DebugMode;
			_settings.SkipPatching = SkipPatching;
			_settings.AutoStart = AutoStart;
			_settings.ClientRoot = ClientRoot;
			_settings.ConcurrentDownloads = ConcurrentDownloads;
			// Normalize runs before Save, so the repaired values are what gets written; for
			// example, ConcurrentDownloads 0 becomes 1.
			_settings.Normalize();
			_settings.Save(_useTestConfig);
			// Reloading replaces what the user typed with the normalized values.
			LoadFromSettings();
			_setStatus("Settings saved.");
			// Close is reached only after a successful save, because a throw jumps straight to the
			// catch.
			_close();
		}
		catch (Exception ex)
		{
			App.SaveError(ex);
			_setStatus($"Settings could not be saved: {ex.Message}");
		}
	}

	/// <summary>Shows the settings as Normalize left them.</summary>
	private void LoadFromSettings()
	{
		FullScreen = _settings.FullScreen;
		Borderless = _settings.Borderless;
		Resolution = _settings.Resolution;
		VSync = _settings.VSync;
		MaxFPS = _settings.MaxFPS;
		FSR = _settings.FSR;
		FSRSharpness = _settings.FSRSharpness;
		DebugMode = _settings.DebugMode;
		SkipPatching = _settings.SkipPatching;
		AutoStart = _settings.AutoStart;
		ClientRoot = _settings.ClientRoot;
		ConcurrentDownloads = _settings.ConcurrentDownloads;
	}

	/// <summary>
	/// SaveCommand has no CanExecute, so this only makes bound controls re-query it.
	/// </summary>
	public void RefreshCommands() => SaveCommand.NotifyCanExecuteChanged();
}
