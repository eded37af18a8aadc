/*
 * Three const gauge-style strings; const values are compiled into every referencing assembly.
 */
namespace Shared.UiLayout;

public static class UiGaugeStyleIds
{
    public const string ClassicBars = "classic-bars";
    public const string VerticalOrbs = "vertical-orbs";
    public const string CompactReadout = "compact-readout";
}
