/*
 * Drives the Play button: it patches the client through PatchService, then starts the game through
 * GameLauncher with the account and password held by LoginViewModel. Patch progress is copied into
 * Phase, FileName and Percent for the view. The setBusy and setStatus callbacks report to the
 * owning shell. Play is enabled only while signed in, with a character selected and no run in
 * progress, and changes on the login or character view models make the button re-query that.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LauncherCore;

namespace ClientLauncher.ViewModels;

/// <summary>Patches the client, then starts the game with the signed-in account.</summary>
public sealed partial class PlayViewModel : ObservableObject
{
	private readonly LauncherSettings _settings;
	private readonly LoginViewModel _login;
	private readonly CharacterSelectViewModel _characters;
	private readonly Action<bool> _setBusy;
	private readonly Action<string> _setStatus;

	[ObservableProperty] bool isRunning;

	[ObservableProperty] PatchPhase phase;

	[ObservableProperty] string fileName = string.Empty;

	[ObservableProperty] double percent;

	public PlayViewModel(
		LauncherSettings settings,
		bool useTestConfig,
		LoginViewModel login,
		CharacterSelectViewModel characters,
		Action<bool> setBusy,
		Action<string> setStatus)
	{
		_settings = settings;
		_login = login;
		_characters = characters;
		_setBusy = setBusy;
		_setStatus = setStatus;

		// Signing out and picking a character happen elsewhere, so Play re-checks on their changes.
		_login.PropertyChanged += (_, _) => RefreshCommands();
		_characters.PropertyChanged += (_, _) => RefreshCommands();
	}

	[RelayCommand(CanExecute = nameof(CanPlay))]
	private async Task PlayAsync()
	{
		IsRunning = true;
		_setBusy(true);
		try
		{
			_setStatus("Patching...");
			// Progress<T> posts each report to the context it was created on, so OnPatchProgress
			// updates the bound properties on the calling thread.
			var result = await new PatchService(_settings).ApplyAsync(new Progress<PatchProgress>(OnPatchProgress));
			// A failed patch ends the run before launching, with the patch message as status; the
			// finally block still clears the busy state.
			if (!result.Ok)
			{
				_setStatus(result.Message);
				return;
			}

			// The selected character wins, and the login's startup character is only the fallback.
			var characterName = _characters.SelectedCharacter?.Name ?? _login.StartupCharacterName;
			var characterIndex = _characters.SelectedCharacter?.Index ?? _login.StartupCharacterIndex;
			_setStatus($"Starting {characterName}...");
			new GameLauncher(_settings).Launch(_login.CurrentAccount, _login.CurrentPassword, characterName, characterIndex);
			_setStatus($"{result.Message} Game started.");
		}
		catch (Exception ex)
		{
			App.SaveError(ex);
			_setStatus($"Play failed: {ex.Message}");
		}
		finally
		{
			IsRunning = false;
			_setBusy(false);
		}
	}

	private void OnPatchProgress(PatchProgress progress)
	{
		Phase = progress.Phase;
		FileName = progress.FileName;
		// For example, 512 of 2048 bytes gives 25. A total of 0 gives 0 instead of dividing 0 by
		// 0.
		Percent = progress.TotalBytes > 0 ? progress.CompletedBytes * 100d / progress.TotalBytes : 0;
	}

	public bool CanPlay() => _login.IsLoggedIn && _characters.SelectedCharacter is not null && !IsRunning;

	public void RefreshCommands() => PlayCommand.NotifyCanExecuteChanged();
}
