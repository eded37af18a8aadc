/*
 * Checks UI layout handling. The serializer creates defaults and loads, repairs and saves JSON
 * files. The validator clamps and repairs a document against the screen and reports each change as
 * a message. The grid engine turns a request into columns, rows, size and cells, and each test
 * asserts the worked numbers expected from these steps.
 */
using Shared.UiLayout;

public class UiLayoutTests
{
    [Fact]
    public void DefaultLayoutComesFromTheDefaultsAndPassesTheValidator()
    {
        UiLayoutDocument document = UiLayoutSerializer.CreateDefault();

        // A null context is accepted; the validator still fills in what the default document
        // leaves out.
        UiLayoutValidationResult result = UiLayoutValidator.ValidateAndClamp(document, null);

        Assert.Equal((1366, 768), (document.Metadata.SourceResolution.Width, document.Metadata.SourceResolution.Height));
        Assert.Equal(8, document.Inventory.Columns);
        Assert.Contains("hud.vitalGauges.health_globe was missing and defaulted.", result.Messages);
        // A second pass over the repaired document reports nothing, so one run leaves it settled.
        Assert.Empty(UiLayoutValidator.ValidateAndClamp(document, null).Messages);
        Assert.Equal(9, document.Hud.MirStyleDiamond.Buttons.Count);
    }

    [Fact]
    public void LayoutFileIsLoadedRepairedAndSaved()
    {
        string path = Path.GetTempFileName();
        // Comments and trailing commas must be accepted, and many values lie outside their ranges,
        // each with a repair asserted below.
        File.WriteAllText(path, """
            {
              // comments and trailing commas are allowed
              "theme": { "globalScale": 9, "fontName": "  Tahoma  " },
              "inventory": { "minColumns": 4, "maxColumns": 10, "columns": 20 },
              "dialogs": [
                { "id": "bag", "anchor": "Sideways", "dock": "TOP", "size": { "width": 5000, "height": 200 }, "position": { "x": -5000, "y": 10 } },
                { "id": "  " },
              ],
              "hud": { "mirStyleDiamond": { "buttonCount": 7, "buttons": [ { "slot": 8, "action": 99 } ] } },
              "futureSection": { "kept": true },
            }
            """);

        var (status, result) = UiLayoutSerializer.Load(path);
        UiLayoutDocument document = result.Document;

        Assert.Equal(UiLayoutLoadStatus.Loaded, status);
        // A scale of 9 comes back as 2, the font name is trimmed, and 20 columns are held to the
        // file's own maxColumns of 10.
        Assert.Equal((2f, "Tahoma", 10), (document.Theme.GlobalScale, document.Theme.FontName, document.Inventory.Columns));
        UiDialogLayout bag = Assert.Single(document.Dialogs);
        // The unknown anchor becomes top-left and "TOP" is lowercased. A width of 5000 is cut to
        // 1024 and an x of -5000 is raised to -1000, and the entry with a blank id was dropped.
        Assert.Equal(("top-left", "top", 1024, 200, -1000), (bag.Anchor, bag.Dock, bag.Size.Width, bag.Size.Height, bag.Position.X));
        // A button count of 7 comes back as 5, the button list is filled up to nine, and the
        // Center button's unknown action is reset to Inventory.
        Assert.Equal(5, document.Hud.MirStyleDiamond.ButtonCount);
        Assert.Equal(9, document.Hud.MirStyleDiamond.Buttons.Count);
        Assert.Equal(UiHudActionId.Inventory, document.Hud.MirStyleDiamond.Buttons.Single(b => b.Slot == UiHudDiamondSlot.Center).Action);
        Assert.Contains("dialogs.bag.anchor was unknown and reset.", result.Messages);
        Assert.Contains("dialog entry without id was ignored.", result.Messages);
        Assert.Contains("hud.mirStyleDiamond.buttons.Center.action was unknown and reset.", result.Messages);

        UiLayoutSerializer.Save(path, document);
        var (again, reloaded) = UiLayoutSerializer.Load(path);

        Assert.Equal(UiLayoutLoadStatus.Loaded, again);
        // The unknown top-level section survives a save and reload in ExtensionData, and the saved
        // file loads without messages.
        Assert.Equal(["futureSection"], reloaded.Document.ExtensionData!.Keys);
        Assert.Equal("top", reloaded.Document.Dialogs[0].Dock);
        Assert.Empty(reloaded.Messages);
        File.Delete(path);
    }

    [Fact]
    public void MissingFileGivesTheDefaultAndUnreadableJsonIsRejected()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        // A missing file gives CreatedDefault rather than an error.
        Assert.Equal(UiLayoutLoadStatus.CreatedDefault, UiLayoutSerializer.Load(path).Status);

        File.WriteAllText(path, "{ \"theme\": ");
        var (status, result) = UiLayoutSerializer.Load(path);
        File.Delete(path);

