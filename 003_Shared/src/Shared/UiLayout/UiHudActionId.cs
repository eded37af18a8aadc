/*
 * Lists HUD actions; None is set to -1, so Inventory is 0 and Ranking is 20.
 */
namespace Shared.UiLayout;

public enum UiHudActionId
{
    /// <summary>
    /// default(UiHudActionId) is Inventory, not None.
    /// </summary>
    None = -1,
    Inventory,
    Character,
    Skills,
    Quests,
    Options,
    UISetup,
    Chat,
    Keybinds,
    Menu,
    Shop,
    Friends,
    Guild,
    Group,
    BigMap,
    MiniMap,
    Mount,
    Fishing,
    Pet,
    Spellbook,
    Help,
    Ranking,
}
