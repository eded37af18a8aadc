#pragma warning disable CS0618

namespace Shared.UiLayout
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    /// <summary>
    /// JSON source-generation context (no reflection at runtime, AOT friendly).
    /// </summary>
    [JsonSourceGenerationOptions(WriteIndented = true, PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true)]
    [JsonSerializable(typeof(global::Shared.UiLayout.UiLayoutDocument))]
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "8.0.14.11203")]
    internal partial class UiLayoutJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private JsonTypeInfo<global::Shared.UiLayout.UiHudActionBarButton> _UiHudActionBarButton;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudActionBarLayout> _UiHudActionBarLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudActionBarSlot> _UiHudActionBarSlot;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudActionId> _UiHudActionId;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudActionSlot> _UiHudActionSlot;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudAnchor> _UiHudAnchor;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudDiamondButton> _UiHudDiamondButton;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudDiamondLayout> _UiHudDiamondLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudDiamondSlot> _UiHudDiamondSlot;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudLayout> _UiHudLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarKind> _UiHudStatBarKind;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarLayout> _UiHudStatBarLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudVitalGaugeLayout> _UiHudVitalGaugeLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiHudWidgetLayout> _UiHudWidgetLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiInventoryLayout> _UiInventoryLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiLayoutDocument> _UiLayoutDocument;
        private JsonTypeInfo<global::Shared.UiLayout.UiLayoutMetadata> _UiLayoutMetadata;
        private JsonTypeInfo<global::Shared.UiLayout.UiPlayerGaugeLayout> _UiPlayerGaugeLayout;
        private JsonTypeInfo<global::Shared.UiLayout.UiPoint> _UiPoint;
        private JsonTypeInfo<global::Shared.UiLayout.UiSize> _UiSize;
        private JsonTypeInfo<global::Shared.UiLayout.UiTheme> _UiTheme;
        private JsonTypeInfo<Dictionary<string, global::Shared.UiLayout.UiHudVitalGaugeLayout>> _DictionaryStringUiHudVitalGaugeLayout;
        private JsonTypeInfo<Dictionary<string, global::Shared.UiLayout.UiHudWidgetLayout>> _DictionaryStringUiHudWidgetLayout;
        private JsonTypeInfo<Dictionary<string, global::System.Text.Json.JsonElement>> _DictionaryStringJsonElement;
        private JsonTypeInfo<Dictionary<string, int[]>> _DictionaryStringInt32Array;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiDialogLayout>> _ListUiDialogLayout;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudActionBarButton>> _ListUiHudActionBarButton;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudActionBarLayout>> _ListUiHudActionBarLayout;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudActionBarSlot>> _ListUiHudActionBarSlot;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudActionSlot>> _ListUiHudActionSlot;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudDiamondButton>> _ListUiHudDiamondButton;
        private JsonTypeInfo<List<global::Shared.UiLayout.UiHudStatBarLayout>> _ListUiHudStatBarLayout;
        private JsonTypeInfo<List<string>> _ListString;
        private JsonTypeInfo<DateTimeOffset> _DateTimeOffset;
        private JsonTypeInfo<global::System.Text.Json.JsonElement> _JsonElement;
        private JsonTypeInfo<int> _Int32;
        private JsonTypeInfo<int[]> _Int32Array;
        private JsonTypeInfo<string> _String;

        private JsonTypeInfo<bool> _Boolean;
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<bool> Boolean
        {
            get => _Boolean ??= (JsonTypeInfo<bool>)Options.GetTypeInfo(typeof(bool));
        }

        private JsonTypeInfo<bool> Create_Boolean(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<bool>(options, out JsonTypeInfo<bool> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<bool>(options, JsonMetadataServices.BooleanConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<float> _Single;
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<float> Single
        {
            get => _Single ??= (JsonTypeInfo<float>)Options.GetTypeInfo(typeof(float));
        }

        private JsonTypeInfo<float> Create_Single(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<float>(options, out JsonTypeInfo<float> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<float>(options, JsonMetadataServices.SingleConverter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<global::Shared.UiLayout.UiChatColours> _UiChatColours;
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::Shared.UiLayout.UiChatColours> UiChatColours
        {
            get => _UiChatColours ??= (JsonTypeInfo<global::Shared.UiLayout.UiChatColours>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiChatColours));
        }

        private JsonTypeInfo<global::Shared.UiLayout.UiChatColours> Create_UiChatColours(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiChatColours>(options, out JsonTypeInfo<global::Shared.UiLayout.UiChatColours> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::Shared.UiLayout.UiChatColours>
                {
                    ObjectCreator = static () => new global::Shared.UiLayout.UiChatColours(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => UiChatColoursPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = null
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] UiChatColoursPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[6];

            var info0 = new JsonPropertyInfoValues<int[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).Background,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).Background = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Background",
                JsonPropertyName = null
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<int[]>(options, info0);

            var info1 = new JsonPropertyInfoValues<int[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).HeaderBackground,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).HeaderBackground = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "HeaderBackground",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<int[]>(options, info1);

            var info2 = new JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).GlobalFontSize,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).GlobalFontSize = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "GlobalFontSize",
                JsonPropertyName = null
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<float>(options, info2);

            var info3 = new JsonPropertyInfoValues<Dictionary<string, int[]>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).Fore,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).Fore = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Fore",
                JsonPropertyName = null
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, int[]>>(options, info3);

            var info4 = new JsonPropertyInfoValues<Dictionary<string, int[]>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).Back,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).Back = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Back",
                JsonPropertyName = null
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, int[]>>(options, info4);

            var info5 = new JsonPropertyInfoValues<Dictionary<string, global::System.Text.Json.JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiChatColours),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiChatColours)obj).ExtensionData,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiChatColours)obj).ExtensionData = value,
                IgnoreCondition = null,
                IsExtensionData = true,
                HasJsonInclude = false,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null
            };

            properties[5] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, global::System.Text.Json.JsonElement>>(options, info5);

            return properties;
        }

        private JsonTypeInfo<global::Shared.UiLayout.UiDialogLayout> _UiDialogLayout;
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::Shared.UiLayout.UiDialogLayout> UiDialogLayout
        {
            get => _UiDialogLayout ??= (JsonTypeInfo<global::Shared.UiLayout.UiDialogLayout>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiDialogLayout));
        }

        private JsonTypeInfo<global::Shared.UiLayout.UiDialogLayout> Create_UiDialogLayout(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiDialogLayout>(options, out JsonTypeInfo<global::Shared.UiLayout.UiDialogLayout> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::Shared.UiLayout.UiDialogLayout>
                {
                    ObjectCreator = static () => new global::Shared.UiLayout.UiDialogLayout(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => UiDialogLayoutPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = null
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
