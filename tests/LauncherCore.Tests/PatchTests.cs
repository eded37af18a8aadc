/*
 * Tests PatchService against a local TestHost that serves a pak manifest, a client manifest and
 * their files behind Basic authentication. Each manifest entry is built from the size and SHA-256
 * of known bytes, so serving other bytes tests the integrity check. Every settings object points
 * Host, PakManifestUrl and ClientManifestUrl at the host, and each one gets a fresh temporary
 * ClientRoot.
 */
using System.Security.Cryptography;
using System.Text;
using LauncherCore;

public class PatchTests
{
    private static readonly byte[] Pak = Encoding.UTF8.GetBytes("pak data");
    private static readonly byte[] Exe = Encoding.UTF8.GetBytes("client program");

    /// <summary>
    /// Example: "pak data" is 8 bytes, so its entry carries size 8 and the uppercase hex SHA-256
    /// that Convert.ToHexString produces.
    /// </summary>
    private static string Entry(string name, byte[] data) =>
        $"{{\"name\":\"{name}\",\"size\":{data.Length},\"sha256\":\"{Convert.ToHexString(SHA256.HashData(data))}\"}}";

    private static TestHost PatchHost(byte[] servedPak) => new((request, _) =>
    {
        // The host answers 401 unless the header is Basic with base64 of "patcher:pw", which
        // matches Login and PatchPassword in Settings when NeedLogin is set.
        if (request.Headers["Authorization"] != "Basic " + Convert.ToBase64String("patcher:pw"u8.ToArray()))
            return (401, []);
        // These routes expect pak files at Host plus the entry name, so "files/Map.pak/" plus
        // "Data/Map.pak" gives "/files/Map.pak/Data/Map.pak". Client files are expected beside the
        // client manifest.
        return request.Url!.AbsolutePath switch
        {
            "/paks/manifest.json" => TestHost.Json($"{{\"files\":[{Entry("Data/Map.pak", Pak)}]}}"),
            "/files/Map.pak/Data/Map.pak" => (200, servedPak),
            "/client/manifest.json" => TestHost.Json($"{{\"files\":[{Entry("Client.bin", Exe)}]}}"),
            "/client/Client.bin" => (200, Exe),
            _ => (404, []),
        };
    });

    private static LauncherSettings Settings(string url) => new()
    {
        Host = url + "files/Map.pak/",
        PakManifestUrl = url + "paks/manifest.json",
        ClientManifestUrl = url + "client/manifest.json",
        NeedLogin = true,
        Login = "patcher",
        PatchPassword = "pw",
        ConcurrentDownloads = 2,
        ClientRoot = LauncherSettings.NormalizeRoot(Directory.CreateTempSubdirectory().FullName),
    };

    [Fact]
    public async Task PatchBringsAnEmptyClientFolderUpToDateAndThenLeavesItAlone()
    {
        using var host = PatchHost(Pak);
        LauncherSettings settings = Settings(host.Url);
        var phases = new List<PatchPhase>();

        // SyncProgress reports inline, so every phase is recorded before ApplyAsync returns.
        PatchResult first = await new PatchService(settings).ApplyAsync(new SyncProgress(p => phases.Add(p.Phase)));

        Assert.Equal((true, 2), (first.Ok, first.DownloadedFiles));
        Assert.Equal(Pak, File.ReadAllBytes(Path.Combine(settings.ClientRoot, "Data", "Map.pak")));
        Assert.Equal(Exe, File.ReadAllBytes(Path.Combine(settings.ClientRoot, "Client.bin")));
        // Distinct keeps first occurrences in order, so this checks the order in which the phases
        // first appear.
        Assert.Equal([PatchPhase.CheckingManifest, PatchPhase.Downloading, PatchPhase.ImportingPatch, PatchPhase.Verifying, PatchPhase.Ready], phases.Distinct());

        // The second run downloads nothing and makes only the two manifest requests, so files that
        // are already up to date are recognized without fetching them.
        host.Requests.Clear();
        PatchResult second = await new PatchService(settings).ApplyAsync();

        Assert.Equal((true, 0), (second.Ok, second.DownloadedFiles));
        Assert.Equal(2, host.Requests.Count);
    }

    [Fact]
    public async Task AFileWhoseHashDoesNotMatchFailsThePatch()
    {
        // "pak dat4" has the same 8-byte length as the manifest entry, so only the SHA-256
        // differs.
        using var host = PatchHost(Encoding.UTF8.GetBytes("pak dat4"));

        PatchResult result = await new PatchService(Settings(host.Url)).ApplyAsync();

        Assert.False(result.Ok);
        Assert.Equal("Data/Map.pak does not match the size and SHA-256 in its manifest.", result.Message);
    }

    [Fact]
    public async Task AMissingLoginOrAnUnreachableHostFailsWithTheAddress()
    {
        using var host = PatchHost(Pak);
        LauncherSettings refused = Settings(host.Url);
        // With NeedLogin off, no matching Authorization header is sent, so the manifest request
        // gets 401.
        refused.NeedLogin = false;
        LauncherSettings unreachable = Settings($"http://127.0.0.1:{TestHost.FreePort()}/");

        PatchResult unauthorized = await new PatchService(refused).ApplyAsync();
        PatchResult offline = await new PatchService(unreachable).ApplyAsync();

        Assert.Equal((false, $"{host.Url}paks/manifest.json answered 401 Unauthorized."), (unauthorized.Ok, unauthorized.Message));
        Assert.False(offline.Ok);
        Assert.StartsWith($"The patch host could not be reached at {unreachable.PakManifestUrl}", offline.Message);
    }

    [Fact]
    public async Task SkippingOrADisabledPatcherDownloadsNothing()
    {
        // Neither address has a listener, so both results prove that no request was made.
        LauncherSettings skipped = Settings($"http://127.0.0.1:{TestHost.FreePort()}/");
        skipped.SkipPatching = true;
        LauncherSettings disabled = Settings($"http://127.0.0.1:{TestHost.FreePort()}/");
        disabled.PatcherEnabled = false;

        PatchResult result = await new PatchService(skipped).ApplyAsync();

        Assert.Equal((true, 0), (result.Ok, result.DownloadedFiles));
        Assert.True((await new PatchService(disabled).ApplyAsync()).Ok);
    }

    /// <summary>
    /// The lock serializes reports, because two concurrent downloads may report at once into a List
    /// that is not thread-safe.
    /// </summary>
    private sealed class SyncProgress(Action<PatchProgress> report) : IProgress<PatchProgress>
    {
        public void Report(PatchProgress value)
        {
            lock (this) report(value);
        }
    }
}