        // Truncated JSON is Rejected, yet a default document still comes back and the first
        // message starts with the path.
        Assert.Equal(UiLayoutLoadStatus.Rejected, status);
        Assert.Equal(8, result.Document.Inventory.Columns);
        Assert.StartsWith($"{path} was not a readable layout", result.Messages[0]);
    }

    [Fact]
    public void ValidatorRepairsTheHudAgainstTheScreen()
    {
        var document = new UiLayoutDocument();
        document.Hud.GridSize = 0;
        document.Hud.Widgets[" minimap "] = new UiHudWidgetLayout { X = 5000, Opacity = 0, LayoutRows = 50 };
        document.Hud.VitalGauges["mana_globe"] = new UiHudVitalGaugeLayout { Type = "globe", Style = "split", Width = 212, Colour = null };
        document.Hud.ActionBars = [new UiHudActionBarLayout { Id = "main", SlotCount = 4, Columns = 9 }, new UiHudActionBarLayout { Id = "MAIN" }];
        document.Hud.ActionBars[0].Buttons = [new UiHudActionBarButton { SlotIndex = 9 }, new UiHudActionBarButton { SlotIndex = 3, Action = UiHudActionId.Shop }];
        document.Hud.StatBars = [new UiHudStatBarLayout { Label = " ", Kind = UiHudStatBarKind.Mana, Thickness = 0, Height = 500 }];
        document.PlayerGauges.SelectedStyle = "neon";

        var context = new UiLayoutValidationContext { ScreenWidth = 800, ScreenHeight = 600 };
        UiLayoutValidationResult result = UiLayoutValidator.ValidateAndClamp(document, context);

        UiHudLayout hud = document.Hud;
        // Grid size 0 is reset to 16. The key " minimap " is trimmed, x 5000 is held to 776 on an
        // 800-wide screen, opacity 0 becomes 1, and 50 layout rows become 8.
        Assert.Equal(16, hud.GridSize);
        UiHudWidgetLayout widget = hud.Widgets["minimap"];
        Assert.Equal((776, 1f, 8), (widget.X, widget.Opacity, widget.LayoutRows));
        Assert.Single(hud.Widgets);
        // The given width of 212 is kept, the height is set to 242, and the null colour is
        // replaced.
        Assert.Equal((212, 242), (hud.VitalGauges["mana_globe"].Width, hud.VitalGauges["mana_globe"].Height));
        Assert.Equal([235, 34, 92, 220], hud.VitalGauges["mana_globe"].Colour);
        // Ids clash regardless of case, so "MAIN" is renamed "MAIN_2".
        Assert.Equal(["main", "MAIN_2"], hud.ActionBars.Select(b => b.Id));
        // Nine columns are cut to the bar's four slots.
        Assert.Equal(4, hud.ActionBars[0].Columns);
        // Of the two buttons only the Shop one stays; the first is reported as a duplicate slot.
        UiHudActionBarButton kept = Assert.Single(hud.ActionBars[0].Buttons);
        Assert.Equal(UiHudActionId.Shop, kept.Action);
        UiHudStatBarLayout bar = hud.StatBars[0];
        // A blank label takes the kind's name, thickness 0 and height 500 both end at 128, and the
        // missing id is numbered.
        Assert.Equal(("Mana Bar", 128, 128, "stat_bar_1"), (bar.Label, bar.Height, bar.Thickness, bar.Id));
        // An unknown gauge style falls back to vertical-orbs.
        Assert.Equal("vertical-orbs", document.PlayerGauges.SelectedStyle);
        Assert.Contains("hud.actionBars.0.buttons.0 duplicated another slot and was ignored.", result.Messages);
    }

    [Fact]
    public void GridEngineGivesTheWorkedNumbers()
    {
        var request = new UiGridLayoutRequest();

        UiGridLayoutResult grid = UiGridLayoutEngine.Compute(request);

        // A default request gives 6 columns by 10 rows, a 239 by 392 size, and one cell per slot.
        Assert.Equal((6, 10, 239, 392), (grid.Columns, grid.Rows, grid.Width, grid.Height));
        Assert.Equal(60, grid.Cells.Count);
        Assert.Equal(new UiGridCellLayout(7, 46, 68, 36, 32), grid.Cells[7]);
        Assert.Equal(239, UiGridLayoutEngine.ColumnsToWidth(request));
        // ColumnsToWidth and WidthToColumns invert each other at 239, and a width of 5000 stops at
        // 15 columns.
        Assert.Equal(6, UiGridLayoutEngine.WidthToColumns(239, request));
        Assert.Equal(15, UiGridLayoutEngine.WidthToColumns(5000, request));
    }

    [Fact]
    public void GridEngineScalesAndClampsTheRequest()
    {
        var request = new UiGridLayoutRequest { Columns = 40, VisibleSlots = 7, Scale = 1.5f };

        UiGridLayoutResult grid = UiGridLayoutEngine.Compute(request);

        // Forty columns are held to 15, and 7 visible slots fit in one row.
        Assert.Equal((15, 1), (grid.Columns, grid.Rows));
        // A scale of 1.5 turns the default cell width of 36 into 54, while a NaN scale keeps 36.
        Assert.Equal(54, grid.Cells[0].Width);
        Assert.Equal(36, UiGridLayoutEngine.Compute(new UiGridLayoutRequest { Scale = float.NaN }).Cells[0].Width);
        // A MinColumns of 80 is expected to give 64 columns.
        Assert.Equal(64, UiGridLayoutEngine.Compute(new UiGridLayoutRequest { MinColumns = 80 }).Columns);
    }
}
