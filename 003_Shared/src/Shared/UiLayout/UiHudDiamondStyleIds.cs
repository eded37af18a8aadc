/*
 * Six lowercase string constants naming HUD diamond styles.
 */
namespace Shared.UiLayout;

public static class UiHudDiamondStyleIds
{
    public const string Split = "split";
    public const string Round = "round";
    public const string Hex = "hex";
    public const string Grid = "grid";
    /// <summary>
    /// Minimal and Split reuse strings also held by UiVitalGaugeStyleIds.
    /// </summary>
    public const string Minimal = "minimal";
    public const string Plain = "plain";
}
