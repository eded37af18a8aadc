using System.Text.Json;

namespace Shared.UiLayout;

/// <summary>
/// Reads and writes layout files through UiLayoutJsonContext; every document passes the validator on
/// the way in and out.
/// </summary>
public static class UiLayoutSerializer
{
    /// <summary>
    /// A fresh layout built from UiLayoutDefaults.
    /// </summary>
    public static UiLayoutDocument CreateDefault()
    {
        var defaults = new UiLayoutDefaults();
        var document = new UiLayoutDocument
        {
            ChatColours = defaults.ChatColours,
            Dialogs = defaults.Dialogs
        };
        document.Metadata.SourceResolution = new UiSize(defaults.ScreenWidth, defaults.ScreenHeight);
        document.Theme.FontName = defaults.FontName;
        document.Theme.FontSize = defaults.FontSize;
        document.Theme.InventoryBgHue = defaults.InventoryBgHue;
        document.Theme.InventoryCellHue = defaults.InventoryCellHue;
        document.Theme.InventoryBorderHue = defaults.InventoryBorderHue;
        document.Theme.InventoryBgAlpha = defaults.InventoryBgAlpha;
        document.Theme.InventoryCellAlpha = defaults.InventoryCellAlpha;
        document.Inventory.Columns = defaults.InventoryColumns;
        document.Inventory.HideLockedExpansionSlots = defaults.InventoryHideExpansion;
        return document;
    }

    /// <summary>
    /// No file gives CreatedDefault, a readable file Loaded, and unreadable JSON Rejected with the
    /// default document; the document is validated in every case.
    /// </summary>
    public static (UiLayoutLoadStatus Status, UiLayoutValidationResult Result) Load(string path, UiLayoutValidationContext? context = null)
    {
        if (!File.Exists(path))
        {
            return (UiLayoutLoadStatus.CreatedDefault, UiLayoutValidator.ValidateAndClamp(CreateDefault(), context));
        }

        try
        {
            UiLayoutDocument? document = JsonSerializer.Deserialize(File.ReadAllText(path), UiLayoutJsonContext.Default.UiLayoutDocument);
            return (UiLayoutLoadStatus.Loaded, UiLayoutValidator.ValidateAndClamp(document!, context));
        }
        catch (JsonException ex)
        {
            UiLayoutValidationResult result = UiLayoutValidator.ValidateAndClamp(CreateDefault(), context);
            return (UiLayoutLoadStatus.Rejected, result with { Messages = [$"{path} was not a readable layout and was replaced by the default: {ex.Message}", .. result.Messages] });
        }
    }

    public static UiLayoutValidationResult Save(string path, UiLayoutDocument document, UiLayoutValidationContext? context = null)
    {
        UiLayoutValidationResult result = UiLayoutValidator.ValidateAndClamp(document, context);
        File.WriteAllText(path, JsonSerializer.Serialize(result.Document, UiLayoutJsonContext.Default.UiLayoutDocument));
        return result;
    }
}
