using System.Text.Json.Serialization;
namespace QuatevanLrcTools.Common.Language
{
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::QuatevanLrcTools.Common.Language.TextMap))]
    internal partial class GameLanguageJsonContext : JsonSerializerContext
    {
    }
}
