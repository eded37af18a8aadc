using System.Text.Json;

namespace Shared.UiLayout;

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

public enum UiHudActionId
{
    CharacterStatus,
    Inventory,
    Spellbook,
    GameMenu,
    Mail,
    Shop,
    Group,
    Guild,
    Relationships,
    Help,
    Settings,
    History,
    DevTool
}

public enum UiHudStatBarKind
{
    Health,
    Mana,
    Experience,
    Weight
}

public enum UiHudDiamondSlot
{
    Center,
    Up,
    Right,
    Down,
    Left
}

/// <summary>
/// Root of a saved screen layout. Every section starts non-null, but a deserialised document can
/// still carry nulls, so the validator re-creates any missing section before reading it.
/// </summary>
public sealed class UiLayoutDocument
{
    /// <summary>
    /// The validator overwrites this with 1 on every pass, whatever was loaded.
    /// </summary>
    public int SchemaVersion { get; set; } = UiLayoutSchema.CurrentVersion;
    public UiLayoutMetadata Metadata { get; set; } = new();
    public UiTheme Theme { get; set; } = new();
    public List<UiDialogLayout> Dialogs { get; set; } = [];
    public UiInventoryLayout Inventory { get; set; } = new();
    public UiPlayerGaugeLayout PlayerGauges { get; set; } = new();
    public UiHudLayout Hud { get; set; } = new();
    public UiChatColours ChatColours { get; set; } = new();
}

