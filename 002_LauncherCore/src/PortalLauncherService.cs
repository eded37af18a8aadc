using System.Net.Http.Json;
using System.Text.Json;

namespace LauncherCore;

/// <summary>
/// Signs in to the game portal and manages the account's characters, with JSON over HTTP against
/// PortalUrl. A refusal comes back with Ok false and the portal's message; a portal that cannot be
/// reached, or that answers with something other than JSON, throws.
/// </summary>
public sealed class PortalLauncherService
{
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(30) };
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    private readonly LauncherSettings _settings;

    public PortalLauncherService(LauncherSettings settings)
    {
        _settings = settings;
    }

    public Task<PortalLoginResult> LoginAsync(string accountId, string password) =>
        PostAsync<PortalLoginResult>("launcher/login", new { accountId, password });

    public Task<PortalResult> CreateCharacterAsync(string accountId, string password, string name, int classIndex, int genderIndex) =>
        PostAsync<PortalResult>("launcher/characters/create", new { accountId, password, name, @class = classIndex, gender = genderIndex });

    public Task<PortalResult> DeleteCharacterAsync(string accountId, string password, LauncherCharacter character) =>
        PostAsync<PortalResult>("launcher/characters/delete", new { accountId, password, index = character.Index, name = character.Name });

    private async Task<T> PostAsync<T>(string path, object body)
    {
        var portal = new Uri(_settings.PortalUrl.EndsWith('/') ? _settings.PortalUrl : _settings.PortalUrl + "/");
        using var response = await Http.PostAsJsonAsync(new Uri(portal, path), body, JsonOptions);
        return await response.Content.ReadFromJsonAsync<T>(JsonOptions)
            ?? throw new InvalidDataException($"The portal gave no answer to {path}.");
    }
}

public class PortalResult
{
    public bool Ok { get; init; }
    public string Message { get; init; } = string.Empty;
}

public sealed class PortalLoginResult : PortalResult
{
    public List<LauncherCharacter> Characters { get; init; } = [];
}
