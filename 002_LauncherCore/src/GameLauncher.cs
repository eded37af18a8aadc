/*
 * Starts the game client with login details passed as command-line switches. Launch resolves the
 * client file through ResolveClientPath, which walks ResolveCandidateRoots in order and takes the
 * first root holding a native executable or a Client.dll. It refuses to start when that file is
 * missing or a matching process is already running, then creates a launch ticket, builds the
 * argument list and hands it to BuildStartInfo. The only state is the LauncherSettings given to
 * the constructor, whose ClientRoot is read again on every resolution.
 */
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using LauncherCore.Security;

namespace LauncherCore;

public sealed class GameLauncher
{
    /// <summary>
    /// Only ClientRoot is read from these settings, and it is read afresh on each path resolution,
    /// so later changes to the same settings object are seen by the next call.
    /// </summary>
    private readonly LauncherSettings _settings;

    public GameLauncher(LauncherSettings settings)
    {
        _settings = settings;
    }

    /// <summary>
    /// Returns the started client process to the caller, or throws FileNotFoundException when the
    /// client file is absent and InvalidOperationException when a client is already running or the
    /// start fails. A blank character name is left out of the arguments.
    /// </summary>
    public Process Launch(string accountId, string password, string? characterName, int? characterIndex)
    {
        var clientPath = ResolveClientPath();
        // The existence check comes first, so a missing client is reported with the fallback path
        // that ResolveClientPath returns when no candidate root matched.
        if (!File.Exists(clientPath))
        {
            throw new FileNotFoundException("Client executable was not found.", clientPath);
        }

        if (IsClientAlreadyRunning(clientPath))
        {
            throw new InvalidOperationException("GarlaDex client is already running.");
        }

        // The ticket is created under a fixed subfolder of the system temp folder, with this
        // process's id and a five-minute span; the returned string follows
        // LauncherTicket.ArgumentName in the client arguments.
        var ticket = LauncherTicket.Create(Path.Combine(Path.GetTempPath(), "GarlaDex", "LaunchTickets"), Environment.ProcessId,
            TimeSpan.FromMinutes(5));

        // The skip-UI switch and the ticket pair come first; the account, password and character
        // switches after them use the same names that LauncherStartupOptions.Parse recognizes.
        var args = new List<string>
        {
            LauncherTicket.SkipLauncherUiArgumentName,
            LauncherTicket.ArgumentName, ticket
        };
        AddArg(args, "-account", accountId);
        AddArg(args, "-password", password);

        AddArg(args, "-charname", characterName);
        // The index is added whenever it has a value, negative values included, and is formatted
        // with the invariant culture so the digits do not depend on the user's locale.
        if (characterIndex.HasValue)
        {
            args.Add("-charindex");
            args.Add(characterIndex.Value.ToString(CultureInfo.InvariantCulture));
        }

        var startInfo = BuildStartInfo(clientPath, args);
        var process = Process.Start(startInfo);
        // Process.Start can return null, which is turned into an exception so that a normal return
        // always carries a Process.
        if (process == null)
        {
            throw new InvalidOperationException("Game client process could not be started.");
        }

        return process;
    }

    /// <summary>
    /// Each call resolves the client path again, so files added or removed since the last call are
    /// seen.
    /// </summary>
    public bool ClientExists()
    {
        return File.Exists(ResolveClientPath());
    }

    public bool IsClientAlreadyRunning()
    {
        return IsClientAlreadyRunning(ResolveClientPath());
    }

    /// <summary>
    /// Roots are tried in the order ResolveCandidateRoots yields them. When none holds a client
    /// file, the result is ClientRoot plus Client.dll even though that file was not found, which
    /// gives Launch a concrete path to report.
    /// </summary>
    public string ResolveClientPath()
    {
        foreach (var root in ResolveCandidateRoots())
        {
            if (TryResolveClientPath(root, out var path))
            {
                return path;
            }
        }

        return Path.Combine(_settings.ClientRoot, "Client.dll");
    }

