/*
 * Holds the signed-in account's character list and selection, and creates or deletes characters
 * through the portal service. Both commands take the LoginViewModel as their parameter and do
 * nothing unless it reports a signed-in account. Busy and status updates go through callbacks
 * passed to the constructor. After a successful create or delete it signs in again to fetch the
 * fresh list, rebuilds Items and saves the selection. Every change of SelectedCharacter also
 * writes its name and index to settings and saves them.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LauncherCore;

namespace ClientLauncher.ViewModels;

/// <summary>Character dropdown + inline create-character panel.</summary>
public sealed partial class CharacterSelectViewModel : ObservableObject
{
	private readonly LauncherSettings _settings;
	private readonly bool _useTestConfig;
	private readonly Action<bool> _setBusy;
	private readonly Action<string> _setStatus;

	public ObservableCollection<LauncherCharacter> Items { get; } = new();

	public IReadOnlyList<ClassOption> Classes { get; } =
	[
		new(0, "Warrior", "W"),
		new(1, "Wizard", "Z"),
		new(2, "Taoist", "T"),
		new(3, "Assassin", "A")
	];

	public IReadOnlyList<string> Genders { get; } = ["Male", "Female"];

	[ObservableProperty] LauncherCharacter? selectedCharacter;

	[ObservableProperty] bool isCreateOpen;

	[ObservableProperty] string newCharacterName = string.Empty;

	[ObservableProperty] int selectedClass;

	[ObservableProperty] int selectedGender;

	public CharacterSelectViewModel(
		LauncherSettings settings,
		bool useTestConfig,
		Action<bool> setBusy,
		Action<string> setStatus)
	{
		_settings = settings;
		_useTestConfig = useTestConfig;
		_setBusy = setBusy;
		_setStatus = setStatus;
	}

	[RelayCommand] void OpenCreate() => IsCreateOpen = true;

	[RelayCommand] void CloseCreate() => IsCreateOpen = false;

	[RelayCommand(CanExecute = nameof(CanCreate))]
	private async Task CreateAsync(object? loginContext)
	{
		// The parameter must be a signed-in LoginViewModel, the same test CanCreate uses; any
		// other value returns quietly.
		if (loginContext is not LoginViewModel login || !login.IsLoggedIn)
		{
			return;
		}

		// Busy is cleared in finally, so it resets on a failed response, an exception or the early
		// return below.
		_setBusy(true);
		try
		{
			_setStatus("Creating character...");
			var service = new PortalLauncherService(_settings);
			var response = await service.CreateCharacterAsync(
				login.LoggedInAccount,
				login.LoggedInPassword,
				NewCharacterName.Trim(),
				SelectedClass,
				SelectedGender);
			_setStatus(response.Message);
			// On failure the status shows the server message, and the panel stays open with the
			// typed name kept for another try.
			if (!response.Ok)
			{
				return;
			}

			// Clearing the name fires OnNewCharacterNameChanged, which disables Create until a new
			// name is typed.
			NewCharacterName = string.Empty;
			IsCreateOpen = false;
			await RefreshAfterMutationAsync(login, response.Message);
		}
		catch (Exception ex)
		{
			App.SaveError(ex);
			_setStatus($"Create failed: {ex.Message}");
		}
		finally
		{
			_setBusy(false);
		}
	}

	[RelayCommand(CanExecute = nameof(CanDelete))]
	private async Task DeleteAsync(object? loginContext)
	{
		if (loginContext is not LoginViewModel login ||
		    !login.IsLoggedIn ||
		    SelectedCharacter is null)
		{
			return;
		}

		// The confirmation runs before busy is set, so answering No leaves every state untouched.
		var answer = MessageBox.Show(
			$"Delete {SelectedCharacter.Name}? This cannot be undone.",
			"Delete Character",
			MessageBoxButton.YesNo,
			MessageBoxImage.Warning);
		if (answer != MessageBoxResult.Yes)
		{
			return;
		}

		_setBusy(true);
		try
		{
			_setStatus($"Deleting {SelectedCharacter.Name}...");
			var service = new PortalLauncherService(_settings);
			var response = await service.DeleteCharacterAsync(
				login.LoggedInAccount,
				login.LoggedInPassword,
				SelectedCharacter);
			_setStatus(response.Message);
			if (response.Ok)
			{
				await RefreshAfterMutationAsync(login, response.Message);
			}
		}
		catch (Exception ex)
		{
			App.SaveError(ex);
			_setStatus($"Delete failed: {ex.Message}");
		}
		finally
		{
			_setBusy(false);
		}
	}

	/// <summary>
	/// Fetches the new list by signing in again with the stored credentials; if that fails its
	/// message replaces fallback and Items keeps the old list.
	/// </summary>
	private async Task RefreshAfterMutationAsync(LoginViewModel login, string fallback)
	{
		var service = new PortalLauncherService(_settings);
		var refreshed = await service.LoginAsync(login.LoggedInAccount, login.LoggedInPassword);
		if (!refreshed.Ok)
		{
			_setStatus(refreshed.Message);
			return;
		}

		SetCharacters(refreshed.Characters);
		// Saved again here because the change hook only fires when the selected instance actually
		// changes.
		SaveSelection();
		_setStatus(fallback);
	}

	public void SetCharacters(IEnumerable<LauncherCharacter> characters)
	{
		Items.Clear();
		foreach (var character in characters)
		{
			Items.Add(character);
		}

		// Picks the stored index first, then the stored name ignoring case, then the first item,
		// and null on an empty list; e.g. stored index -1 and name "Ann" selects the item named
		// "ann".
		SelectedCharacter = Items.FirstOrDefault(c => c.Index == _settings.LauncherCharacterIndex)
			?? Items.FirstOrDefault(c => c.Name.Equals(
				_settings.LauncherCharacterName,
				StringComparison.OrdinalIgnoreCase))
			?? Items.FirstOrDefault();
	}

	public void Clear()
	{
		Items.Clear();
		SelectedCharacter = null;
		IsCreateOpen = false;
	}

	public void SaveSelection()
	{
		// With nothing selected this stores an empty name and index -1, which matches no character
		// on the next SetCharacters.
		_settings.LauncherCharacterName = SelectedCharacter?.Name ?? string.Empty;
		_settings.LauncherCharacterIndex = SelectedCharacter?.Index ?? -1;
		_settings.Save(_useTestConfig);
	}

	public bool CanCreate(object? loginContext) =>
		loginContext is LoginViewModel { IsLoggedIn: true } &&
		!string.IsNullOrWhiteSpace(NewCharacterName);

	public bool CanDelete(object? loginContext) =>
		loginContext is LoginViewModel { IsLoggedIn: true } &&
		SelectedCharacter is not null;

	/// <summary>
	/// For callers whose login state changed, since CanCreate and CanDelete read it from the
	/// parameter and nothing here observes it.
	/// </summary>
	public void RefreshCommands()
	{
		CreateCommand.NotifyCanExecuteChanged();
		DeleteCommand.NotifyCanExecuteChanged();
	}

	partial void OnSelectedCharacterChanged(LauncherCharacter? value)
	{
		DeleteCommand.NotifyCanExecuteChanged();
		SaveSelection();
	}

	partial void OnNewCharacterNameChanged(string value) =>
		CreateCommand.NotifyCanExecuteChanged();
}

public sealed record ClassOption(int Index, string Name, string Symbol);
