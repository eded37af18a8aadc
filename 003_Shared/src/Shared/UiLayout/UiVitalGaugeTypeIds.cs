/*
 * Three gauge type strings: one globe and two bar orientations.
 */
namespace Shared.UiLayout;

public static class UiVitalGaugeTypeIds
{
    public const string Globe = "globe";
    public const string BarVertical = "bar-vertical";
    public const string BarHorizontal = "bar-horizontal";
}
