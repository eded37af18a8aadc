/*
 * Supplies System.Text.Json metadata for the list, array, dictionary-free primitive and value
 * types used by the UI layout model, together with the resolver method that maps a requested Type
 * to its Create_ method. A public property such as ListString asks Options.GetTypeInfo, which,
 * when these options use this context as their resolver, reaches the explicit
 * IJsonTypeInfoResolver.GetTypeInfo and then the matching Create_ method. Each Create_ method
 * first lets a converter registered in options.Converters claim the type, and otherwise builds
 * list, array or value metadata with a direct serialize handler. Every result is stamped with this
 * context as OriginatingResolver, and each property getter caches the first result in its backing
 * field.
 */
#nullable enable annotations

namespace Shared.UiLayout
{
    using System.Collections.Generic;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    internal partial class UiLayoutJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds metadata for List&lt;UiHudActionBarLayout&gt;. A matching converter in
        /// options.Converters takes over the whole list, and then neither the ObjectCreator nor the
        /// handler below is attached. Otherwise ObjectCreator supplies an empty list for reading,
        /// and serialization goes through ListUiHudActionBarLayoutSerializeHandler instead of a
        /// general converter.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarLayout>> Create_ListUiHudActionBarLayout(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<UiHudActionBarLayout>>(options, out JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarLayout>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<UiHudActionBarLayout>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Shared.UiLayout.UiHudActionBarLayout>(),
                    SerializeHandler = ListUiHudActionBarLayoutSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<UiHudActionBarLayout>, UiHudActionBarLayout>(options, objectInfo);
                // Null here sets no per-type number rule, so the list follows whatever
                // NumberHandling the options carry.
                jsonTypeInfo.NumberHandling = null;
            }
            // Set on both branches, so metadata that wraps a custom converter is also reported as
            // coming from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes the list straight to the writer. A null list becomes the JSON literal null and an
        /// empty list becomes [], and each element is handed, in index order, to
        /// UiHudActionBarLayoutSerializeHandler. For example, a list of two layouts yields [ {…},
        /// {…} ], with the element objects written by that handler.
        /// </summary>
        private void ListUiHudActionBarLayoutSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarLayout> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                UiHudActionBarLayoutSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Resolves the metadata once through Options and keeps it in _ListUiHudActionBarSlot, so
        /// later reads skip the lookup. The cast holds because the requested type is exactly
        /// List&lt;UiHudActionBarSlot&gt;.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarSlot>> ListUiHudActionBarSlot
        {
            get => _ListUiHudActionBarSlot ?? (_ListUiHudActionBarSlot = (JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarSlot>>)Options.GetTypeInfo(typeof(System.Collections.Generic.List<Shared.UiLayout.UiHudActionBarSlot>)));
        }

        /// <summary>
        /// Follows the same order as the other list builders: a runtime converter for
        /// List&lt;UiHudActionBarSlot&gt; wins first, and only if none matches are list metadata
        /// and the direct handler created.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarSlot>> Create_ListUiHudActionBarSlot(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<UiHudActionBarSlot>>(options, out JsonTypeInfo<System.Collections.Generic.List<UiHudActionBarSlot>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<UiHudActionBarSlot>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Shared.UiLayout.UiHudActionBarSlot>(),
                    SerializeHandler = ListUiHudActionBarSlotSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<UiHudActionBarSlot>, UiHudActionBarSlot>(options, objectInfo);
                // Leaves number handling to the options rather than fixing it for this list.
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Null list gives null, otherwise a JSON array whose items come from
        /// UiHudActionBarSlotSerializeHandler in list order. Zero items give [].
        /// </summary>
        private void ListUiHudActionBarSlotSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarSlot> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                UiHudActionBarSlotSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for List&lt;UiHudActionSlot&gt; metadata; the first read fixes the
        /// instance this context returns from then on.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.List<UiHudActionSlot>> ListUiHudActionSlot
        {
            get => _ListUiHudActionSlot ?? (_ListUiHudActionSlot = (JsonTypeInfo<System.Collections.Generic.List<UiHudActionSlot>>)Options.GetTypeInfo(typeof(System.Collections.Generic.List<Shared.UiLayout.UiHudActionSlot>)));
        }

        /// <summary>
        /// Same two-step choice as the other lists: a converter claiming
        /// List&lt;UiHudActionSlot&gt; is used as-is, otherwise list metadata is built with an
        /// empty-list creator and the direct handler.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<UiHudActionSlot>> Create_ListUiHudActionSlot(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<UiHudActionSlot>>(options, out JsonTypeInfo<System.Collections.Generic.List<UiHudActionSlot>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<UiHudActionSlot>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Shared.UiLayout.UiHudActionSlot>(),
                    SerializeHandler = ListUiHudActionSlotSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<UiHudActionSlot>, UiHudActionSlot>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            // Tags the metadata with this context whichever branch produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Emits null for a null list and otherwise brackets the elements, each written by
        /// UiHudActionSlotSerializeHandler, so the output array has exactly value.Count entries.
        /// </summary>
        private void ListUiHudActionSlotSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionSlot> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                UiHudActionSlotSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Lazily fetches and stores List&lt;UiHudDiamondButton&gt; metadata in
        /// _ListUiHudDiamondButton.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.List<UiHudDiamondButton>> ListUiHudDiamondButton
        {
            get => _ListUiHudDiamondButton ?? (_ListUiHudDiamondButton = (JsonTypeInfo<System.Collections.Generic.List<UiHudDiamondButton>>)Options.GetTypeInfo(typeof(System.Collections.Generic.List<Shared.UiLayout.UiHudDiamondButton>)));
        }

        /// <summary>
        /// A converter in options.Converters that accepts List&lt;UiHudDiamondButton&gt; replaces
        /// the list metadata entirely; only without one does the direct handler below get used.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<UiHudDiamondButton>> Create_ListUiHudDiamondButton(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<UiHudDiamondButton>>(options, out JsonTypeInfo<System.Collections.Generic.List<UiHudDiamondButton>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<UiHudDiamondButton>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Shared.UiLayout.UiHudDiamondButton>(),
                    SerializeHandler = ListUiHudDiamondButtonSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<UiHudDiamondButton>, UiHudDiamondButton>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes null for a null list, or an array with one entry per element via
        /// UiHudDiamondButtonSerializeHandler, keeping list order.
        /// </summary>
        private void ListUiHudDiamondButtonSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudDiamondButton> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                UiHudDiamondButtonSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for List&lt;UiHudStatBarLayout&gt; metadata, resolved through Options on
        /// first use.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.List<UiHudStatBarLayout>> ListUiHudStatBarLayout
        {
            get => _ListUiHudStatBarLayout ?? (_ListUiHudStatBarLayout = (JsonTypeInfo<System.Collections.Generic.List<UiHudStatBarLayout>>)Options.GetTypeInfo(typeof(System.Collections.Generic.List<Shared.UiLayout.UiHudStatBarLayout>)));
        }

        /// <summary>
        /// Builds List&lt;UiHudStatBarLayout&gt; metadata unless a registered converter already
        /// handles that list type.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<UiHudStatBarLayout>> Create_ListUiHudStatBarLayout(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<UiHudStatBarLayout>>(options, out JsonTypeInfo<System.Collections.Generic.List<UiHudStatBarLayout>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<UiHudStatBarLayout>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<Shared.UiLayout.UiHudStatBarLayout>(),
                    SerializeHandler = ListUiHudStatBarLayoutSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<UiHudStatBarLayout>, UiHudStatBarLayout>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Null list becomes null; otherwise each stat bar layout is written in order between the
        /// array brackets by UiHudStatBarLayoutSerializeHandler.
        /// </summary>
        private void ListUiHudStatBarLayoutSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudStatBarLayout> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                UiHudStatBarLayoutSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for List&lt;string&gt; metadata, filled on first read.
        /// </summary>
        public JsonTypeInfo<System.Collections.Generic.List<string>> ListString
        {
            get => _ListString ?? (_ListString = (JsonTypeInfo<System.Collections.Generic.List<string>>)Options.GetTypeInfo(typeof(System.Collections.Generic.List<string>)));
        }

        /// <summary>
        /// Builds List&lt;string&gt; metadata, again deferring to any converter in
        /// options.Converters that accepts List&lt;string&gt;.
        /// </summary>
        private JsonTypeInfo<System.Collections.Generic.List<string>> Create_ListString(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<System.Collections.Generic.List<string>>(options, out JsonTypeInfo<System.Collections.Generic.List<string>> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<System.Collections.Generic.List<string>>()
                {
                    ObjectCreator = static () => new global::System.Collections.Generic.List<string>(),
                    SerializeHandler = ListStringSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateListInfo<System.Collections.Generic.List<string>, string>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a string list element by element with no nested handler, since each item maps to
        /// one JSON string.
        /// </summary>
        private void ListStringSerializeHandler(Utf8JsonWriter writer, global::System.Collections.Generic.List<string> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Count; i++)
            {
                // The string overload writes the JSON literal null for a null element, so ["a",
                // null] comes out as ["a",null] rather than failing.
                writer.WriteStringValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for DateTimeOffset metadata.
        /// </summary>
        public JsonTypeInfo<global::System.DateTimeOffset> DateTimeOffset
        {
            get => _DateTimeOffset ?? (_DateTimeOffset = (JsonTypeInfo<global::System.DateTimeOffset>)Options.GetTypeInfo(typeof(global::System.DateTimeOffset)));
        }

        /// <summary>
        /// DateTimeOffset is a single value, so there is no collection info: either a registered
        /// converter or the built-in DateTimeOffsetConverter handles it.
        /// </summary>
        private JsonTypeInfo<global::System.DateTimeOffset> Create_DateTimeOffset(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.DateTimeOffset>(options, out JsonTypeInfo<global::System.DateTimeOffset> jsonTypeInfo))
            {
                // The built-in converter reads and writes ISO 8601 text, so this is the format
                // used unless a custom converter is registered.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.DateTimeOffset>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.DateTimeOffsetConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for JsonElement metadata.
        /// </summary>
        public JsonTypeInfo<global::System.Text.Json.JsonElement> JsonElement
        {
            get => _JsonElement ?? (_JsonElement = (JsonTypeInfo<global::System.Text.Json.JsonElement>)Options.GetTypeInfo(typeof(global::System.Text.Json.JsonElement)));
        }

        /// <summary>
        /// JsonElement metadata lets a value hold arbitrary JSON that is carried through without
        /// mapping to a model type; the built-in converter is used unless one is registered.
        /// </summary>
        private JsonTypeInfo<global::System.Text.Json.JsonElement> Create_JsonElement(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Text.Json.JsonElement>(options, out JsonTypeInfo<global::System.Text.Json.JsonElement> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::System.Text.Json.JsonElement>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.JsonElementConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for int metadata.
        /// </summary>
        public JsonTypeInfo<int> Int32
        {
            get => _Int32 ?? (_Int32 = (JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int)));
        }

        /// <summary>
        /// Plain int values use the built-in Int32Converter unless a registered converter claims
        /// int, which then governs every int this metadata serves.
        /// </summary>
        private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Cached accessor for int[] metadata.
        /// </summary>
        public JsonTypeInfo<int[]> Int32Array
        {
            get => _Int32Array ?? (_Int32Array = (JsonTypeInfo<int[]>)Options.GetTypeInfo(typeof(int[])));
        }

        /// <summary>
        /// Array metadata sets ObjectCreator to null because an array cannot be created empty and
        /// then grown; CreateArrayInfo is given only the element type and takes care of building
        /// the array when reading.
        /// </summary>
        private JsonTypeInfo<int[]> Create_Int32Array(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int[]>(options, out JsonTypeInfo<int[]> jsonTypeInfo))
            {
                var objectInfo = new JsonCollectionInfoValues<int[]>()
                {
                    ObjectCreator = null,
                    SerializeHandler = Int32ArraySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<int>(options, objectInfo);
                // No per-type number rule, so reading and writing of the ints follow the options.
                jsonTypeInfo.NumberHandling = null;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Writes a null array as null, otherwise each int as a JSON number. For example, new[] {
        /// 1, 2, 3 } becomes [1,2,3] and an empty array becomes [].
        /// </summary>
        private void Int32ArraySerializeHandler(Utf8JsonWriter writer, int[] value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteNumberValue(value[i]);
            }

            writer.WriteEndArray();
        }

        /// <summary>
        /// Cached accessor for string metadata.
        /// </summary>
        public JsonTypeInfo<string> String
        {
            get => _String ?? (_String = (JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string)));
        }

        /// <summary>
        /// Single strings use the built-in StringConverter unless a registered converter claims
        /// string.
        /// </summary>
        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Returns the static s_defaultOptions instance, so every context instance reports the same
        /// object here, whichever constructor made it.
        /// </summary>
        protected override JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiLayoutJsonContext"/> class.
        /// </summary>
        public UiLayoutJsonContext() : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiLayoutJsonContext"/> class.
        /// </summary>
        public UiLayoutJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

        /// <summary>
        /// Returns true with value metadata wrapping a converter when one in options.Converters
        /// accepts the type, and false with null otherwise. Wrapping as plain value metadata means
        /// the custom converter handles the whole value, including lists and arrays, with no
        /// per-element metadata. On false the caller must build its own metadata, which every
        /// Create_ method above does before using jsonTypeInfo.
        /// </summary>
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null;
            return false;
        }

        /// <summary>
        /// Scans options.Converters in registration order and returns the first that accepts the
        /// type, so with converters A then B both able to handle List&lt;string&gt;, A is used.
        /// Null entries are skipped, and null is returned when nothing matches.
        /// </summary>
        private static JsonConverter? GetRuntimeConverterForType(global::System.Type type, JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? converter = options.Converters[i];
                if (converter != null && converter.CanConvert(type))
                {
                    // CanConvert was just checked, so the expansion skips repeating it.
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        /// <summary>
        /// Turns a matching converter into one that can be used directly: a factory is asked for a
        /// concrete converter for this type, and a plain converter is returned unchanged. With
        /// validateCanConvert true, an incompatible converter throws before any factory call.
        /// </summary>
        private static JsonConverter ExpandConverter(global::System.Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new global::System.InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options);
                // A factory returning null, or returning another factory, cannot serve as a value
                // converter, so this is reported as an InvalidOperationException instead of being
                // passed on.
                if (converter == null || converter is JsonConverterFactory)
                {
                    throw new global::System.InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }

        /// <summary>
        /// Looks the type up through Options and returns null for a type the options cannot
        /// describe, instead of throwing.
        /// </summary>
        public override JsonTypeInfo? GetTypeInfo(global::System.Type type)
        {
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }

        /// <summary>
        /// Matches the type by exact equality against the fixed set listed here and calls the
        /// matching Create_ method with the options passed in, not this.Options. Derived types,
        /// interfaces and other generic arguments are not matched: typeof(List&lt;string&gt;)
        /// reaches Create_ListString, while typeof(IList&lt;string&gt;) or typeof(long) returns
        /// null. A new model type needs both a case here and a Create_ method.
        /// </summary>
        JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(global::System.Type type, JsonSerializerOptions options)
        {
            return
                type == typeof(bool) ? Create_Boolean(options) :
                type == typeof(float) ? Create_Single(options) :
                type == typeof(global::Shared.UiLayout.UiChatColours) ? Create_UiChatColours(options) :
                type == typeof(global::Shared.UiLayout.UiDialogLayout) ? Create_UiDialogLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudActionBarButton) ? Create_UiHudActionBarButton(options) :
                type == typeof(global::Shared.UiLayout.UiHudActionBarLayout) ? Create_UiHudActionBarLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudActionBarSlot) ? Create_UiHudActionBarSlot(options) :
                type == typeof(global::Shared.UiLayout.UiHudActionId) ? Create_UiHudActionId(options) :
                type == typeof(global::Shared.UiLayout.UiHudActionSlot) ? Create_UiHudActionSlot(options) :
                type == typeof(global::Shared.UiLayout.UiHudAnchor) ? Create_UiHudAnchor(options) :
                type == typeof(global::Shared.UiLayout.UiHudDiamondButton) ? Create_UiHudDiamondButton(options) :
                type == typeof(global::Shared.UiLayout.UiHudDiamondLayout) ? Create_UiHudDiamondLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudDiamondSlot) ? Create_UiHudDiamondSlot(options) :
                type == typeof(global::Shared.UiLayout.UiHudLayout) ? Create_UiHudLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudStatBarKind) ? Create_UiHudStatBarKind(options) :
                type == typeof(global::Shared.UiLayout.UiHudStatBarLayout) ? Create_UiHudStatBarLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudVitalGaugeLayout) ? Create_UiHudVitalGaugeLayout(options) :
                type == typeof(global::Shared.UiLayout.UiHudWidgetLayout) ? Create_UiHudWidgetLayout(options) :
                type == typeof(global::Shared.UiLayout.UiInventoryLayout) ? Create_UiInventoryLayout(options) :
                type == typeof(global::Shared.UiLayout.UiLayoutDocument) ? Create_UiLayoutDocument(options) :
                type == typeof(global::Shared.UiLayout.UiLayoutMetadata) ? Create_UiLayoutMetadata(options) :
                type == typeof(global::Shared.UiLayout.UiPlayerGaugeLayout) ? Create_UiPlayerGaugeLayout(options) :
                type == typeof(global::Shared.UiLayout.UiPoint) ? Create_UiPoint(options) :
                type == typeof(global::Shared.UiLayout.UiSize) ? Create_UiSize(options) :
                type == typeof(global::Shared.UiLayout.UiTheme) ? Create_UiTheme(options) :
                type == typeof(global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudVitalGaugeLayout>) ? Create_DictionaryStringUiHudVitalGaugeLayout(options) :
                type == typeof(global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudWidgetLayout>) ? Create_DictionaryStringUiHudWidgetLayout(options) :
                type == typeof(global::System.Collections.Generic.Dictionary<string, global::System.Text.Json.JsonElement>) ? Create_DictionaryStringJsonElement(options) :
                type == typeof(global::System.Collections.Generic.Dictionary<string, int[]>) ? Create_DictionaryStringInt32Array(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiDialogLayout>) ? Create_ListUiDialogLayout(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarButton>) ? Create_ListUiHudActionBarButton(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarLayout>) ? Create_ListUiHudActionBarLayout(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarSlot>) ? Create_ListUiHudActionBarSlot(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionSlot>) ? Create_ListUiHudActionSlot(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudDiamondButton>) ? Create_ListUiHudDiamondButton(options) :
                type == typeof(global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudStatBarLayout>) ? Create_ListUiHudStatBarLayout(options) :
                type == typeof(global::System.Collections.Generic.List<string>) ? Create_ListString(options) :
                type == typeof(global::System.DateTimeOffset) ? Create_DateTimeOffset(options) :
                type == typeof(global::System.Text.Json.JsonElement) ? Create_JsonElement(options) :
                type == typeof(int) ? Create_Int32(options) :
                type == typeof(int[]) ? Create_Int32Array(options) :
                type == typeof(string) ? Create_String(options) :
                null;
        }
    }
}
