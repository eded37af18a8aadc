using System.Text.Json;
using System.Text.Json.Serialization;

namespace Shared.UiLayout;

/// <summary>
/// Source-generated JSON context for UI Layout models.
/// 
/// Handles serialization of:
/// - UiLayoutDocument (root)
/// - UiHudDiamondLayout
/// - UiHudDiamondButton
/// - UiHudLayout
/// - Enums: UiHudDiamondSlot, UiHudActionId
/// </summary>
[JsonSourceGenerationOptions(
   WriteIndented = true,
   PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
   DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
   ReadCommentHandling = JsonCommentHandling.Skip,
   AllowTrailingCommas = true
)]
[JsonSerializable(typeof(UiLayoutDocument))]
internal partial class UiLayoutJsonContext : JsonSerializerContext
{
}
