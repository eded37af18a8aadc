/*
 * Normalizes a UI layout document in place: it fills null sections with fresh objects, trims text,
 * clamps numbers into fixed or screen-relative ranges, replaces unknown tokens with fallbacks,
 * caps list sizes and drops blank or duplicate entries. ValidateAndClamp is the only public entry
 * point and calls one private validator per section. Each validator appends a short note to a
 * shared message list for most changes, but some defaults are applied without a note. The HUD pass
 * depends on call order: missing vital gauges are inserted before all gauges are validated, and
 * action bars are repaired before the slots that index into them.
 */
namespace Shared.UiLayout;

public static class UiLayoutValidator
{
    /// <summary>
    /// Allowed dialog anchors. ValidateToken trims and lowercases input before looking it up, so "
    /// Top-Left " is accepted as "top-left".
    /// </summary>
    private static readonly HashSet<string> ValidAnchors = new(StringComparer.OrdinalIgnoreCase)
    {
        "none", "top-left", "top-right", "bottom-left", "bottom-right", "center"
    };

    private static readonly HashSet<string> ValidDocks = new(StringComparer.OrdinalIgnoreCase)
    {
        "none", "top", "right", "bottom", "left"
    };

    private static readonly HashSet<string> ValidResizeModes = new(StringComparer.OrdinalIgnoreCase)
    {
        "none", "horizontal", "vertical", "both"
    };

