using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Shared.UiLayout;

// ─── Root document ─────────────────────────────────────────────────────

public class UiLayoutDocument
{
	/// <summary>
	/// Newly constructed documents stamp the current schema version; when a file omits the key, the
	/// deserializer keeps this initializer value, so a missing version reads as current rather than
	/// zero.
	/// </summary>
	public int SchemaVersion { get; set; } = UiLayoutSchemaVersion.Current;

	/// <summary>Optional metadata block describing the layout's author, in-game version, etc.</summary>
	public UiLayoutMetadata? Metadata { get; set; }

	/// <summary>Global theme tokens (fonts, accent colours). Components reference these by name.</summary>
	public UiTheme Theme { get; set; } = new();

	/// <summary>
	/// Initialized to empty so callers can iterate without a null check; an explicit JSON null
	/// still replaces it with null through the generated setter.
	/// </summary>
	public List<UiDialogLayout> Dialogs { get; set; } = [];
	/// <summary>
	/// Defaults to a fresh instance so a file without an Inventory key still yields the built-in
	/// grid values.
	/// </summary>
	public UiInventoryLayout Inventory { get; set; } = new();
	public UiPlayerGaugeLayout PlayerGauges { get; set; } = new();
	public UiHudLayout Hud { get; set; } = new();

	/// <summary>Optional. Per-channel RGB tint for in-game chat text.</summary>
	public UiChatColours? ChatColours { get; set; }

	/// <summary>
	/// Keys that match no property land here on read and are written back on save, so fields
	/// unknown to this build survive a round trip instead of being dropped.
	/// </summary>
	[JsonExtensionData]
	public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Author-side metadata block. Lives at the top level of the layout file
/// under the <c>"Metadata"</c> key. Surfaced verbatim in the Web tool's
/// info ribbon. v2 is name + version-string only; all fields optional.
/// </summary>
public class UiLayoutMetadata
{
	/// <summary>Name of the layout's author. Surfaced verbatim in the tool.</summary>
	public string? Author { get; set; }

	/// <summary>Author statement about which game or mod version this layout targets
	/// (e.g. <c>"0.6.1.28"</c>, <c>"any 0.7.x"</c>). Free-form, surfaced verbatim.</summary>
	public string? GameVersion { get; set; }

