/*
 * Updates a local client folder from two remote manifests and reports progress along the way.
 * ApplyAsync reads both manifests, hashes the local copies to find stale files, downloads those
 * concurrently into side files, moves them into place, and then re-hashes each one. AskAsync turns
 * network and JSON errors into PatchFailure, which ApplyAsync converts into a failed PatchResult
 * instead of throwing.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace LauncherCore;

/// <summary>
/// Phases that carry no byte counts, such as skipping or failing, report zero for both
/// CompletedBytes and TotalBytes.
/// </summary>
public sealed record PatchProgress(
    PatchPhase Phase,
    string FileName,
    long CompletedBytes,
    long TotalBytes);

public sealed record PatchResult(
    bool Ok,
    string Message,
    int DownloadedFiles);

/// <summary>
/// Brings the client folder up to date from two manifests, each {"files":[{"name","size","sha256"}]}:
/// PakManifestUrl, whose files come from Host, and ClientManifestUrl, whose files lie beside it.
/// A file lives at ClientRoot + name; one whose size and SHA-256 already match is left alone.
/// </summary>
public sealed class PatchService
{
    /// <summary>
    /// Web defaults match property names case-insensitively, so lowercase JSON keys like "files"
    /// and "sha256" bind to the records below.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    private readonly LauncherSettings _settings;

    public PatchService(LauncherSettings settings)
    {
        _settings = settings;
    }

    /// <summary>
    /// Only PatchFailure becomes a failed result; cancellation, file-system errors and other
    /// exceptions propagate to the caller.
    /// </summary>
    public async Task<PatchResult> ApplyAsync(IProgress<PatchProgress>? progress = null, CancellationToken cancellationToken = default)
    {
        if (_settings.SkipPatching || !_settings.PatcherEnabled)
        {
            progress?.Report(new PatchProgress(PatchPhase.Ready, string.Empty, 0, 0));
            return new PatchResult(true, "Patching is switched off.", 0);
        }

        using var http = new HttpClient();
        if (_settings.NeedLogin)
        {
            // Basic authentication sends the UTF-8 text "login:password" encoded as Base64.
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_settings.Login}:{_settings.PatchPassword}"));
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }

        try
        {
            var pending = new List<(PatchFile File, Uri Source, string Target)>();
            // Pak files resolve against Host, and client files against the manifest URL itself.
            // Relative URI resolution replaces the base's last path segment, so Host needs a
            // trailing slash if it has a path.
            foreach (var (manifestUrl, sourceRoot) in new[] { (_settings.PakManifestUrl, _settings.Host), (_settings.ClientManifestUrl, _settings.ClientManifestUrl) })
            {
                progress?.Report(new PatchProgress(PatchPhase.CheckingManifest, manifestUrl, 0, 0));
                var manifest = await AskAsync(manifestUrl, () => http.GetFromJsonAsync<PatchManifest>(manifestUrl, JsonOptions, cancellationToken));
                // A JSON null body or a missing files list both arrive here as null.
                foreach (var file in manifest?.Files ?? throw new PatchFailure($"{manifestUrl} gave a manifest without a files list."))
                {
                    var target = Path.Combine(_settings.ClientRoot, file.Name);
                    if (!await IsCurrentAsync(target, file, cancellationToken))
                    {
                        pending.Add((file, new Uri(new Uri(sourceRoot), file.Name), target));
                    }
                }
            }

            var totalBytes = pending.Sum(p => p.File.Size);
            long completedBytes = 0;
            // The semaphore caps how many downloads run at once at ConcurrentDownloads.
            using var gate = new SemaphoreSlim(_settings.ConcurrentDownloads);
            await Task.WhenAll(pending.Select(async pendingFile =>
            {
                // Waiting happens inside each task, so every task starts at once but only the
                // allowed number pass the gate.
                await gate.WaitAsync(cancellationToken);
                try
                {
                    // Downloads finish in any order, so the counter is updated atomically. For
                    // files of 100 and 300 bytes, the first report after a completion reads
                    // 100/400 or 300/400.
                    progress?.Report(new PatchProgress(PatchPhase.Downloading, pendingFile.File.Name, Interlocked.Read(ref completedBytes), totalBytes));
                    // Writing to a ".download" side file leaves the live file untouched unless
                    // every download succeeds.
                    await DownloadAsync(http, pendingFile.Source, pendingFile.Target + ".download", cancellationToken);
                    progress?.Report(new PatchProgress(PatchPhase.Downloading, pendingFile.File.Name, Interlocked.Add(ref completedBytes, pendingFile.File.Size), totalBytes));
                }
                finally
                {
                    gate.Release();
                }
            }));

            // Files are moved only after Task.WhenAll succeeds, replacing any existing file.
            foreach (var (file, _, target) in pending)
            {
                progress?.Report(new PatchProgress(PatchPhase.ImportingPatch, file.Name, completedBytes, totalBytes));
                File.Move(target + ".download", target, true);
            }

            // Verification runs on the moved files, so a mismatch fails after the old files have
            // already been replaced.
            foreach (var (file, _, target) in pending)
            {
                progress?.Report(new PatchProgress(PatchPhase.Verifying, file.Name, completedBytes, totalBytes));
                if (!await IsCurrentAsync(target, file, cancellationToken))
                {
                    throw new PatchFailure($"{file.Name} does not match the size and SHA-256 in its manifest.");
                }
            }

            progress?.Report(new PatchProgress(PatchPhase.Ready, string.Empty, completedBytes, totalBytes));
            return new PatchResult(true, pending.Count == 0 ? "The client is up to date." : $"Downloaded {pending.Count} file(s).", pending.Count);
        }
        catch (PatchFailure failure)
        {
            // DownloadedFiles is reported as zero on failure, even if some files were already
            // moved.
            progress?.Report(new PatchProgress(PatchPhase.Failed, string.Empty, 0, 0));
            return new PatchResult(false, failure.Message, 0);
        }
    }

    private static async Task DownloadAsync(HttpClient http, Uri source, string path, CancellationToken cancellationToken)
    {
        // The path always includes at least the file name under ClientRoot, so a directory part is
        // expected.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        await AskAsync(source.ToString(), async () =>
        {
            // ResponseHeadersRead streams the body to disk instead of buffering the whole file in
            // memory.
            using var response = await http.GetAsync(source, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            // The HttpRequestException thrown here carries a StatusCode, which AskAsync reports as
            // an HTTP error.
            response.EnsureSuccessStatusCode();
            await using var file = File.Create(path);
            await response.Content.CopyToAsync(file, cancellationToken);
            // The value returned only satisfies AskAsync's generic signature.
            return true;
        });
    }

    private static async Task<bool> IsCurrentAsync(string path, PatchFile file, CancellationToken cancellationToken)
    {
        // The size comparison avoids hashing files that are missing or plainly different.
        if (!File.Exists(path) || new FileInfo(path).Length != file.Size)
        {
            return false;
        }

        await using var stream = File.OpenRead(path);
        var hash = await SHA256.HashDataAsync(stream, cancellationToken);
        // ToHexString yields uppercase, so the comparison ignores case to accept lowercase hashes
        // in manifests.
        return Convert.ToHexString(hash).Equals(file.Sha256, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Turns a host that cannot be reached, an error status or an answer that is not a manifest
    /// into a failure that names the address.
    /// </summary>
    private static async Task<T> AskAsync<T>(string url, Func<Task<T>> request)
    {
        try
        {
            return await request();
        }
        catch (HttpRequestException ex) when (ex.StatusCode is { } status)
        {
            // A 404 response, for example, yields "answered 404 NotFound."
            throw new PatchFailure($"{url} answered {(int)status} {status}.");
        }
        catch (HttpRequestException ex)
        {
            // This covers failures with no HTTP status, such as a refused connection or a failed
            // name lookup.
            throw new PatchFailure($"The patch host could not be reached at {url}: {ex.Message}");
        }
        catch (JsonException ex)
        {
            throw new PatchFailure($"{url} gave a bad answer: {ex.Message}");
        }
    }

    /// <summary>
    /// Files is nullable so a missing list reaches the check in ApplyAsync instead of failing here.
    /// </summary>
    private sealed record PatchManifest(List<PatchFile>? Files);

    private sealed record PatchFile(string Name, long Size, string Sha256);

    /// <summary>
    /// PatchFailure is private, so only code within PatchService throws it, and ApplyAsync catches
    /// it.
    /// </summary>
    private sealed class PatchFailure(string message) : Exception(message);
}
