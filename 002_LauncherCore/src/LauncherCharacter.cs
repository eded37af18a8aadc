namespace LauncherCore;

/// <summary>
/// A character as the portal lists it; Class and Level are for display only.
/// </summary>
public sealed record LauncherCharacter(int Index, string Name, int Class, int Level);
