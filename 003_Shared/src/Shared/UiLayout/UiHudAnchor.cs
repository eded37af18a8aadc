/*
 * Five HUD anchor positions; TopLeft is 0 and therefore the default value.
 */
namespace Shared.UiLayout;

public enum UiHudAnchor
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Center,
}