/// <summary>
/// HUD section. Dictionaries built here ignore case in their keys. A dictionary replaced during
/// deserialisation, or re-created by the validator, uses the default comparer instead.
/// </summary>
public sealed class UiHudLayout
{
    public int Version { get; set; } = 1;
    /// <summary>
    /// The validator turns zero or a negative value into 16, then clamps to 4..64.
    /// </summary>
    public int GridSize { get; set; } = 16;
    public Dictionary<string, UiHudWidgetLayout> Widgets { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, UiHudVitalGaugeLayout> VitalGauges { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    public List<UiHudActionSlot> ActionLauncherSlots { get; set; } = [];
    public List<UiHudActionBarLayout> ActionBars { get; set; } = [];
    public List<UiHudActionBarSlot> ActionBarSlots { get; set; } = [];
    public List<UiHudStatBarLayout> StatBars { get; set; } = [];
    /// <summary>
    /// Starts with the five default diamond buttons, one for each UiHudDiamondSlot.
    /// </summary>
    public UiHudDiamondLayout MirStyleDiamond { get; set; } = new();
}

/// <summary>
/// Position of one HUD widget, keyed by id in UiHudLayout.Widgets. X and Y are kept within the
/// screen size minus 24 in each direction.
/// </summary>
public sealed class UiHudWidgetLayout
{
    public int X { get; set; }
    public int Y { get; set; }
    public int ZOrder { get; set; }
    public bool Locked { get; set; }
    public bool Visible { get; set; } = true;
    /// <summary>
    /// A zero or negative value is read as 1 before clamping to 0.25..1, so a saved 0 never hides
    /// the widget.
    /// </summary>
    public float Opacity { get; set; } = 1f;
    public string Source { get; set; } = "client-default";
    public float Scale { get; set; } = 1f;
    public string LayoutMode { get; set; } = "free";
    /// <summary>
    /// The three Layout* counts may be 0. They are clamped to 0..24, 0..8 and 0..64.
    /// </summary>
    public int LayoutColumns { get; set; }
    public int LayoutRows { get; set; }
    public int LayoutSlotSize { get; set; }
}

/// <summary>
/// A globe or bar gauge for one vital. With the "split" style, width, height and thickness are tied
/// together by a fixed ratio when validated.
/// </summary>
public sealed class UiHudVitalGaugeLayout
{
    public string Type { get; set; } = "globe";
    public string Style { get; set; } = "split";
    public int Width { get; set; } = 96;
    public int Height { get; set; } = 110;
    public int Thickness { get; set; } = 12;
    /// <summary>
    /// Colours in this file are four ints, ARGB, each 0..255. Any other length is replaced.
    /// </summary>
    public int[] Colour { get; set; } = [235, 205, 38, 40];
}

public sealed class UiHudActionSlot
{
    public UiHudActionId Action { get; set; } = UiHudActionId.Inventory;
}

/// <summary>
/// An action bar. Id must be unique across bars, ignoring case. Buttons may number at most
/// SlotCount.
/// </summary>
public sealed class UiHudActionBarLayout
{
    public string Id { get; set; } = "action_bar_1";
    public string Label { get; set; } = "Action Bar 1";
    public int X { get; set; }
    public int Y { get; set; }
    public bool Locked { get; set; }
    public bool Visible { get; set; } = true;
    public float Opacity { get; set; } = 1f;
    public float Scale { get; set; } = 1f;
    public int ZOrder { get; set; }
    /// <summary>
    /// Kept within 1..20. Columns is then kept within 1..SlotCount, so Columns never exceeds
    /// SlotCount.
    /// </summary>
    public int SlotCount { get; set; } = 8;
    public int Columns { get; set; } = 8;
    public List<UiHudActionBarButton> Buttons { get; set; } = [];
}

public sealed class UiHudActionBarButton
{
    /// <summary>
    /// Zero-based, clamped to 0..SlotCount-1 of the owning bar. Two buttons with the same index
    /// keep only the later one.
    /// </summary>
    public int SlotIndex { get; set; }
    public UiHudActionId Action { get; set; } = UiHudActionId.Inventory;
    public string ClientSlot { get; set; } = string.Empty;
    public bool UsePageLock { get; set; }
}

/// <summary>
/// Places an action on a bar by index. BarIndex and SlotIndex are clamped to existing bars, and
/// each BarIndex:SlotIndex pair is kept once.
/// </summary>
public sealed class UiHudActionBarSlot
{
    public int BarIndex { get; set; }
    public int SlotIndex { get; set; }
    public UiHudActionId Action { get; set; } = UiHudActionId.Inventory;
}

/// <summary>
/// Radial button cluster. After validation it holds exactly one button for each UiHudDiamondSlot.
/// </summary>
public sealed class UiHudDiamondLayout
{
    public string Style { get; set; } = "split";
    public int Size { get; set; } = 132;
    public int[] Colour { get; set; } = [235, 28, 42, 82];
    public bool SpellbookExpanded { get; set; }
    /// <summary>
    /// The validator accepts only 5 or 9. Values 6 to 8 drop to 5.
    /// </summary>
    public int ButtonCount { get; set; } = 5;
    /// <summary>
    /// Clamped to 1..3. Zero or a negative value becomes 3.
    /// </summary>
    public int SpellbookRows { get; set; } = 3;
    public List<UiHudDiamondButton> Buttons { get; set; } = DefaultButtons();

    /// <summary>
    /// Returns a new list on each call, so callers may add to it or edit it without touching
    /// another layout's buttons. The validator copies missing slots from this set.
    /// </summary>
    public static List<UiHudDiamondButton> DefaultButtons() =>
    [
        new() { Slot = UiHudDiamondSlot.Center, Action = UiHudActionId.GameMenu, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Up, Action = UiHudActionId.CharacterStatus, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Right, Action = UiHudActionId.Spellbook, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Down, Action = UiHudActionId.Inventory, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Left, Action = UiHudActionId.GameMenu, ActionMode = "page-cycle" }
    ];

    /// <summary>
    /// The same five slots as DefaultButtons, with a different action set. Center and Left still
    /// open the game menu, with Left in "page-cycle" mode.
    /// </summary>
    public List<UiHudDiamondButton> DefaultButtonsForActiveCount() =>
    [
        new() { Slot = UiHudDiamondSlot.Center, Action = UiHudActionId.GameMenu, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Up, Action = UiHudActionId.Settings, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Right, Action = UiHudActionId.Relationships, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Down, Action = UiHudActionId.Help, ActionMode = "toggle" },
        new() { Slot = UiHudDiamondSlot.Left, Action = UiHudActionId.GameMenu, ActionMode = "page-cycle" }
    ];
}

public sealed class UiHudDiamondButton
{
    public UiHudDiamondSlot Slot { get; set; } = UiHudDiamondSlot.Center;
    public UiHudActionId Action { get; set; } = UiHudActionId.Inventory;
    public string ActionMode { get; set; } = "toggle";
}

/// <summary>
/// A free-standing stat bar. Thickness defaults to Height when zero. Label, if blank, comes from
/// Kind.
/// </summary>
public sealed class UiHudStatBarLayout
{
    public string Id { get; set; } = "stat_bar_1";
    public string Label { get; set; } = "Stat Bar";
    public UiHudStatBarKind Kind { get; set; } = UiHudStatBarKind.Health;
    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; } = 220;
    public int Height { get; set; } = 30;
    public bool Vertical { get; set; }
    public int Thickness { get; set; } = 20;
    public string Style { get; set; } = "glass";
    public int[] Colour { get; set; } = [215, 205, 38, 40];
    public bool Locked { get; set; }
    public bool Visible { get; set; } = true;
    public float Opacity { get; set; } = 1f;
    public float Scale { get; set; } = 1f;
    public int ZOrder { get; set; }
}

/// <summary>
/// Descriptive data. Text fields are trimmed and cut to 80 characters, or 40 for Client.
/// </summary>
public sealed class UiLayoutMetadata
{
    public string Name { get; set; } = "Default DesktopGL Layout";
    public string Author { get; set; } = "GarlaDex";
    public string Client { get; set; } = "DesktopGL";
    /// <summary>
    /// Clamped to 320..16384 wide and 240..16384 high.
    /// </summary>
    public UiSize SourceResolution { get; set; } = new(1024, 768);
}

/// <summary>
/// Hue fields are degrees, 0..359. Alpha fields are 0..255. Scale is kept within 0.5..2 and dialog
/// opacity within 0.2..1.
/// </summary>
public sealed class UiTheme
{
    public float GlobalScale { get; set; } = 1f;
    public float DialogOpacity { get; set; } = 0.88f;
    public string FontName { get; set; } = "Microsoft Sans Serif";
    public float FontSize { get; set; } = 14f;
    public float BorderOpacity { get; set; } = 1f;
    public bool UseThemeTint { get; set; }
    public int InventoryBgHue { get; set; } = 175;
    public int InventoryCellHue { get; set; } = 168;
    public int InventoryBorderHue { get; set; } = 150;
    public int InventoryBgAlpha { get; set; } = 44;
    public int InventoryCellAlpha { get; set; } = 60;
    public int AccentHue { get; set; } = 42;
    public bool ClassicUiProfile { get; set; } = true;
}

/// <summary>
/// A saved dialog window. An entry with a blank Id is dropped. Anchor, Dock and ResizeMode must be
/// lower-case tokens from fixed sets, or they fall back to their defaults.
/// </summary>
public sealed class UiDialogLayout
{
    public string Id { get; set; } = string.Empty;
    public string Type { get; set; } = "dialog";
    public string Anchor { get; set; } = "top-left";
    public string Dock { get; set; } = "none";
    public string ResizeMode { get; set; } = "none";
    public bool Locked { get; set; }
    public bool CanClose { get; set; } = true;
    public bool CanMinimize { get; set; } = true;
    public bool Visible { get; set; } = true;
    public int ZOrder { get; set; }
    public float Opacity { get; set; } = 0.88f;
    public float Scale { get; set; } = 1f;
    public string Skin { get; set; } = "default";
    public UiPoint Position { get; set; } = new();
    public UiSize Size { get; set; } = new(320, 240);
    public UiTransform Transform { get; set; } = new();
    /// <summary>
    /// Free-form per-dialog settings kept as raw JSON and not checked here. Null becomes an empty
    /// map.
    /// </summary>
    public Dictionary<string, JsonElement> Options { get; set; } = [];
}

public sealed class UiPoint
{
    public UiPoint()
    {
    }

