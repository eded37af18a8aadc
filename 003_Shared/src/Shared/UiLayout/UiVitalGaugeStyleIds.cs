/*
 * Seven lowercase string constants naming vital gauge styles.
 */
namespace Shared.UiLayout;

public static class UiVitalGaugeStyleIds
{
    public const string Crystal = "crystal";
    public const string Ornate = "ornate";
    public const string Glass = "glass";
    /// <summary>
    /// Shares "minimal" with UiHudDiamondStyleIds, as Split shares "split", so a stored value alone
    /// does not show which set it came from.
    /// </summary>
    public const string Minimal = "minimal";
    public const string Segmented = "segmented";
    public const string Runed = "runed";
    public const string Split = "split";
}
