/*
 * Tests GameLauncher against a temporary folder used as ClientRoot. One test puts a shell script
 * where the client belongs; the script records the arguments it receives and checks the ticket
 * file it is given. The other test leaves the folder empty and expects Launch to throw
 * FileNotFoundException.
 */
using LauncherCore;

public class GameLauncherTests
{
    [Fact]
    public void LaunchWritesASignedTicketAndStartsTheClientWithIt()
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        string client = Path.Combine(root, OperatingSystem.IsWindows() ? "Client.exe" : "Client");
        // The script writes each argument on its own line of args.txt. It appends "signed" when
        // its third argument, the ticket path, names a file with a line starting "signature=".
        File.WriteAllText(client, "#!/bin/sh\nprintf '%s\\n' \"$@\" > args.txt\ngrep -q '^signature=' \"$3\" && echo signed >> args.txt\n");
        File.SetUnixFileMode(client, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var launcher = new GameLauncher(new LauncherSettings { ClientRoot = LauncherSettings.NormalizeRoot(root) });

        using var process = launcher.Launch("tester", "secret", "Aldric", 3);
        process.WaitForExit();

        string[] args = File.ReadAllLines(Path.Combine(root, "args.txt"));
        // The expected order is two flags, then the ticket path at index 2, then the account,
        // password, character name and character index pairs.
        Assert.Equal(["-skiplauncherui", "-launcherticket"], args[..2]);
        Assert.Equal(["-account", "tester", "-password", "secret", "-charname", "Aldric", "-charindex", "3", "signed"], args[3..]);
        Assert.StartsWith(Path.Combine(Path.GetTempPath(), "GarlaDex", "LaunchTickets"), args[2]);
    }

    [Fact]
    public void LaunchRefusesAFolderWithoutAClient()
    {
        var launcher = new GameLauncher(new LauncherSettings { ClientRoot = LauncherSettings.NormalizeRoot(Directory.CreateTempSubdirectory().FullName) });

        Assert.Throws<FileNotFoundException>(() => launcher.Launch("tester", "secret", null, null));
    }
}
