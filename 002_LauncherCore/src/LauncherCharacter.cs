namespace LauncherCore;

/// <summary>
/// A character as the portal lists it; the class name and level are for display only.
/// </summary>
public sealed record LauncherCharacter(int Index, string Name, string Class, int Level);
