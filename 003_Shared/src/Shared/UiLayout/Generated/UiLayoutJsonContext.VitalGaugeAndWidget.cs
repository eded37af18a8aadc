/*
 * Supplies System.Text.Json metadata for three UI layout types so they can be read and written
 * without runtime reflection. UiHudVitalGaugeLayout gets a property table. UiHudWidgetLayout gets
 * type info, a property table and a direct writer. UiInventoryLayout gets type info. Each public
 * type-info property caches its JsonTypeInfo after the first lookup through Options. Each Create_
 * method builds that info either from a converter registered at runtime or from an object
 * description, whose property list comes from the matching PropInit method only when first needed.
 * Every getter and setter casts the boxed instance to the declaring type, so each table only works
 * with instances of that type.
 */
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace Shared.UiLayout
{
    internal partial class UiLayoutJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the property table for UiHudVitalGaugeLayout from the same options as the type
        /// info, so naming policy and converters come from them. When serialization walks this
        /// table, properties are written in the order of its entries. Colour is an int array, so it
        /// travels as a JSON array of numbers and may be null. Width, Height and Thickness are
        /// plain ints with no number-handling override of their own.
        /// </summary>
        private static JsonPropertyInfo[] UiHudVitalGaugeLayoutPropInit(JsonSerializerOptions options)
        {
            // The size must match the number of entries or the code does not build. The last entry
            // is flagged as extension data. On read, every JSON property whose name matches none
            // of the other six is kept in that dictionary under its own name, with its raw
            // JsonElement. On write, those entries are emitted back as ordinary properties, so
            // unknown settings survive a read-then-write cycle. Its setter accepts null, and a
            // null dictionary adds nothing extra to the output.
            return new JsonPropertyInfo[7]
            {
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Type,
                    Setter = delegate(object obj, string value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Type = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Type",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Style,
                    Setter = delegate(object obj, string value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Style = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Style",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Width,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Width = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Width",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Height,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Height = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Height",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Thickness,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Thickness = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Thickness",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int[]>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).Colour,
                    Setter = delegate(object obj, int[] value)
                    {
                        ((UiHudVitalGaugeLayout)obj).Colour = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Colour",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<Dictionary<string, JsonElement>>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudVitalGaugeLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudVitalGaugeLayout)obj).ExtensionData,
                    Setter = delegate(object obj, Dictionary<string, JsonElement>? value)
                    {
                        ((UiHudVitalGaugeLayout)obj).ExtensionData = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = true,
                    NumberHandling = null,
                    PropertyName = "ExtensionData",
                    JsonPropertyName = null
                })
            };
        }

        /// <summary>
        /// Returns the cached type info, fetching it once through Options.GetTypeInfo. That call
        /// resolves through the options' resolver chain, which lets a resolver customised at
        /// runtime take part. The cast holds because the info returned for
        /// typeof(UiHudWidgetLayout) is the generic form for that type. The cache is a plain field
        /// with no lock, so concurrent first calls may each fetch before one result is kept.
        /// </summary>
        public JsonTypeInfo<UiHudWidgetLayout> UiHudWidgetLayout => _UiHudWidgetLayout ?? (_UiHudWidgetLayout = (JsonTypeInfo<UiHudWidgetLayout>)Options.GetTypeInfo(typeof(UiHudWidgetLayout)));

        /// <summary>
        /// Produces the metadata for UiHudWidgetLayout under the given options; it is the factory
        /// the context uses when that type is resolved.
        /// </summary>
        private JsonTypeInfo<UiHudWidgetLayout> Create_UiHudWidgetLayout(JsonSerializerOptions options)
        {
            // If the options carry a converter registered for UiHudWidgetLayout, the helper
            // returns type info built around that converter. The object description below is then
            // skipped, so the converter alone decides how the layout is read and written.
            if (!TryGetTypeInfoForRuntimeCustomConverter<UiHudWidgetLayout>(options, out var jsonTypeInfo))
            {
                // Instances come from the parameterless constructor, so properties missing from
                // the JSON keep whatever defaults that constructor and the field initialisers
                // give. The property table is built only when first asked for. SerializeHandler
                // supplies a direct writer that the serializer may use instead of walking the
                // table.
                JsonObjectInfoValues<UiHudWidgetLayout> jsonObjectInfoValues = new JsonObjectInfoValues<UiHudWidgetLayout>
                {
                    ObjectCreator = () => new UiHudWidgetLayout(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = (JsonSerializerContext _) => UiHudWidgetLayoutPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = UiHudWidgetLayoutSerializeHandler
                };
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, jsonObjectInfoValues);
                // Null means the type adds no number-handling rule of its own. Whether quoted
                // numbers are accepted for X, Y, Scale and the other numeric members is then
                // decided by the options and by the per-property settings, which are also null.
                jsonTypeInfo.NumberHandling = null;
            }
            // Set in both branches, so the info records this context as its source even when a
            // runtime converter supplied it. This happens before the info is handed back to the
            // caller.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Property table for UiHudWidgetLayout. No entry is flagged as extension data, so JSON
        /// properties that match none of the nine are not stored and are lost across a
        /// read-then-write cycle. Each JsonPropertyName is null, so the JSON name is the
        /// PropertyName after any naming policy in the options is applied.
        /// </summary>
        private static JsonPropertyInfo[] UiHudWidgetLayoutPropInit(JsonSerializerOptions options)
        {
            // The size must match the entries. The entries should also stay in step with the
            // hand-written sequence in UiHudWidgetLayoutSerializeHandler, which names the same
            // members itself. A property added here but not there is read from JSON but left out
            // whenever the direct writer is used.
            return new JsonPropertyInfo[9]
            {
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).X,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudWidgetLayout)obj).X = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "X",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).Y,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudWidgetLayout)obj).Y = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Y",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).LayoutColumns,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudWidgetLayout)obj).LayoutColumns = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "LayoutColumns",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).LayoutRows,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudWidgetLayout)obj).LayoutRows = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "LayoutRows",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).LayoutSlotSize,
                    Setter = delegate(object obj, int value)
                    {
                        ((UiHudWidgetLayout)obj).LayoutSlotSize = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "LayoutSlotSize",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<float>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).Scale,
                    Setter = delegate(object obj, float value)
                    {
                        ((UiHudWidgetLayout)obj).Scale = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Scale",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<float>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).Opacity,
                    Setter = delegate(object obj, float value)
                    {
                        ((UiHudWidgetLayout)obj).Opacity = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Opacity",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<bool>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).Visible,
                    Setter = delegate(object obj, bool value)
                    {
                        ((UiHudWidgetLayout)obj).Visible = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Visible",
                    JsonPropertyName = null
                }),
                JsonMetadataServices.CreatePropertyInfo(options, new JsonPropertyInfoValues<UiHudAnchor>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(UiHudWidgetLayout),
                    Converter = null,
                    Getter = (object obj) => ((UiHudWidgetLayout)obj).Anchor,
                    Setter = delegate(object obj, UiHudAnchor value)
                    {
                        ((UiHudWidgetLayout)obj).Anchor = value;
                    },
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Anchor",
                    JsonPropertyName = null
                })
            };
        }

        /// <summary>
        /// Writes a UiHudWidgetLayout straight to the writer in a fixed member order, without
        /// consulting the property table or its getters. Its property names come from the PropName_
        /// fields of this context, not from the options at call time. Because of this, the fixed
        /// order and names must agree with UiHudWidgetLayoutPropInit for both paths to produce the
        /// same JSON.
        /// </summary>
        private void UiHudWidgetLayoutSerializeHandler(Utf8JsonWriter writer, UiHudWidgetLayout? value)
        {
            // A null layout becomes the JSON literal null rather than an empty object. Returning
            // at once keeps the object markers and members from being written around it.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            // For example, a layout with X 10, Y 20, LayoutColumns 4, LayoutRows 2, LayoutSlotSize
            // 32, Scale 1.5, Opacity 1 and Visible true is written as these eight values in
            // exactly this order, followed by the anchor. Integers are written as written, with no
            // quoting.
            writer.WriteNumber(PropName_x, value.X);
            writer.WriteNumber(PropName_y, value.Y);
            writer.WriteNumber(PropName_layoutColumns, value.LayoutColumns);
            writer.WriteNumber(PropName_layoutRows, value.LayoutRows);
            writer.WriteNumber(PropName_layoutSlotSize, value.LayoutSlotSize);
            // Scale and Opacity are floats written as JSON numbers. Utf8JsonWriter refuses NaN and
            // infinities by throwing, so a layout holding such a value stops the write partway
            // through the object.
            writer.WriteNumber(PropName_scale, value.Scale);
            writer.WriteNumber(PropName_opacity, value.Opacity);
            // Visible is written as the JSON literal true or false, never as a number.
            writer.WriteBoolean(PropName_visible, value.Visible);
            // The anchor is not a primitive the writer can emit in one call, so only its name is
            // written here. Its value must follow immediately, or the writer is left expecting a
            // value.
            writer.WritePropertyName(PropName_anchor);
            // Hands the anchor to this context's UiHudAnchor type info. Whatever representation
            // that info defines is written directly after the property name, with the same writer
            // and no separate buffer.
            JsonSerializer.Serialize(writer, value.Anchor, UiHudAnchor);
            // Closes the object opened at the start. It must pair with WriteStartObject for the
            // output to be a complete JSON object, and it is skipped only on the null path, where
            // no object was opened.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Same lazy, unlocked caching as the widget property, for UiInventoryLayout. It resolves
        /// through Options.GetTypeInfo once and then returns the stored info.
        /// </summary>
        public JsonTypeInfo<UiInventoryLayout> UiInventoryLayout => _UiInventoryLayout ?? (_UiInventoryLayout = (JsonTypeInfo<UiInventoryLayout>)Options.GetTypeInfo(typeof(UiInventoryLayout)));

        /// <summary>
        /// Builds the metadata for UiInventoryLayout in the same way as for UiHudWidgetLayout: it
        /// checks for a runtime converter first, then builds an object description.
        /// </summary>
        private JsonTypeInfo<UiInventoryLayout> Create_UiInventoryLayout(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<UiInventoryLayout>(options, out var jsonTypeInfo))
            {
                // SerializeHandler is null, so this type has no direct writer. Unless a runtime
                // converter took over above, writing walks the property table that
                // UiInventoryLayoutPropInit builds on first use. Instances again come from the
                // parameterless constructor.
                JsonObjectInfoValues<UiInventoryLayout> jsonObjectInfoValues = new JsonObjectInfoValues<UiInventoryLayout>
                {
                    ObjectCreator = () => new UiInventoryLayout(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = (JsonSerializerContext _) => UiInventoryLayoutPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = null
                };
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo(options, jsonObjectInfoValues);
                // As for the widget type, the options alone decide how numbers are handled.
                jsonTypeInfo.NumberHandling = null;
            }
            // Records this context as the source, in either branch, before the info is returned.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
