using System.Text.Json;
using System.Text.Json.Serialization;

namespace Shared.UiLayout;

/// <summary>
/// Root of the saved layout JSON; unknown properties are kept in ExtensionData so they survive a
/// round trip.
/// Every section starts non-null, but a deserialised document can
/// still carry nulls, so the validator re-creates any missing section before reading it.
/// </summary>
public sealed class UiLayoutDocument
{
    /// <summary>
    /// The validator overwrites this with 1 on every pass, whatever was loaded.
    /// </summary>
    public int SchemaVersion { get; set; } = 1;
    public UiLayoutMetadata Metadata { get; set; } = new();
    public UiTheme Theme { get; set; } = new();
    public List<UiDialogLayout> Dialogs { get; set; } = new();
    public UiInventoryLayout Inventory { get; set; } = new();
    public UiPlayerGaugeLayout PlayerGauges { get; set; } = new();
    public UiHudLayout Hud { get; set; } = new();
    public UiChatColours ChatColours { get; set; } = new();

    /// <summary>
    /// Holds JSON properties no member claims, so a newer file loses nothing when an older build
    /// saves it.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Descriptive data. Text fields are trimmed and cut to 80 characters, or 40 for Client.
/// </summary>
public sealed class UiLayoutMetadata
{
    public string Name { get; set; } = "Default DesktopGL Layout";
    public string Author { get; set; } = "GarlaDex";
    /// <summary>
    /// Set when the object is built, so a file missing this field gets the load time instead.
    /// </summary>
    public DateTimeOffset CreatedUtc { get; set; } = DateTimeOffset.UtcNow;
    public string Client { get; set; } = "DesktopGL";
    /// <summary>
    /// Clamped to 320..16384 wide and 240..16384 high.
    /// </summary>
    public UiSize SourceResolution { get; set; } = new(1366, 768);

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Hue fields are degrees, 0..359. Alpha fields are 0..255. Scale is kept within 0.5..2 and dialog
/// opacity within 0.2..1.
/// </summary>
public sealed class UiTheme
{
    public float GlobalScale { get; set; } = 1.0f;
    public float DialogOpacity { get; set; } = 1.0f;
    public string FontName { get; set; } = "Microsoft Sans Serif";
    public float FontSize { get; set; } = 8.0f;
    public float BorderOpacity { get; set; } = 0.85f;
    public int InventoryBgHue { get; set; } = 220;
    public int InventoryCellHue { get; set; } = 210;
    public int InventoryBorderHue { get; set; } = 45;
    public int InventoryBgAlpha { get; set; } = 155;
    public int InventoryCellAlpha { get; set; } = 110;
    public int AccentHue { get; set; } = 45;

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Id is empty by default, so callers must set it before a dialog can be looked up.
/// A saved dialog window. An entry with a blank Id is dropped. Anchor, Dock and ResizeMode must be
/// lower-case tokens from fixed sets, or they fall back to their defaults.
/// </summary>
public sealed class UiDialogLayout
{
    public string Id { get; set; } = string.Empty;
    public string Type { get; set; } = "dialog";
    public UiPoint Position { get; set; }
    public UiSize Size { get; set; } = new(160, 120);
    public string Anchor { get; set; } = "top-left";
    public string Dock { get; set; } = "none";
    public string ResizeMode { get; set; } = "none";
    public float Opacity { get; set; } = 1.0f;
    public float Scale { get; set; } = 1.0f;
    /// <summary>
    /// Visible, Locked and ShowTitleBar default to false here, unlike HUD widgets, which start
    /// visible.
    /// </summary>
    public bool Visible { get; set; }
    public bool Locked { get; set; }
    public bool ShowTitleBar { get; set; }
    public int ZOrder { get; set; }
    /// <summary>
    /// Per-dialog options are kept as raw JSON, so each dialog type parses only its own keys.
    /// Null becomes an empty map.
    /// </summary>
    public Dictionary<string, JsonElement> Options { get; set; } = new();

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Mirrors the grid request fields but defaults to 8 columns rather than 6; no padding or header is
/// stored, so these come from the request defaults.
/// </summary>
public sealed class UiInventoryLayout
{
    public int VisibleSlots { get; set; } = 60;
    /// <summary>
    /// Kept within MinColumns..MaxColumns, which are themselves within 1..30.
    /// </summary>
    public int Columns { get; set; } = 8;
    public int MinColumns { get; set; } = 3;
    public int MaxColumns { get; set; } = 15;
    public int CellWidth { get; set; } = 36;
    public int CellHeight { get; set; } = 32;
    public int Spacing { get; set; } = 1;
    public float Scale { get; set; } = 1.0f;
    public bool HideLockedExpansionSlots { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

public sealed class UiPlayerGaugeLayout
{
    /// <summary>
    /// Both are nullable; null means no style choice was saved.
    /// </summary>
    public string? SelectedStyle { get; set; }
    /// <summary>
    /// The validator drops unknown or repeated names and always re-adds all three known styles.
    /// Editing this list cannot remove a style.
    /// </summary>
    public List<string>? AvailableStyles { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Not sealed, and the derived bars add fields, yet Widgets stores this base type, so only base
/// fields round-trip there.
/// Position of one HUD widget, keyed by id in UiHudLayout.Widgets. X and Y are kept within the
/// screen size minus 24 in each direction.
/// </summary>
public class UiHudWidgetLayout
{
    public int X { get; set; }
    public int Y { get; set; }
    /// <summary>
    /// The three Layout* counts may be 0. They are clamped to 0..24, 0..8 and 0..64.
    /// </summary>
    public int LayoutColumns { get; set; }
    public int LayoutRows { get; set; }
    public int LayoutSlotSize { get; set; }
    public UiHudAnchor Anchor { get; set; } = UiHudAnchor.TopLeft;
    public float Scale { get; set; } = 1.0f;
    /// <summary>
    /// A zero or negative value is read as 1 before clamping to 0.25..1, so a saved 0 never hides
    /// the widget.
    /// </summary>
    public float Opacity { get; set; } = 1.0f;
    public bool Visible { get; set; } = true;
}

public sealed class UiHudActionSlot
{
    public UiHudActionId Action { get; set; } = UiHudActionId.None;
}

/// <summary>
/// One entry per assigned slot, keyed by bar and slot index; empty slots use None.
/// Places an action on a bar by index. BarIndex and SlotIndex are clamped to existing bars, and
/// each BarIndex:SlotIndex pair is kept once.
/// </summary>
public sealed class UiHudActionBarSlot
{
    public int BarIndex { get; set; }
    public int SlotIndex { get; set; }
    public UiHudActionId Action { get; set; } = UiHudActionId.None;
}

public sealed class UiHudActionBarButton
{
    /// <summary>
    /// Zero-based, clamped to 0..SlotCount-1 of the owning bar. Two buttons with the same index
    /// keep only the later one.
    /// </summary>
    public int SlotIndex { get; set; }
    public UiHudActionId Action { get; set; } = UiHudActionId.None;
}

/// <summary>
/// An action bar. Id must be unique across bars, ignoring case. Buttons may number at most
/// SlotCount.
/// </summary>
public sealed class UiHudActionBarLayout : UiHudWidgetLayout
{
    public string Id { get; set; } = string.Empty;
    public string Label { get; set; } = "Action Bar";
    /// <summary>
    /// Kept within 1..20. Columns is then kept within 1..SlotCount, so Columns never exceeds
    /// SlotCount.
    /// </summary>
    public int SlotCount { get; set; } = 8;
    public int Columns { get; set; } = 8;
    public List<UiHudActionBarButton> Buttons { get; set; } = new();
}

/// <summary>
/// A free-standing stat bar. Thickness defaults to Height when zero. Label, if blank, comes from
/// Kind.
/// </summary>
public sealed class UiHudStatBarLayout : UiHudWidgetLayout
{
    public string Id { get; set; } = string.Empty;
    public string Label { get; set; } = "Health Bar";
    public UiHudStatBarKind Kind { get; set; } = UiHudStatBarKind.Health;
    public int Width { get; set; } = 220;
    public int Height { get; set; } = 30;
    public int Thickness { get; set; } = 30;
    public string Style { get; set; } = "glass";
    /// <summary>
    /// Null when no colour override is saved.
    /// </summary>
    public int[]? Colour { get; set; }
}

public sealed class UiHudDiamondButton
{
    public UiHudDiamondSlot Slot { get; set; } = UiHudDiamondSlot.Top;
    public UiHudActionId Action { get; set; } = UiHudActionId.None;
}

public sealed class UiHudDiamondLayout
{
    public string Style { get; set; } = "split";
    public bool ShowButtons { get; set; } = true;
    public bool ShowName { get; set; } = true;
    public bool ShowLevel { get; set; } = true;
    public bool ShowClassMark { get; set; }
    /// <summary>
    /// Matches the nine default buttons, one per diamond slot, centre included.
    /// The validator accepts only 5 or 9. Values 6 to 8 drop to 5.
    /// </summary>
    public int ButtonCount { get; set; } = 9;
    public int Size { get; set; } = 132;
    /// <summary>
    /// Clamped to 1..3. Zero or a negative value becomes 3.
    /// </summary>
    public int SpellbookRows { get; set; } = 3;
    /// <summary>
    /// Four channel values; their order is set by whoever reads them.
    /// </summary>
    public int[] Colour { get; set; } = new[] { 235, 28, 42, 82 };
    /// <summary>
    /// Each new instance gets its own list, so edits never leak between layouts.
    /// </summary>
    public List<UiHudDiamondButton> Buttons { get; set; } = DefaultButtons();

    /// <summary>
    /// Returns a new list on each call, so callers may add to it or edit it without touching
    /// another layout's buttons. The validator copies missing slots from this set.
    /// </summary>
    public static List<UiHudDiamondButton> DefaultButtons()
    {
        return new List<UiHudDiamondButton>
        {
            new() { Slot = UiHudDiamondSlot.Top, Action = UiHudActionId.Inventory },
            new() { Slot = UiHudDiamondSlot.TopRight, Action = UiHudActionId.Shop },
            new() { Slot = UiHudDiamondSlot.Right, Action = UiHudActionId.Skills },
            new() { Slot = UiHudDiamondSlot.BottomRight, Action = UiHudActionId.Character },
            new() { Slot = UiHudDiamondSlot.Bottom, Action = UiHudActionId.UISetup },
            new() { Slot = UiHudDiamondSlot.BottomLeft, Action = UiHudActionId.Quests },
            new() { Slot = UiHudDiamondSlot.Left, Action = UiHudActionId.Chat },
            new() { Slot = UiHudDiamondSlot.TopLeft, Action = UiHudActionId.Spellbook },
            new() { Slot = UiHudDiamondSlot.Center, Action = UiHudActionId.Menu }
        };
    }
}

/// <summary>
/// A globe or bar gauge for one vital. With the "split" style, width, height and thickness are tied
/// together by a fixed ratio when validated.
/// </summary>
public sealed class UiHudVitalGaugeLayout
{
    public string Type { get; set; } = "globe";
    public string Style { get; set; } = "crystal";
    public int Width { get; set; } = 86;
    public int Height { get; set; } = 86;
    public int Thickness { get; set; } = 12;
    /// <summary>
    /// Colours in this file are four ints, ARGB, each 0..255. Any other length is replaced.
    /// </summary>
    public int[]? Colour { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

public sealed class UiHudLayout
{
    public int Version { get; set; } = 1;
    public bool EditMode { get; set; }
    /// <summary>
    /// The validator turns zero or a negative value into 16, then clamps to 4..64.
    /// </summary>
    public int GridSize { get; set; } = 16;
    public bool SnapToGrid { get; set; } = true;
    public bool SnapToEdges { get; set; } = true;
    /// <summary>
    /// Keyed by widget name; string lookups are case-sensitive by default.
    /// </summary>
    public Dictionary<string, UiHudWidgetLayout> Widgets { get; set; } = new();
    public Dictionary<string, UiHudVitalGaugeLayout> VitalGauges { get; set; } = new();
    public List<UiHudActionSlot> ActionLauncherSlots { get; set; } = new();
    public List<UiHudActionBarLayout> ActionBars { get; set; } = new();
    public List<UiHudActionBarSlot> ActionBarSlots { get; set; } = new();
    public List<UiHudStatBarLayout> StatBars { get; set; } = new();
    public UiHudDiamondLayout MirStyleDiamond { get; set; } = new();

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

public sealed class UiChatColours
{
    /// <summary>
    /// Four channel values each, in the same order as the other colour arrays.
    /// </summary>
    public int[] Background { get; set; } = { 0, 10, 10, 30 };
    public int[] HeaderBackground { get; set; } = { 210, 10, 10, 30 };
    public float GlobalFontSize { get; set; } = 8f;
    /// <summary>
    /// Per-channel colour overrides keyed by name; empty means none are set.
    /// </summary>
    public Dictionary<string, int[]> Fore { get; set; } = new();
    public Dictionary<string, int[]> Back { get; set; } = new();

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Fallback values for building a fresh layout; its fields match UiTheme and UiInventoryLayout
/// defaults and should be kept in step.
/// </summary>
public sealed class UiLayoutDefaults
{
    public int ScreenWidth { get; set; } = 1366;
    public int ScreenHeight { get; set; } = 768;
    public string FontName { get; set; } = "Microsoft Sans Serif";
    public float FontSize { get; set; } = 8f;

    /// <summary>
    /// Matches the 8-column inventory default, not the 6 in the grid request.
    /// </summary>
    public int InventoryColumns { get; set; } = 8;
    public bool InventoryHideExpansion { get; set; }
    public bool InventoryExpansion1 { get; set; }
    public bool InventoryExpansion2 { get; set; }
    public int InventoryBgHue { get; set; } = 220;
    public int InventoryCellHue { get; set; } = 210;
    public int InventoryBorderHue { get; set; } = 45;
    public int InventoryBgAlpha { get; set; } = 155;
    public int InventoryCellAlpha { get; set; } = 110;
    public UiChatColours ChatColours { get; set; } = new();
    public List<UiDialogLayout> Dialogs { get; set; } = new();
}