	/// <summary>
	/// Same round-trip catch-all as the root document, scoped to the metadata block.
	/// </summary>
	[JsonExtensionData]
	public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

// ─── Theme tokens ──────────────────────────────────────────────────────

/// <summary>
/// Theme tokens describing the author's intent for the layout.
/// Components on <see cref="PlacedComponent"/> reference these by string
/// name (the dictionary key) via their <c>Style</c> field; on load,
/// each component's resolved <see cref="ComponentStyle"/> is derived
/// from the dict by overlaying the named style + any inline overrides.
/// User overrides land in the same keys this dict uses, without
/// disturbing author intent.
/// </summary>
public class UiTheme
{
	/// <summary>
	/// The dictionary is seeded with the Default entry; if the JSON supplies a Styles object, the
	/// deserializer may replace this whole dictionary, so Default is present only when the file
	/// includes it or omits Styles entirely.
	/// </summary>
	public Dictionary<string, ComponentStyle> Styles { get; set; } = new()
	{
		[BuiltInStyles.Default] = new ComponentStyle(
			Font: BuiltInStyles.DefaultFont,
			TextScale: BuiltInStyles.DefaultTextScale,
			TextColour: UiColour.From(BuiltInStyles.DefaultTextColour),
			HighlightColour: UiColour.From(BuiltInStyles.DefaultHighlightColour)),
	};
}

/// <summary>
/// One slot in the resolved style. Every field is non-nullable here —
/// during sandbox-load resolve, missing fields inherit from
/// <see cref="BuiltInStyles.Default"/> (or from the actual MT engine default
/// when even Default is missing the field). The struct is fully resolved by
/// the time the renderer sees it.
/// </summary>
public readonly record struct ComponentStyle(
	string Font,
	float TextScale,
	UiColour TextColour,
	UiColour HighlightColour);

/// <summary>
/// Overrides applied at the placement level on top of the resolved style.
/// All fields optional; only the ones present replace the resolved value.
/// </summary>
public class UiComponentStyleOverride
{
	/// <summary>
	/// Null means "keep the resolved value"; a set value replaces it, so clearing an override means
	/// writing null, not an empty or zero value.
	/// </summary>
	public string? Font { get; set; }
	public float? TextScale { get; set; }
	public UiColour? TextColour { get; set; }
	public UiColour? HighlightColour { get; set; }
}

// ─── Dialogs ───────────────────────────────────────────────────────────

/// <summary>
/// A named dialog with a canvas size and a list of components placed
/// inside it. Dialogs are independent of the inventory; each can be
/// opened/closed by the game via the VM commands
/// <c>OpenDialog &lt;name&gt;</c> / <c>CloseDialog &lt;name&gt;</c>.
/// </summary>
public class UiDialogLayout : UiCanvasLayout
{
	/// <summary>
	/// Defaults to empty rather than null so lookups by name never meet a null key; uniqueness
	/// across the Dialogs list is not enforced here.
	/// </summary>
	public string Name { get; set; } = "";
}

/// <summary>
/// Inventory bag-grid layout. There is exactly one inventory layout per
/// document — it describes the bag chrome and slot grid, not the items
/// inside.
/// </summary>
public class UiInventoryLayout
{
	/// <summary>
	/// Defaults give 36 slots in 6 columns, i.e. 6 full rows; Columns sits inside the 5–10 range
	/// set by MinColumns and MaxColumns, but nothing here enforces that ordering.
	/// </summary>
	public int VisibleSlots { get; set; } = 36;
	public int Columns { get; set; } = 6;
	public int MinColumns { get; set; } = 5;
	public int MaxColumns { get; set; } = 10;
	/// <summary>
	/// Cell size and spacing share the slot constants, so a grid row spans Columns × CellWidth +
	/// (Columns − 1) × Spacing before Scale is applied.
	/// </summary>
	public int CellWidth { get; set; } = BuiltInDims.SlotDefaultSize;
	public int CellHeight { get; set; } = BuiltInDims.SlotDefaultSize;
	public int Spacing { get; set; } = BuiltInDims.SlotDefaultSpacing;
	public float Scale { get; set; } = BuiltInDims.InventoryDefaultScale;
	/// <summary>
	/// Default false; an absent key leaves locked expansion slots shown.
	/// </summary>
	public bool HideLockedExpansionSlots { get; set; }

	/// <summary>
	/// Round-trip catch-all for unknown inventory keys, matching the extension-data entry in the
	/// generated metadata.
	/// </summary>
	[JsonExtensionData]
	public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// Player-gauge layout. The gauged UI elements table on <c>vm.Player</c>
/// contains the same set of elements as the HUD pool — both capacity-style
/// (mana / stamina / oxygen) and level-style (role-play / hunger / voter)
/// bars come in via the gauges table. The PlayerGauges section lets the
/// author position each one individually within a shared canvas.
/// </summary>
public class UiPlayerGaugeLayout : UiCanvasLayout
{
}

/// <summary>
/// Optional rendering override for the in-game chat log. Each property is
/// <c>null</c> by default (= use game engine default); set an RGB colour
/// to tint that channel. Sent to the game via the
/// <c>hud chat-colours &lt;r&gt; &lt;g&gt; &lt;b&gt;</c> VM command (0-255
/// per channel). Applies to every subsequently-received <c>ShowChat</c>
/// message until it's re-sent.
/// </summary>
public class UiChatColours
{
	/// <summary>
	/// Each channel is independent; null leaves that channel at the engine default while others are
	/// tinted.
	/// </summary>
	public UiColour? Global { get; set; }
	public UiColour? Server { get; set; }
	public UiColour? Faction { get; set; }
	public UiColour? Local { get; set; }
	public UiColour? Private { get; set; }
}

// ─── HUD ───────────────────────────────────────────────────────────────

/// <summary>
/// The full HUD scene layout. Other HUD-related fields are added here
/// rather than scattered across multiple top-level sections.
/// </summary>
public class UiHudLayout : UiCanvasLayout
{
	/// <summary>
	/// Optional centre-screen crosshair backdrop, pasted behind every HUD element.
	/// Default is the stock 256×256 white-ish ring guide texture.
	/// </summary>
	public UiDefaultImageComponent Crosshair { get; set; } = new()
	{
		Id = "hud.crosshair",
		Img = BuiltInSprites.Crosshair,
		W = 256,
		H = 256,
		Anchor = "bottom-middle",
	};
}
