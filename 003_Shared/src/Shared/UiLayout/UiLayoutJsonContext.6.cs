using System.Text.Json;
using System.Text.Json.Serialization;

namespace Shared.UiLayout;

[JsonSourceGenerationOptions(
    WriteIndented = true,
    PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    ReadCommentHandling = JsonCommentHandling.Skip,
    AllowTrailingCommas = true)]
[JsonSerializable(typeof(UiLayoutDocument))]
internal partial class UiLayoutJsonContext : JsonSerializerContext;
