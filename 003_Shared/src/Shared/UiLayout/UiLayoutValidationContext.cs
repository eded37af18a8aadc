namespace Shared.UiLayout;

/// <summary>
/// The screen a layout is checked against. ScreenWidth and ScreenHeight must be at least 24, as the
/// validator's clamps require.
/// </summary>
public sealed class UiLayoutValidationContext
{
    public static UiLayoutValidationContext Default { get; } = new();

    public int ScreenWidth { get; init; } = 1024;
    public int ScreenHeight { get; init; } = 768;
    public int MinDialogWidth { get; init; } = 160;
    public int MinDialogHeight { get; init; } = 120;
    public int VisibleMargin { get; init; } = 24;
}

/// <summary>
/// The repaired document and one message per change the validator made.
/// </summary>
public sealed record UiLayoutValidationResult(UiLayoutDocument Document, IReadOnlyList<string> Messages);