    /// <summary>
    /// Within one root the native executable (Client.exe on Windows, Client elsewhere) wins over
    /// Client.dll, and the path found is made absolute. On failure the out value is an empty
    /// string.
    /// </summary>
    private static bool TryResolveClientPath(string root, out string path)
    {
        path = string.Empty;
        var dllPath = Path.Combine(root, "Client.dll");
        var executablePath = Path.Combine(root, OperatingSystem.IsWindows() ? "Client.exe" : "Client");

        if (File.Exists(executablePath))
        {
            path = Path.GetFullPath(executablePath);
            return true;
        }

        if (File.Exists(dllPath))
        {
            path = Path.GetFullPath(dllPath);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Yields roots in priority order: the configured ClientRoot, the launcher's base directory,
    /// the parent of a LauncherRuntime folder, and, for a Release or Debug folder inside a
    /// ClientLauncher or ClientLauncher.Avalonia folder, the matching folder under a sibling Client
    /// folder. For example, a base of .../src/ClientLauncher/Release/ adds .../src/Client/Release.
    /// Blank entries are dropped, the rest made absolute, and duplicates removed keeping the first
    /// occurrence.
    /// </summary>
    private IEnumerable<string> ResolveCandidateRoots()
    {
        var roots = new List<string>
        {
            _settings.ClientRoot,
            AppContext.BaseDirectory
        };

        // Trailing separators are trimmed so that GetFileName returns the folder's own name
        // instead of an empty string.
        var runtimeDirectory = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        if (Path.GetFileName(runtimeDirectory).Equals("LauncherRuntime", StringComparison.OrdinalIgnoreCase))
        {
            var parent = Directory.GetParent(runtimeDirectory);
            if (parent != null)
            {
                roots.Add(parent.FullName);
            }
        }

        if (Path.GetFileName(runtimeDirectory).Equals("Release", StringComparison.OrdinalIgnoreCase)
            || Path.GetFileName(runtimeDirectory).Equals("Debug", StringComparison.OrdinalIgnoreCase))
        {
            var launcherDirectory = Directory.GetParent(runtimeDirectory);
            if (launcherDirectory != null
                && (launcherDirectory.Name.Equals("ClientLauncher.Avalonia", StringComparison.OrdinalIgnoreCase)
                    || launcherDirectory.Name.Equals("ClientLauncher", StringComparison.OrdinalIgnoreCase)))
            {
                var solutionDirectory = launcherDirectory.Parent;
                if (solutionDirectory != null)
                {
                    // This root is added without checking that the folder exists; the file checks
                    // in TryResolveClientPath cover that.
                    roots.Add(Path.Combine(solutionDirectory.FullName, "Client", Path.GetFileName(runtimeDirectory)));
                }
            }
        }

        // Paths compare case-insensitively on Windows and case-sensitively elsewhere.
        var comparer = OperatingSystem.IsWindows() ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
        return roots
            .Where(root => !string.IsNullOrWhiteSpace(root))
            .Select(Path.GetFullPath)
            .Distinct(comparer);
    }

    /// <summary>
    /// A .dll client is started as dotnet with the dll path as the first argument; anything else is
    /// started directly. Each argument goes into ArgumentList as its own entry, so values
    /// containing spaces need no manual quoting. The working directory is the client's folder, or
    /// the launcher base directory when the path has no directory part.
    /// </summary>
    private static ProcessStartInfo BuildStartInfo(string clientPath, IEnumerable<string> args)
    {
        var isDll = Path.GetExtension(clientPath).Equals(".dll", StringComparison.OrdinalIgnoreCase);
        var startInfo = new ProcessStartInfo
        {
            FileName = isDll ? "dotnet" : clientPath,
            UseShellExecute = false,
            WorkingDirectory = Path.GetDirectoryName(clientPath) ?? AppContext.BaseDirectory
        };

        if (isDll)
        {
            startInfo.ArgumentList.Add(clientPath);
        }

        foreach (var arg in args)
        {
            startInfo.ArgumentList.Add(arg);
        }

        return startInfo;
    }

    /// <summary>
    /// A .dll client always reports false here, because BuildStartInfo starts it under the dotnet
    /// host rather than under its own name. Otherwise every process whose name equals the file name
    /// without its extension is checked, skipping this process. A process counts as running when
    /// its main module path equals the target, and also when that path is blank or cannot be read,
    /// so an inaccessible process with the same name blocks a launch.
    /// </summary>
    private static bool IsClientAlreadyRunning(string clientPath)
    {
        if (string.IsNullOrWhiteSpace(clientPath))
        {
            return false;
        }

        var isDll = Path.GetExtension(clientPath).Equals(".dll", StringComparison.OrdinalIgnoreCase);
        if (isDll)
        {
            return false;
        }

        var processName = isDll
            ? "dotnet"
            : Path.GetFileNameWithoutExtension(clientPath);
        var targetPath = Path.GetFullPath(clientPath);

        foreach (var process in Process.GetProcessesByName(processName))
        {
            // Each Process from GetProcessesByName holds a handle, so it is disposed when its
            // iteration ends, including when the loop returns early.
            using (process)
            {
                if (process.Id == Environment.ProcessId)
                {
                    continue;
                }

                try
                {
                    var processPath = process.MainModule?.FileName;
                    if (string.IsNullOrWhiteSpace(processPath))
                    {
                        return true;
                    }

                    var runningPath = Path.GetFullPath(processPath);
                    if (runningPath.Equals(targetPath, OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                catch
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The switch and its value are skipped together when the value is null, empty or whitespace,
    /// so a switch is never emitted without a value after it.
    /// </summary>
    private static void AddArg(List<string> args, string name, string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        args.Add(name);
        args.Add(value);
    }
}