    private static readonly HashSet<string> ValidVitalGaugeTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "globe",
        "bar-vertical",
        "bar-horizontal"
    };

    /// <summary>
    /// Shared by vital gauges and stat bars. ValidateStatBars checks its Style against this same
    /// set, with "glass" as the fallback.
    /// </summary>
    private static readonly HashSet<string> ValidVitalGaugeStyles = new(StringComparer.OrdinalIgnoreCase)
    {
        "crystal",
        "ornate",
        "glass",
        "minimal",
        "segmented",
        "runed",
        "split"
    };

    private static readonly HashSet<string> ValidDiamondStyles = new(StringComparer.OrdinalIgnoreCase)
    {
        "split",
        "round",
        "hex",
        "grid",
        "minimal",
        "plain"
    };

    /// <summary>
    /// Mutates the given document, or a fresh default when it is null, and returns that same
    /// instance with the collected messages. A null context falls back to
    /// UiLayoutValidationContext.Default, so the screen-relative bounds used later always have a
    /// source.
    /// </summary>
    public static UiLayoutValidationResult ValidateAndClamp(UiLayoutDocument document, UiLayoutValidationContext? context)
    {
        context ??= UiLayoutValidationContext.Default;
        var messages = new List<string>();
        document ??= UiLayoutSerializer.CreateDefault();
        // The schema version is forced rather than checked, so every returned document reports
        // version 1.
        document.SchemaVersion = 1;
        // Every section is made non-null before any validator runs, so the validators can
        // dereference their argument without checks.
        document.Metadata ??= new UiLayoutMetadata();
        document.Theme ??= new UiTheme();
        document.Dialogs ??= [];
        document.Inventory ??= new UiInventoryLayout();
        document.PlayerGauges ??= new UiPlayerGaugeLayout();
        document.Hud ??= new UiHudLayout();
        document.ChatColours ??= new UiChatColours();

        document.Metadata.Name = CleanText(document.Metadata.Name, "Default DesktopGL Layout", 80);
        document.Metadata.Author = CleanText(document.Metadata.Author, "GarlaDex", 80);
        document.Metadata.Client = CleanText(document.Metadata.Client, "DesktopGL", 40);
        // The source resolution is rebuilt from clamped parts. A width of 100 becomes 320 and adds
        // "metadata.sourceResolution.width was clamped."
        document.Metadata.SourceResolution = new UiSize(
            ClampInt(document.Metadata.SourceResolution.Width, 320, 16384, messages, "metadata.sourceResolution.width"),
            ClampInt(document.Metadata.SourceResolution.Height, 240, 16384, messages, "metadata.sourceResolution.height"));

        ValidateTheme(document.Theme, messages);
        ValidateInventory(document.Inventory, messages);
        ValidateGauges(document.PlayerGauges, messages);
        ValidateHud(document.Hud, context, messages);
        ValidateChatColours(document.ChatColours, messages);
        ValidateDialogs(document.Dialogs, context, messages);

        return new UiLayoutValidationResult(document, messages);
    }

    /// <summary>
    /// Scales and opacities are clamped as floats. Hues are clamped to 0–359 and alphas to 0–255. A
    /// NaN or infinite float is reset to its range minimum by ClampFloat.
    /// </summary>
    private static void ValidateTheme(UiTheme theme, List<string> messages)
    {
        theme.GlobalScale = ClampFloat(theme.GlobalScale, 0.5f, 2.0f, messages, "theme.globalScale");
        theme.DialogOpacity = ClampFloat(theme.DialogOpacity, 0.20f, 1.0f, messages, "theme.dialogOpacity");
        theme.FontName = CleanText(theme.FontName, "Microsoft Sans Serif", 80);
        theme.FontSize = ClampFloat(theme.FontSize, 6f, 32f, messages, "theme.fontSize");
        theme.BorderOpacity = ClampFloat(theme.BorderOpacity, 0f, 1f, messages, "theme.borderOpacity");
        theme.InventoryBgHue = ClampInt(theme.InventoryBgHue, 0, 359, messages, "theme.inventoryBgHue");
        theme.InventoryCellHue = ClampInt(theme.InventoryCellHue, 0, 359, messages, "theme.inventoryCellHue");
        theme.InventoryBorderHue = ClampInt(theme.InventoryBorderHue, 0, 359, messages, "theme.inventoryBorderHue");
        theme.InventoryBgAlpha = ClampInt(theme.InventoryBgAlpha, 0, 255, messages, "theme.inventoryBgAlpha");
        theme.InventoryCellAlpha = ClampInt(theme.InventoryCellAlpha, 0, 255, messages, "theme.inventoryCellAlpha");
        theme.AccentHue = ClampInt(theme.AccentHue, 0, 359, messages, "theme.accentHue");
    }

    /// <summary>
    /// The order is required: MinColumns is settled first and becomes the floor for MaxColumns, and
    /// both then bound Columns. For example, min 10, max 4 and columns 2 give max 10 and columns
    /// 10, so Min ≤ Columns ≤ Max always holds afterwards.
    /// </summary>
    private static void ValidateInventory(UiInventoryLayout inventory, List<string> messages)
    {
        inventory.MinColumns = ClampInt(inventory.MinColumns, 1, 30, messages, "inventory.minColumns");
        inventory.MaxColumns = ClampInt(inventory.MaxColumns, inventory.MinColumns, 30, messages, "inventory.maxColumns");
        inventory.Columns = ClampInt(inventory.Columns, inventory.MinColumns, inventory.MaxColumns, messages, "inventory.columns");
        inventory.VisibleSlots = ClampInt(inventory.VisibleSlots, 1, 60, messages, "inventory.visibleSlots");
        inventory.CellWidth = ClampInt(inventory.CellWidth, 12, 96, messages, "inventory.cellWidth");
        inventory.CellHeight = ClampInt(inventory.CellHeight, 12, 96, messages, "inventory.cellHeight");
        inventory.Spacing = ClampInt(inventory.Spacing, 0, 24, messages, "inventory.spacing");
        inventory.Scale = ClampFloat(inventory.Scale, 0.5f, 2.0f, messages, "inventory.scale");
    }

    /// <summary>
    /// Unknown styles are dropped and case-insensitive duplicates removed. Any known style not yet
    /// listed is then appended. The result keeps the document's ordering for styles it already
    /// listed and always contains all three known styles.
    /// </summary>
    private static void ValidateGauges(UiPlayerGaugeLayout gauges, List<string> messages)
    {
        gauges.AvailableStyles ??= [];
        string[] known =
        {
            "classic-bars",
            "vertical-orbs",
            "compact-readout"
        };

        gauges.AvailableStyles = gauges.AvailableStyles
            .Where(s => known.Contains(s, StringComparer.OrdinalIgnoreCase))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        foreach (string style in known)
        {
            if (!gauges.AvailableStyles.Contains(style, StringComparer.OrdinalIgnoreCase))
            {
                gauges.AvailableStyles.Add(style);
            }
        }

        // A null or unlisted SelectedStyle fails this case-insensitive lookup and is reset to
        // "vertical-orbs".
        if (!gauges.AvailableStyles.Contains(gauges.SelectedStyle, StringComparer.OrdinalIgnoreCase))
        {
            messages.Add("playerGauges.selectedStyle was unknown and reset.");
            gauges.SelectedStyle = "vertical-orbs";
        }
    }

    private static void ValidateHud(UiHudLayout hud, UiLayoutValidationContext context, List<string> messages)
    {
        // The version is only floored at 1. A grid size of zero or less becomes 16 without a
        // message, and any other value is clamped to 4–64.
        hud.Version = Math.Max(1, hud.Version);
        hud.GridSize = ClampInt(hud.GridSize <= 0 ? 16 : hud.GridSize, 4, 64, messages, "hud.gridSize");
        hud.Widgets ??= new Dictionary<string, UiHudWidgetLayout>();
        hud.VitalGauges ??= new Dictionary<string, UiHudVitalGaugeLayout>();
        hud.ActionLauncherSlots ??= [];
        hud.ActionBars ??= [];
        hud.ActionBarSlots ??= [];
        hud.StatBars ??= [];
        hud.MirStyleDiamond ??= new UiHudDiamondLayout();
        // The dictionary's enumeration order decides which keys count as the first 128 and are
        // kept. Keys are snapshotted with ToList because entries are removed while iterating.
        if (hud.Widgets.Count > 128)
        {
            messages.Add("hud.widgets exceeded 128 entries and was truncated.");
            foreach (string key in hud.Widgets.Keys.Skip(128).ToList())
            {
                hud.Widgets.Remove(key);
            }
        }

        // The key list is a snapshot, because entries may be removed and re-added under cleaned
        // keys inside the loop.
        foreach (string id in hud.Widgets.Keys.ToList())
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                hud.Widgets.Remove(id);
                continue;
            }

            // Keys are trimmed and cut to 80 characters. A key with surrounding spaces is
            // re-stored under its trimmed form, and the original key is removed below.
            string cleanId = CleanText(id, string.Empty, 80);
            // A null value gets a fresh widget layout, which is then clamped and stored like any
            // other.
            UiHudWidgetLayout widget = hud.Widgets[id] ?? new UiHudWidgetLayout();
            // X and Y may go negative. The bounds allow offsets of up to the screen size minus 24
            // pixels in either direction. For example, with a screen width of 1280, X is kept
            // within −1256 to 1256.
            widget.X = ClampInt(widget.X, 24 - context.ScreenWidth, context.ScreenWidth - 24, messages, $"hud.widgets.{cleanId}.x");
            widget.Y = ClampInt(widget.Y, 24 - context.ScreenHeight, context.ScreenHeight - 24, messages, $"hud.widgets.{cleanId}.y");
            widget.LayoutColumns = ClampInt(widget.LayoutColumns, 0, 24, messages, $"hud.widgets.{cleanId}.layoutColumns");
            widget.LayoutRows = ClampInt(widget.LayoutRows, 0, 8, messages, $"hud.widgets.{cleanId}.layoutRows");
            widget.LayoutSlotSize = ClampInt(widget.LayoutSlotSize, 0, 64, messages, $"hud.widgets.{cleanId}.layoutSlotSize");
            // A scale or opacity of zero or below is treated as unset and replaced by 1 before
            // clamping, so no message is produced for it.
            widget.Scale = ClampFloat(widget.Scale <= 0 ? 1f : widget.Scale, 0.5f, 2f, messages, $"hud.widgets.{cleanId}.scale");
            widget.Opacity = ClampFloat(widget.Opacity <= 0f ? 1f : widget.Opacity, 0.25f, 1f, messages, $"hud.widgets.{cleanId}.opacity");

            if (!string.Equals(cleanId, id, StringComparison.Ordinal))
            {
                hud.Widgets.Remove(id);
            }

            // This writes the clamped widget back, which also replaces a null entry with the new
            // instance.
            hud.Widgets[cleanId] = widget;
        }

        // More than 12 launcher slots are cut to 12. An empty list gets a single Inventory slot,
        // so the launcher always has at least one entry.
        if (hud.ActionLauncherSlots.Count > 12)
        {
            messages.Add("hud.actionLauncherSlots exceeded 12 entries and was truncated.");
            hud.ActionLauncherSlots.RemoveRange(12, hud.ActionLauncherSlots.Count - 12);
        }

        if (hud.ActionLauncherSlots.Count == 0)
        {
            hud.ActionLauncherSlots.Add(new UiHudActionSlot { Action = UiHudActionId.Inventory });
        }

        // Missing health and mana gauges are inserted before ValidateVitalGauges runs, so the
        // defaults also pass through clamping and the split-aspect lock.
        EnsureVitalGauge(hud, "health_globe", [235, 205, 38, 40], messages);
        EnsureVitalGauge(hud, "mana_globe", [235, 34, 92, 220], messages);
        ValidateVitalGauges(hud.VitalGauges, messages);
        // Action bars must be repaired first: ValidateActionBarSlots sums their SlotCount and
        // indexes bars by BarIndex, which relies on null bars having been replaced and slot counts
        // already being in range.
        ValidateActionBars(hud.ActionBars, context, messages);
        ValidateActionBarSlots(hud.ActionBars, hud.ActionBarSlots, messages);
        ValidateStatBars(hud.StatBars, context, messages);
        ValidateDiamond(hud.MirStyleDiamond, messages);
    }

    private static void ValidateDiamond(UiHudDiamondLayout diamond, List<string> messages)
    {
        // A size of zero or less defaults to 132 and is then clamped to 64–180. A null colour gets
        // a default before its channels are clamped.
        diamond.Style = ValidateToken(diamond.Style, ValidDiamondStyles, "split", messages, "hud.mirStyleDiamond.style");
        diamond.Size = ClampInt(diamond.Size <= 0 ? 132 : diamond.Size, 64, 180, messages, "hud.mirStyleDiamond.size");
        diamond.Colour = ClampColour(diamond.Colour ?? [235, 28, 42, 82], messages, "hud.mirStyleDiamond.colour");
        diamond.ButtonCount = ClampInt(diamond.ButtonCount <= 0 ? 5 : diamond.ButtonCount, 5, 9, messages, "hud.mirStyleDiamond.buttonCount");
        // After clamping to 5–9, the count snaps to one of two values without a message: 9 stays
        // 9, while 6, 7 or 8 become 5.
        diamond.ButtonCount = diamond.ButtonCount >= 9 ? 9 : 5;
        diamond.SpellbookRows = ClampInt(diamond.SpellbookRows <= 0 ? 3 : diamond.SpellbookRows, 1, 3, messages, "hud.mirStyleDiamond.spellbookRows");
        diamond.Buttons ??= UiHudDiamondLayout.DefaultButtons();
        // The cap of 9 is applied before missing slots are filled in from the defaults below.
        if (diamond.Buttons.Count > 9)
        {
            messages.Add("hud.mirStyleDiamond.buttons exceeded 9 entries and was truncated.");
            diamond.Buttons.RemoveRange(9, diamond.Buttons.Count - 9);
        }

        var seen = new HashSet<UiHudDiamondSlot>();
        // For every defined diamond slot, the first non-null button for that slot is used. If
        // there is none, the matching button from DefaultButtons is appended. An undefined Action
        // on the chosen button is reset to Inventory.
        foreach (UiHudDiamondSlot slot in Enum.GetValues<UiHudDiamondSlot>())
        {
            UiHudDiamondButton? button = diamond.Buttons.FirstOrDefault(b => b != null && b.Slot == slot);
            if (button == null)
            {
                button = UiHudDiamondLayout.DefaultButtons().First(b => b.Slot == slot);
                diamond.Buttons.Add(button);
                messages.Add($"hud.mirStyleDiamond.buttons.{slot} was missing and defaulted.");
            }

            if (!Enum.IsDefined(typeof(UiHudActionId), button.Action))
            {
                button.Action = UiHudActionId.Inventory;
                messages.Add($"hud.mirStyleDiamond.buttons.{slot}.action was unknown and reset.");
            }

            seen.Add(slot);
        }

        // The seen set holds every defined slot, so this removes null entries and buttons whose
        // Slot is not a defined enum value.
        diamond.Buttons.RemoveAll(b => b == null || !seen.Contains(b.Slot));
    }

    /// <summary>
    /// Only inserts when the id is absent. An existing entry, even one with a null value, is left
    /// for ValidateVitalGauges to repair. The default is 96 wide and 110 high, which matches the
    /// split globe ratio: 96 × 242 / 212 rounds to 110.
    /// </summary>
    private static void EnsureVitalGauge(UiHudLayout hud, string id, int[] colour, List<string> messages)
    {
        if (hud.VitalGauges.ContainsKey(id)) return;
        hud.VitalGauges[id] = new UiHudVitalGaugeLayout
        {
            Type = "globe",
            Style = "split",
            Width = 96,
            Height = 110,
            Thickness = 12,
            Colour = colour
        };
        messages.Add($"hud.vitalGauges.{id} was missing and defaulted.");
    }

    /// <summary>
    /// Like the widget loop, this snapshots keys, drops blank ones, and re-stores each gauge under
    /// its trimmed, 80-character key. A null gauge is replaced with a fresh one.
    /// </summary>
    private static void ValidateVitalGauges(Dictionary<string, UiHudVitalGaugeLayout> gauges, List<string> messages)
    {
        foreach (string id in gauges.Keys.ToList())
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                gauges.Remove(id);
                continue;
            }

            string cleanId = CleanText(id, string.Empty, 80);
            UiHudVitalGaugeLayout gauge = gauges[id] ?? new UiHudVitalGaugeLayout();
            gauge.Type = ValidateToken(gauge.Type, ValidVitalGaugeTypes, "globe", messages, $"hud.vitalGauges.{cleanId}.type");
            gauge.Style = ValidateToken(gauge.Style, ValidVitalGaugeStyles, "split", messages, $"hud.vitalGauges.{cleanId}.style");
            // A width or height of zero or below becomes 86, and a thickness of zero or below
            // becomes 12, before clamping. The split lock then runs on these clamped values.
            gauge.Width = ClampInt(gauge.Width <= 0 ? 86 : gauge.Width, 8, 512, messages, $"hud.vitalGauges.{cleanId}.width");
            gauge.Height = ClampInt(gauge.Height <= 0 ? 86 : gauge.Height, 8, 512, messages, $"hud.vitalGauges.{cleanId}.height");
            gauge.Thickness = ClampInt(gauge.Thickness <= 0 ? 12 : gauge.Thickness, 2, 96, messages, $"hud.vitalGauges.{cleanId}.thickness");
            LockSplitGaugeAspect(gauge);
            // A missing colour is chosen from the cleaned id, so any id containing "mana" gets the
            // mana default.
            gauge.Colour = ClampColour(gauge.Colour ?? DefaultVitalColour(cleanId), messages, $"hud.vitalGauges.{cleanId}.colour");

            if (!string.Equals(cleanId, id, StringComparison.Ordinal))
            {
                gauges.Remove(id);
            }

            gauges[cleanId] = gauge;
        }
    }

    /// <summary>
    /// Only the "split" style is reshaped, and none of these changes adds a message. A globe
    /// derives its height from its width: width 96 gives round(109.58) = 110. A vertical bar
    /// derives its width from its height, clamped to 8–96, and its thickness equals that width:
    /// height 200 gives round(27.68) = 28. A horizontal bar clamps its thickness to 12–48 and sets
    /// its height equal to it.
    /// </summary>
    private static void LockSplitGaugeAspect(UiHudVitalGaugeLayout gauge)
    {
        if (!string.Equals(gauge.Style, "split", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        if (string.Equals(gauge.Type, "globe", StringComparison.OrdinalIgnoreCase))
        {
            gauge.Height = Math.Clamp((int)MathF.Round(gauge.Width * 242f / 212f), 8, 512);
            return;
        }

        if (string.Equals(gauge.Type, "bar-vertical", StringComparison.OrdinalIgnoreCase))
        {
            gauge.Width = Math.Clamp((int)MathF.Round(gauge.Height * 40f / 289f), 8, 96);
            gauge.Thickness = gauge.Width;
            return;
        }

        if (string.Equals(gauge.Type, "bar-horizontal", StringComparison.OrdinalIgnoreCase))
        {
            gauge.Thickness = Math.Clamp(gauge.Thickness <= 0 ? 28 : gauge.Thickness, 12, 48);
            gauge.Height = gauge.Thickness;
        }
    }

    /// <summary>
    /// Caps the list at 12 bars. A null bar is replaced and written back at its index. Ids are
    /// cleaned and deduplicated case-insensitively by appending the one-based position, so a second
    /// "bar" at index 2 becomes "bar_3".
    /// </summary>
    private static void ValidateActionBars(List<UiHudActionBarLayout> bars, UiLayoutValidationContext context, List<string> messages)
    {
        if (bars.Count > 12)
        {
            messages.Add("hud.actionBars exceeded 12 entries and was truncated.");
            bars.RemoveRange(12, bars.Count - 12);
        }

        var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < bars.Count; i++)
        {
            UiHudActionBarLayout bar = bars[i] ?? new UiHudActionBarLayout();
            string id = CleanText(bar.Id, $"action_bar_{i + 1}", 80);
            if (!ids.Add(id))
            {
                id = $"{id}_{i + 1}";
                ids.Add(id);
                messages.Add($"hud.actionBars.{i}.id was duplicated and renamed.");
            }

            bar.Id = id;
            bar.Label = CleanText(bar.Label, $"Action Bar {i + 1}", 80);
            bar.X = ClampInt(bar.X, 24 - context.ScreenWidth, context.ScreenWidth - 24, messages, $"hud.actionBars.{i}.x");
            bar.Y = ClampInt(bar.Y, 24 - context.ScreenHeight, context.ScreenHeight - 24, messages, $"hud.actionBars.{i}.y");
            bar.Scale = ClampFloat(bar.Scale <= 0f ? 1f : bar.Scale, 0.5f, 2f, messages, $"hud.actionBars.{i}.scale");
            bar.Opacity = ClampFloat(bar.Opacity <= 0f ? 1f : bar.Opacity, 0.25f, 1f, messages, $"hud.actionBars.{i}.opacity");
            // SlotCount is settled first because it bounds Columns and each button's SlotIndex. A
            // slot count of zero becomes 8, and a columns value of zero becomes the slot count, so
            // the default is a single row.
            bar.SlotCount = ClampInt(bar.SlotCount <= 0 ? 8 : bar.SlotCount, 1, 20, messages, $"hud.actionBars.{i}.slotCount");
            bar.Columns = ClampInt(bar.Columns <= 0 ? bar.SlotCount : bar.Columns, 1, bar.SlotCount, messages, $"hud.actionBars.{i}.columns");
            bar.Buttons ??= [];
            // Buttons beyond SlotCount are cut before checking slots. Only as many buttons as
            // there are slots can remain.
            if (bar.Buttons.Count > bar.SlotCount)
            {
                messages.Add($"hud.actionBars.{i}.buttons exceeded slot count and was truncated.");
                bar.Buttons.RemoveRange(bar.SlotCount, bar.Buttons.Count - bar.SlotCount);
            }

            var seenSlots = new HashSet<int>();
            // Iterating backwards keeps RemoveAt from shifting entries not yet visited. It also
            // means the last button for a given slot index is kept, and earlier buttons that share
            // the slot are removed.
            for (int buttonIndex = bar.Buttons.Count - 1; buttonIndex >= 0; buttonIndex--)
            {
                UiHudActionBarButton? button = bar.Buttons[buttonIndex];
                if (button == null)
                {
                    bar.Buttons.RemoveAt(buttonIndex);
                    continue;
                }

                button.SlotIndex = ClampInt(button.SlotIndex, 0, bar.SlotCount - 1, messages, $"hud.actionBars.{i}.buttons.{buttonIndex}.slotIndex");
                if (!Enum.IsDefined(typeof(UiHudActionId), button.Action))
                {
                    messages.Add($"hud.actionBars.{i}.buttons.{buttonIndex}.action was unknown and reset.");
                    button.Action = UiHudActionId.Inventory;
                }

                if (!seenSlots.Add(button.SlotIndex))
                {
                    messages.Add($"hud.actionBars.{i}.buttons.{buttonIndex} duplicated another slot and was ignored.");
                    bar.Buttons.RemoveAt(buttonIndex);
                }
            }

            bars[i] = bar;
        }
    }

    private static void ValidateActionBarSlots(List<UiHudActionBarLayout> bars, List<UiHudActionBarSlot> slots, List<string> messages)
    {
        // The cap is the total slot count across all bars, but never below 16. For example, bars
        // of 8 and 12 slots allow 20 entries, and no bars allow 16.
        int maxSlots = Math.Max(16, bars.Sum(b => b.SlotCount));
        if (slots.Count > maxSlots)
        {
            messages.Add($"hud.actionBarSlots exceeded {maxSlots} entries and was truncated.");
            slots.RemoveRange(maxSlots, slots.Count - maxSlots);
        }

        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Iterating backwards lets entries be removed in place. When two entries map to the same
        // bar and slot, the one later in the list is kept.
        for (int i = slots.Count - 1; i >= 0; i--)
        {
            UiHudActionBarSlot? slot = slots[i];
            if (slot == null)
            {
                messages.Add("hud.actionBarSlots contained an empty entry and it was ignored.");
                slots.RemoveAt(i);
                continue;
            }

            int maxBar = Math.Max(0, bars.Count - 1);
            // BarIndex is clamped before it is used to index bars, so the lookup below stays in
            // range. With no bars, every entry is pinned to bar 0 and slot indices 0–7.
            slot.BarIndex = ClampInt(slot.BarIndex, 0, maxBar, messages, $"hud.actionBarSlots.{i}.barIndex");
            int maxSlotIndex = bars.Count == 0 ? 7 : Math.Max(0, bars[slot.BarIndex].SlotCount - 1);
            slot.SlotIndex = ClampInt(slot.SlotIndex, 0, maxSlotIndex, messages, $"hud.actionBarSlots.{i}.slotIndex");
            if (!Enum.IsDefined(typeof(UiHudActionId), slot.Action))
            {
                messages.Add($"hud.actionBarSlots.{i}.action was unknown and reset.");
                slot.Action = UiHudActionId.Inventory;
            }

            // Duplicates are detected on the clamped pair. For example, slot 25 on a bar of 8
            // slots becomes 7, and it then collides with any existing entry already at "0:7".
            string key = $"{slot.BarIndex}:{slot.SlotIndex}";
            if (!seen.Add(key))
            {
                messages.Add($"hud.actionBarSlots.{i} duplicated another slot and it was ignored.");
                slots.RemoveAt(i);
            }
        }
    }

    private static void ValidateStatBars(List<UiHudStatBarLayout> bars, UiLayoutValidationContext context, List<string> messages)
    {
        // Null entries are removed before ids are assigned, so the default ids and rename suffixes
        // use compacted positions.
        if (bars.Count > 16)
        {
            messages.Add("hud.statBars exceeded 16 entries and was truncated.");
            bars.RemoveRange(16, bars.Count - 16);
        }

        for (int i = bars.Count - 1; i >= 0; i--)
        {
            if (bars[i] != null) continue;
            messages.Add("hud.statBars contained an empty entry and it was ignored.");
            bars.RemoveAt(i);
        }

        var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < bars.Count; i++)
        {
            UiHudStatBarLayout bar = bars[i];
            string id = CleanText(bar.Id, $"stat_bar_{i + 1}", 80);
            if (!ids.Add(id))
            {
                id = $"{id}_{i + 1}";
                ids.Add(id);
                messages.Add($"hud.statBars.{i}.id was duplicated and renamed.");
            }

            bar.Id = id;
            // When the label is blank it comes from the Kind. Unknown kinds fall through to
            // "Health Bar" in StatBarLabel and to the health colour in DefaultStatBarColour,
            // matching the Health reset applied below.
            bar.Label = CleanText(bar.Label, StatBarLabel(bar.Kind), 40);
            bar.X = ClampInt(bar.X, 24 - context.ScreenWidth, context.ScreenWidth - 24, messages, $"hud.statBars.{bar.Id}.x");
            bar.Y = ClampInt(bar.Y, 24 - context.ScreenHeight, context.ScreenHeight - 24, messages, $"hud.statBars.{bar.Id}.y");
            bar.Scale = ClampFloat(bar.Scale <= 0f ? 1f : bar.Scale, 0.5f, 2f, messages, $"hud.statBars.{bar.Id}.scale");
            bar.Opacity = ClampFloat(bar.Opacity <= 0f ? 1f : bar.Opacity, 0.25f, 1f, messages, $"hud.statBars.{bar.Id}.opacity");
            bar.Width = ClampInt(bar.Width <= 0 ? 220 : bar.Width, 24, 512, messages, $"hud.statBars.{bar.Id}.width");
            bar.Height = ClampInt(bar.Height <= 0 ? 30 : bar.Height, 6, 128, messages, $"hud.statBars.{bar.Id}.height");
            // A thickness of zero or below takes the already-clamped height. For example, an unset
            // height and thickness give 30 and 30.
            bar.Thickness = ClampInt(bar.Thickness <= 0 ? bar.Height : bar.Thickness, 2, 128, messages, $"hud.statBars.{bar.Id}.thickness");
            bar.Style = ValidateToken(bar.Style, ValidVitalGaugeStyles, "glass", messages, $"hud.statBars.{bar.Id}.style");
            bar.Colour = ClampColour(bar.Colour ?? DefaultStatBarColour(bar.Kind), messages, $"hud.statBars.{bar.Id}.colour");
            if (!Enum.IsDefined(typeof(UiHudStatBarKind), bar.Kind))
            {
                messages.Add($"hud.statBars.{bar.Id}.kind was unknown and reset.");
                bar.Kind = UiHudStatBarKind.Health;
            }
        }
    }

    /// <summary>
    /// Any kind without its own case, including Health and undefined values, gets "Health Bar".
    /// </summary>
    private static string StatBarLabel(UiHudStatBarKind kind) => kind switch
    {
        UiHudStatBarKind.Mana => "Mana Bar",
        UiHudStatBarKind.Experience => "Experience Bar",
        UiHudStatBarKind.Weight => "Weight Bar",
        _ => "Health Bar"
    };

    /// <summary>
    /// This is a case-insensitive substring match on the cleaned id, so "Mana_Globe" and "big_mana"
    /// both get the first colour. Every other id gets the second.
    /// </summary>
    private static int[] DefaultVitalColour(string id) =>
        id.Contains("mana", StringComparison.OrdinalIgnoreCase)
            ? [235, 34, 92, 220]
            : [235, 205, 38, 40];

    private static int[] DefaultStatBarColour(UiHudStatBarKind kind) => kind switch
    {
        UiHudStatBarKind.Mana => [215, 34, 92, 220],
        UiHudStatBarKind.Experience => [215, 70, 150, 70],
        UiHudStatBarKind.Weight => [215, 190, 150, 35],
        _ => [215, 205, 38, 40]
    };

    /// <summary>
    /// Colour arrays are checked for length and channel range. A wrong-length or null array is
    /// reset to four zeros by ClampColour.
    /// </summary>
    private static void ValidateChatColours(UiChatColours chat, List<string> messages)
    {
        chat.Background = ClampColour(chat.Background, messages, "chatColours.background");
        chat.HeaderBackground = ClampColour(chat.HeaderBackground, messages, "chatColours.headerBackground");
        chat.GlobalFontSize = ClampFloat(chat.GlobalFontSize, 6f, 32f, messages, "chatColours.globalFontSize");
        chat.Fore = ClampColourMap(chat.Fore, messages, "chatColours.fore");
        chat.Back = ClampColourMap(chat.Back, messages, "chatColours.back");
    }

    /// <summary>
    /// Caps the list at 256 dialogs, then walks backwards so that entries with no dialog or a blank
    /// Id can be removed in place. The Id is cleaned only after that check, so CleanText's empty
    /// fallback is never used here.
    /// </summary>
    private static void ValidateDialogs(List<UiDialogLayout> dialogs, UiLayoutValidationContext context, List<string> messages)
    {
        if (dialogs.Count > 256)
        {
            messages.Add("dialogs exceeded 256 entries and were truncated.");
            dialogs.RemoveRange(256, dialogs.Count - 256);
        }

        for (int i = dialogs.Count - 1; i >= 0; i--)
        {
            UiDialogLayout dialog = dialogs[i];
            if (dialog == null || string.IsNullOrWhiteSpace(dialog.Id))
            {
                messages.Add("dialog entry without id was ignored.");
                dialogs.RemoveAt(i);
                continue;
            }

            dialog.Id = CleanText(dialog.Id, string.Empty, 80);
            dialog.Type = CleanText(dialog.Type, "dialog", 80);
            dialog.Anchor = ValidateToken(dialog.Anchor, ValidAnchors, "top-left", messages, $"dialogs.{dialog.Id}.anchor");
            dialog.Dock = ValidateToken(dialog.Dock, ValidDocks, "none", messages, $"dialogs.{dialog.Id}.dock");
            dialog.ResizeMode = ValidateToken(dialog.ResizeMode, ValidResizeModes, "none", messages, $"dialogs.{dialog.Id}.resizeMode");
            dialog.Opacity = ClampFloat(dialog.Opacity, 0.20f, 1f, messages, $"dialogs.{dialog.Id}.opacity");
            dialog.Scale = ClampFloat(dialog.Scale, 0.5f, 2f, messages, $"dialogs.{dialog.Id}.scale");
            dialog.ZOrder = ClampInt(dialog.ZOrder, 0, 10000, messages, $"dialogs.{dialog.Id}.zOrder");

            // The Math.Max keeps each upper bound at or above the minimum, even when the screen is
            // smaller than the minimum dialog size.
            int minWidth = context.MinDialogWidth;
            int minHeight = context.MinDialogHeight;
            int width = ClampInt(
                dialog.Size.Width,
                minWidth,
                Math.Max(minWidth, context.ScreenWidth),
                messages,
                $"dialogs.{dialog.Id}.size.width");
            int height = ClampInt(
                dialog.Size.Height,
                minHeight,
                Math.Max(minHeight, context.ScreenHeight),
                messages,
                $"dialogs.{dialog.Id}.size.height");
            dialog.Size = new UiSize(width, height);

            // The position bounds keep at least VisibleMargin pixels of the dialog inside the
            // screen. For example, with a screen width of 1280, a margin of 32 and a width of 400,
            // X may range from −368 to 1248. The Math.Max keeps max ≥ min when the dialog is wider
            // than the screen.
            int maxX = Math.Max(context.VisibleMargin - width, context.ScreenWidth - context.VisibleMargin);
            int maxY = Math.Max(context.VisibleMargin - height, context.ScreenHeight - context.VisibleMargin);
            int x = ClampInt(
                dialog.Position.X,
                context.VisibleMargin - width,
                maxX,
                messages,
                $"dialogs.{dialog.Id}.position.x");
            dialog.Position = new UiPoint(
                x,
                ClampInt(
                    dialog.Position.Y,
                    context.VisibleMargin - height,
                    maxY,
                    messages,
                    $"dialogs.{dialog.Id}.position.y"));
            dialog.Options ??= [];
        }
    }

    /// <summary>
    /// A null map becomes a new empty dictionary. Blank keys are dropped, other keys are kept
    /// untrimmed, and each value is passed through ClampColour.
    /// </summary>
    private static Dictionary<string, int[]> ClampColourMap(Dictionary<string, int[]>? values, List<string> messages, string field)
    {
        values ??= [];
        foreach (string key in values.Keys.ToList())
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                values.Remove(key);
                continue;
            }

            values[key] = ClampColour(values[key], messages, $"{field}.{key}");
        }

        return values;
    }

    /// <summary>
    /// Only a four-element array is accepted; per the message text the elements are ARGB. Any other
    /// length, or null, is replaced by four zeros. Otherwise a new array is built with each channel
    /// clamped to 0–255, so the input array is not mutated.
    /// </summary>
    private static int[] ClampColour(int[]? value, List<string> messages, string field)
    {
        if (value is not { Length: 4 })
        {
            messages.Add($"{field} was not ARGB and was reset.");
            return new int[4];
        }

        return
        [
            ClampInt(value[0], 0, 255, messages, $"{field}[0]"),
            ClampInt(value[1], 0, 255, messages, $"{field}[1]"),
            ClampInt(value[2], 0, 255, messages, $"{field}[2]"),
            ClampInt(value[3], 0, 255, messages, $"{field}[3]")
        ];
    }

    /// <summary>
    /// The value is cleaned to 40 characters and lowercased before lookup. A blank value becomes
    /// the fallback, which passes the lookup with no message. Only a non-blank unknown token
    /// reports a reset.
    /// </summary>
    private static string ValidateToken(string? value, HashSet<string> allowed, string fallback, List<string> messages, string field)
    {
        value = CleanText(value, fallback, 40).ToLowerInvariant();
        if (allowed.Contains(value))
        {
            return value;
        }

        messages.Add($"{field} was unknown and reset.");
        return fallback;
    }

    /// <summary>
    /// Null or whitespace returns the fallback unchanged. Otherwise the value is trimmed and then
    /// cut to maxLength, so a 90-character name with a limit of 80 keeps its first 80 characters.
    /// </summary>
    private static string CleanText(string? value, string fallback, int maxLength)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return fallback;
        }

        value = value.Trim();
        return value.Length <= maxLength ? value : value[..maxLength];
    }

    /// <summary>
    /// A message is added only when the value actually changed. Math.Clamp requires min ≤ max.
    /// </summary>
    private static int ClampInt(int value, int min, int max, List<string> messages, string field)
    {
        int clamped = Math.Clamp(value, min, max);
        if (clamped != value)
        {
            messages.Add($"{field} was clamped.");
        }

        return clamped;
    }

    /// <summary>
    /// A NaN or infinite value resets to the range minimum, not to a midpoint. The 0.0001 tolerance
    /// means values outside the range by less than that amount are clamped without a message.
    /// </summary>
    private static float ClampFloat(float value, float min, float max, List<string> messages, string field)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
        {
            messages.Add($"{field} was not finite and was reset.");
            return min;
        }

        float clamped = Math.Clamp(value, min, max);
        if (Math.Abs(clamped - value) > 0.0001f)
        {
            messages.Add($"{field} was clamped.");
        }

        return clamped;
    }
}
