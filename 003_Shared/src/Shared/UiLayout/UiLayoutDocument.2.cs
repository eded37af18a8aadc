using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Shared.UiLayout;

/// <summary>
/// Document-root container for the HUD / UI layout JSON file. Replaces the
/// old per-section folder layout (one file per HUD button, gauge, etc.).
/// All sections share this envelope so colour themes, fonts, and opacity
/// are defined once and referenced by every part of the UI.
/// </summary>
public class UiLayoutDocument
{
    /// <summary>
    /// A file without this field keeps the initializer, so it reads as 1. It is written as
    /// "formatVersion" under the camel-case policy.
    /// </summary>
    public int FormatVersion { get; set; } = 1;

    /// <summary>
    /// A file that omits "theme" keeps this empty instance, so readers get a non-null theme unless
    /// the JSON sets it to null explicitly. Because it is non-null, the writer still emits it even
    /// when empty; the options skip only null values.
    /// </summary>
    public UiTheme Theme { get; set; } = new();

    /// <summary>Floating dialog definitions (Projectiles Manager, Data
    /// Viewer, Login, etc.).</summary>
    public Dictionary<string, UiDialogLayout> Dialogs { get; set; } = new();

    /// <summary>Inventory window skin — palette + per-cell tints,
    /// border widths, padding. Empty section omits cleanly.</summary>
    public UiInventoryLayout Inventory { get; set; } = new();

    /// <summary>Gump (server-driven UI) host skin. Missing section keeps
    /// the legacy wood-style gump chrome — admin gumps (GM panel, mute
    /// list, etc.) assume that teal-ochre palette and some widget
    /// textures aren't authored for other colour schemes.</summary>
    public UiGumpLayout Gump { get; set; } = new();

    /// <summary>One-off asset overrides — a few textures don't fit the dialog/pill pattern
    /// (e.g. mini-Codex cards/medallion). Keyed by asset name (e.g. "MiniCodexUi").</summary>
    public Dictionary<string, UiAssetLayout> Assets { get; set; } = new();

    /// <summary>
    /// Same defaulting as the other sections. An omitted "hud" yields an empty layout rather than
    /// null.
    /// </summary>
    public UiHudLayout Hud { get; set; } = new();

    /// <summary>4-slot loot-popup host. Slot-position keys ("0".."3")
    /// are written as JSON strings; source-gen serializes Dictionary
    /// with string keys automatically.</summary>
    public UiLootPopupLayout LootPopups { get; set; } = new();

    /// <summary>Collection Explorer browser frame + filter chips + lighting bar.</summary>
    public UiCollectionExplorerLayout CollectionExplorer { get; set; } = new();

    /// <summary>Character-creation flow chrome — left panel, portrait,
    /// tab strip, name slots, stat box, confirm/back buttons. Lets
    /// individual pieces be shifted / re-coloured / re-themed without
    /// touching the renderer.</summary>
    public UiCharCreationLayout CharCreation { get; set; } = new();

    /// <summary>Collection Explorer tooltip host — shadow + wash
    /// textures per author overlap plus optional scale tweaks.</summary>
    public UiTooltipLayout Tooltip { get; set; } = new();

    /// <summary>Cast-confirm modal skin — border, backdrop dim, title /
    /// body / button typography + colours. The paging arrows are the
    /// same four direction arrows the Journal pager uses (AllButtons
    /// section) so they stay in sync automatically.</summary>
    public UiDialogLayout CastConfirmDialog { get; set; } = new();
}
