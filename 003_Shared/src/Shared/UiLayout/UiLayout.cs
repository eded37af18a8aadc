/*
 * Immutable value types and enums for UI layout: cell rectangles, points, sizes, and options for
 * anchoring, docking, resizing and gauge shape; none of them holds behaviour.
 */
namespace Shared.UiLayout;

/// <summary>
/// Being a record struct, two cells with equal fields compare equal.
/// </summary>
public readonly record struct UiGridCellLayout(
    int Index,
    int X,
    int Y,
    int Width,
    int Height);

public readonly record struct UiPoint(int X, int Y);

public readonly record struct UiSize(int Width, int Height);

/// <summary>
/// None is the zero value, so an unassigned field of this enum reads as None.
/// </summary>
public enum UiAnchor
{
    None,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center
}

public enum UiDockMode
{
    None,
    Top,
    Right,
    Bottom,
    Left
}

public enum UiResizeMode
{
    None,
    Horizontal,
    Vertical,
    Both
}

public enum UiVitalGaugeType
{
    Globe,
    BarVertical,
    BarHorizontal
}
