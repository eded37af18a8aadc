/*
 * Four HUD stat bar kinds, numbered 0 for Health through 3 for Weight.
 */
namespace Shared.UiLayout;

public enum UiHudStatBarKind
{
    Health,
    Mana,
    Experience,
    Weight,
}