    public UiPoint(int x, int y)
    {
        X = x;
        Y = y;
    }

    public int X { get; set; }
    public int Y { get; set; }
}

public sealed class UiSize
{
    public UiSize()
    {
    }

    public UiSize(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public int Width { get; set; }
    public int Height { get; set; }
}

public sealed class UiTransform
{
    public float Mode { get; set; }
    /// <summary>
    /// Eight integers, passed through unchecked.
    /// </summary>
    public int[] Operation { get; set; } = [0, 0, 2, 0, 0, 2, 0, 0];
}

public sealed class UiInventoryLayout
{
    public bool Enabled { get; set; } = true;
    public int Page { get; set; }
    /// <summary>
    /// Kept within MinColumns..MaxColumns, which are themselves within 1..30.
    /// </summary>
    public int Columns { get; set; } = 6;
    public int MinColumns { get; set; } = 4;
    public int MaxColumns { get; set; } = 14;
    public int VisibleSlots { get; set; } = 30;
    public int CellWidth { get; set; } = 45;
    public int CellHeight { get; set; } = 36;
    public int Spacing { get; set; } = 1;
    public float Scale { get; set; } = 1f;
    public bool RandomPickupLayout { get; set; }
    public bool ShowSearch { get; set; } = true;
    public bool ShowQuickHotBar { get; set; } = true;
}

public sealed class UiPlayerGaugeLayout
{
    public bool Enabled { get; set; } = true;
    public string SelectedStyle { get; set; } = "vertical-orbs";
    /// <summary>
    /// The validator drops unknown or repeated names and always re-adds all three known styles.
    /// Editing this list cannot remove a style.
    /// </summary>
    public List<string> AvailableStyles { get; set; } =
    [
        "classic-bars",
        "vertical-orbs",
        "compact-readout"
    ];
}

public sealed class UiChatColours
{
    public int[] Background { get; set; } = [128, 0, 0, 0];
    public int[] HeaderBackground { get; set; } = [128, 0, 0, 0];
    public float GlobalFontSize { get; set; } = 10f;
    /// <summary>
    /// The key "Announcement" is assigned twice. With indexer syntax the later value replaces the
    /// earlier, so only the second entry is kept.
    /// </summary>
    public Dictionary<string, int[]> Fore { get; set; } = DefaultFore();
    public Dictionary<string, int[]> Back { get; set; } = new();

