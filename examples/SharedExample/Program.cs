// Loads a UI layout file, prints what the validator repaired and writes the repaired file back;
// then sends one packet through bytes and reads it back.
using ServerPackets;
using Shared.UiLayout;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: SharedExample <layout.json>");
    return 2;
}

var (status, result) = UiLayoutSerializer.Load(args[0]);
Console.WriteLine($"{args[0]}: {status}, {result.Messages.Count} repair(s)");
foreach (string message in result.Messages)
    Console.WriteLine($"  {message}");
UiLayoutSerializer.Save(args[0], result.Document);
Console.WriteLine($"repaired layout written to {args[0]}");

byte[] bytes = new TimeOfDay { Lights = LightSetting.Night }.GetPacketBytes();
var packet = (TimeOfDay)Packet.ReceivePacket(bytes, out _)!;
Console.WriteLine($"TimeOfDay packet: {bytes.Length} bytes, read back Lights = {packet.Lights}");
return 0;
