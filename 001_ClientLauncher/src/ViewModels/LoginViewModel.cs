/*
 * Collects account and password, signs in through the portal service, and on success stores the
 * credentials used, fills the character view model and calls the signed-in callback. Starting
 * values come from startup options first, then from saved settings only when RememberMe was set.
 * Credentials are saved before the request, and the password only with RememberMe. CurrentAccount
 * and CurrentPassword return the signed-in values once logged in, otherwise the form contents.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LauncherCore;

namespace ClientLauncher.ViewModels;

/// <summary>Account / password form.  Authenticates with the portal.</summary>
public sealed partial class LoginViewModel : ObservableObject
{
	private readonly LauncherSettings _settings;
	private readonly LauncherStartupOptions _startup;
	private readonly CharacterSelectViewModel _characters;
	private readonly Action<bool> _setBusy;
	private readonly Action<string> _setStatus;
	private readonly Action _onLoggedIn;
	private readonly bool _useTestConfig;

	/// <summary>
	/// Snapshot of the credentials that succeeded; later edits to the form do not change these.
	/// </summary>
	public string LoggedInAccount { get; private set; } = string.Empty;
	public string LoggedInPassword { get; private set; } = string.Empty;

	[ObservableProperty] string accountId;

	[ObservableProperty] string password;

	[ObservableProperty] bool rememberMe;

	[ObservableProperty] bool isLoggedIn;

	public LoginViewModel(
		LauncherSettings settings,
		LauncherStartupOptions startup,
		bool useTestConfig,
		CharacterSelectViewModel characters,
		Action<bool> setBusy,
		Action<string> setStatus,
		Action onLoggedIn)
	{
		_settings = settings;
		_startup = startup;
		_useTestConfig = useTestConfig;
		_characters = characters;
		_setBusy = setBusy;
		_setStatus = setStatus;
		_onLoggedIn = onLoggedIn;

		// A non-null startup value wins even if empty; e.g. no startup account and RememberMe
		// false gives an empty field.
		accountId = startup.AccountId ?? (settings.RememberMe ? settings.AccountId : string.Empty);
		password = startup.Password ?? (settings.RememberMe ? settings.Password : string.Empty);
		rememberMe = settings.RememberMe;
	}

	[RelayCommand(CanExecute = nameof(CanLogin))]
	private async Task LoginAsync()
	{
		// Blank or whitespace input stops here, before busy is set or anything is saved.
		if (string.IsNullOrWhiteSpace(AccountId) || string.IsNullOrWhiteSpace(Password))
		{
			_setStatus("Enter account and password, then sign in.");
			return;
		}

		_setBusy(true);
		try
		{
			_setStatus("Signing in...");
			// Saved before the request, so the account is remembered even when sign-in fails.
			SaveCredentials();

			var service = new PortalLauncherService(_settings);
			// The account is trimmed, but the password is sent exactly as typed.
			var login = await service.LoginAsync(AccountId.Trim(), Password);
			if (!login.Ok)
			{
				_setStatus(login.Message);
				return;
			}

			IsLoggedIn = true;
			LoggedInAccount = AccountId.Trim();
			LoggedInPassword = Password;
			_characters.SetCharacters(login.Characters);
			_onLoggedIn();

			// An empty list shows a fixed message instead of the server's.
			_setStatus(
				login.Characters.Count == 0
					? "No characters found."
					: login.Message);
		}
		catch (Exception ex)
		{
			App.SaveError(ex);
			_setStatus($"Login failed: {ex.Message}");
		}
		finally
		{
			_setBusy(false);
		}
	}

	/// <summary>
	/// Only the login state is reset; the character list and saved settings are left as they are.
	/// </summary>
	public void Logout()
	{
		IsLoggedIn = false;
		LoggedInAccount = string.Empty;
		LoggedInPassword = string.Empty;
	}

	public void SaveCredentials()
	{
		_settings.AccountId = AccountId.Trim();
		// The account is always stored, while the password is blanked when RememberMe is off.
		_settings.Password = RememberMe ? Password : string.Empty;
		_settings.RememberMe = RememberMe;
		_settings.Save(_useTestConfig);
	}

	public string CurrentAccount => IsLoggedIn ? LoggedInAccount : AccountId.Trim();

	public string CurrentPassword => IsLoggedIn ? LoggedInPassword : Password;

	public int? StartupCharacterIndex => _startup.CharacterIndex;

	public string StartupCharacterName => _startup.CharacterName;

	public bool CanLogin() => !string.IsNullOrWhiteSpace(AccountId) &&
	                          !string.IsNullOrWhiteSpace(Password);

	public void RefreshCommands() => LoginCommand.NotifyCanExecuteChanged();

	partial void OnAccountIdChanged(string value) => LoginCommand.NotifyCanExecuteChanged();

	partial void OnPasswordChanged(string value) => LoginCommand.NotifyCanExecuteChanged();
}