    private static Dictionary<string, int[]> DefaultFore() => new()
    {
        ["TextEntry"] = [255, 255, 255, 0],
        ["Text"] = [255, 255, 255, 0],
        ["Speaker"] = [255, 255, 0, 0],
        ["Connection"] = [255, 255, 255, 255],
        ["StatusMessage"] = [255, 255, 255, 0],
        ["StatusMessage2"] = [255, 255, 128, 0],
        ["Admin"] = [255, 255, 0, 255],
        ["Hint"] = [255, 0, 0, 255],
        ["Notify"] = [255, 0, 128, 255],
        ["System"] = [255, 255, 140, 0],
        ["Announcement"] = [255, 250, 250, 0],
        ["ItemSystem"] = [255, 255, 130, 0],
        ["GuildSystem"] = [255, 255, 130, 0],
        ["LegionSystem"] = [255, 255, 130, 0],
        ["FriendSystem"] = [255, 255, 130, 0],
        ["RelationshipSystem"] = [255, 255, 130, 0],
        ["HeroSystem"] = [255, 255, 130, 0],
        ["MentorSystem"] = [255, 255, 130, 0],
        ["UpgradeSystem"] = [255, 255, 130, 0],
        ["Announcement"] = [255, 255, 230, 0],
        ["LoveWhisper"] = [255, 255, 0, 255],
        ["Help"] = [255, 255, 0, 255],
        ["Danger"] = [255, 255, 0, 0]
    };
}
