// Stand-in for the game client that the launcher starts: prints its arguments and whether the
// launcher ticket they name exists, then exits.
Console.WriteLine("client stand-in started with: " + string.Join(' ', args));
var ticketIndex = Array.LastIndexOf(args, "-launcherticket");
var ticket = ticketIndex >= 0 && ticketIndex + 1 < args.Length ? args[ticketIndex + 1] : string.Empty;
Console.WriteLine(ticket.Length > 0 && File.Exists(ticket)
    ? $"launcher ticket {ticket} exists"
    : $"launcher ticket '{ticket}' does not exist");
