/*
 * Nine HUD slots: eight compass points clockwise from Top, then Center.
 */
namespace Shared.UiLayout;

public enum UiHudDiamondSlot
{
    Top,
    TopRight,
    Right,
    BottomRight,
    Bottom,
    BottomLeft,
    Left,
    TopLeft,
    Center,
}
