/*
 * Supplies System.Text.Json source-generation metadata that lets the serializer read and write
 * UiInventoryLayout, UiLayoutDocument and UiLayoutMetadata without reflection. The PropInit
 * methods build ordered arrays of JsonPropertyInfo, each holding a JSON name, typed getter and
 * setter delegates and flags. The serializer reaches those arrays through the
 * PropertyMetadataInitializer that a Create_ method registers. Public cached properties such as
 * UiLayoutDocument ask Options for the type info once and keep the result. A document read
 * therefore goes from UiLayoutDocument's entries into nested types such as UiInventoryLayout,
 * whose own entries fill the grid and scale fields.
 */
using Shared.UiLayout;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Shared.UiLayout
{
    internal partial class UiLayoutJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the property table for UiInventoryLayout from the given options. Each entry pairs
        /// a JSON name with delegates that cast the boxed object to UiInventoryLayout and read or
        /// write one member. A wrongly typed object would throw at the cast, so the serializer must
        /// only pass UiInventoryLayout instances.
        /// </summary>
        private static JsonPropertyInfo[] UiInventoryLayoutPropInit(JsonSerializerOptions options)
        {
            // The length of 10 must equal the number of entries filled below, indices 0 through 9.
            // Adding a member means raising this size and adding a matching slot.
            JsonPropertyInfo[] array = new JsonPropertyInfo[10];
            // Converter and JsonPropertyName are null, so the int converter comes from the options
            // and the JSON key is PropertyName, subject to any naming policy on the options.
            // NumberHandling null means the options' number handling applies here too.
            JsonPropertyInfoValues<int> propertyInfo = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).VisibleSlots,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).VisibleSlots = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "VisibleSlots",
                JsonPropertyName = null
            };
            // CreatePropertyInfo turns the plain values into a live property bound to these
            // options. The slot index sets the order in which members are written. For
            // {"VisibleSlots":24,"Columns":6}, the setters at slots 0 and 1 receive 24 and 6.
            array[0] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo);
            JsonPropertyInfoValues<int> propertyInfo2 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).Columns,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).Columns = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Columns",
                JsonPropertyName = null
            };
            array[1] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo2);
            // MinColumns and MaxColumns are stored only as given. Nothing here checks that
            // MinColumns is at most MaxColumns, or that Columns lies between them.
            JsonPropertyInfoValues<int> propertyInfo3 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).MinColumns,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).MinColumns = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinColumns",
                JsonPropertyName = null
            };
            array[2] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo3);
            JsonPropertyInfoValues<int> propertyInfo4 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).MaxColumns,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).MaxColumns = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MaxColumns",
                JsonPropertyName = null
            };
            array[3] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo4);
            JsonPropertyInfoValues<int> propertyInfo5 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).CellWidth,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).CellWidth = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CellWidth",
                JsonPropertyName = null
            };
            array[4] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo5);
            JsonPropertyInfoValues<int> propertyInfo6 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).CellHeight,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).CellHeight = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CellHeight",
                JsonPropertyName = null
            };
            array[5] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo6);
            JsonPropertyInfoValues<int> propertyInfo7 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).Spacing,
                Setter = delegate (object obj, int value)
                {
                    ((UiInventoryLayout)obj).Spacing = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Spacing",
                JsonPropertyName = null
            };
            array[6] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo7);
            // Scale is the only float in this type, so its entry uses JsonPropertyValues and
            // CreatePropertyInfo with float, not int. A JSON number such as 1.25 binds here
            // directly.
            JsonPropertyInfoValues<float> propertyInfo8 = new JsonPropertyInfoValues<float>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).Scale,
                Setter = delegate (object obj, float value)
                {
                    ((UiInventoryLayout)obj).Scale = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Scale",
                JsonPropertyName = null
            };
            array[7] = JsonMetadataServices.CreatePropertyInfo<float>(options, propertyInfo8);
            // A JSON true or false sets HideLockedExpansionSlots. Under default options a quoted
            // "true" does not bind to this bool.
            JsonPropertyInfoValues<bool> propertyInfo9 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).HideLockedExpansionSlots,
                Setter = delegate (object obj, bool value)
                {
                    ((UiInventoryLayout)obj).HideLockedExpansionSlots = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "HideLockedExpansionSlots",
                JsonPropertyName = null
            };
            array[8] = JsonMetadataServices.CreatePropertyInfo<bool>(options, propertyInfo9);
            // IsExtensionData true makes this dictionary the catch-all for JSON keys that match no
            // other entry. Reading {"Columns":4,"Tint":"red"} sets Columns to 4 and stores "Tint"
            // as a JsonElement here. On write its pairs come back out as top-level properties, so
            // unknown keys survive a round trip.
            JsonPropertyInfoValues<Dictionary<string, JsonElement>> propertyInfo10 = new JsonPropertyInfoValues<Dictionary<string, JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiInventoryLayout),
                Converter = null,
                Getter = (object obj) => ((UiInventoryLayout)obj).ExtensionData,
                Setter = delegate (object obj, Dictionary<string, JsonElement>? value)
                {
                    ((UiInventoryLayout)obj).ExtensionData = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null
            };
            // The setter accepts null, so a type whose ExtensionData is null simply has no extra
            // keys to write.
            array[9] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, JsonElement>>(options, propertyInfo10);
            return array;
        }

        /// <summary>
        /// On first access this asks Options.GetTypeInfo for UiLayoutDocument and casts the result
        /// to the typed form. The ??= pattern stores the result in the backing field, so later
        /// reads skip the lookup. The cast holds because the info is requested for exactly
        /// UiLayoutDocument.
        /// </summary>
        public JsonTypeInfo<UiLayoutDocument> UiLayoutDocument => _UiLayoutDocument ?? (_UiLayoutDocument = (JsonTypeInfo<Shared.UiLayout.UiLayoutDocument>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiLayoutDocument)));

        /// <summary>
        /// Produces the type info for UiLayoutDocument under the given options. It is the
        /// counterpart of the cached property above, which reaches it through Options.
        /// </summary>
        private JsonTypeInfo<UiLayoutDocument> Create_UiLayoutDocument(JsonSerializerOptions options)
        {
            JsonTypeInfo<UiLayoutDocument> typeInfo;
            // When this call succeeds, typeInfo comes from a converter registered at runtime and
            // the generated object metadata below is not built. Otherwise the generated path runs.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiLayoutDocument>(options, out typeInfo))
            {
                // ObjectCreator and PropertyMetadataInitializer are delegates, so nothing here
                // builds properties yet. The serializer calls them when it needs an instance or
                // the property list.
                JsonObjectInfoValues<UiLayoutDocument> objectInfo = new JsonObjectInfoValues<global::Shared.UiLayout.UiLayoutDocument>
                {
                    // Deserialization starts from a parameterless construction, then applies
                    // setters only for keys that appear in the JSON. Absent keys keep whatever the
                    // constructor leaves in place.
                    ObjectCreator = () => new global::Shared.UiLayout.UiLayoutDocument(),
                    PropertyMetadataInitializer = (JsonSerializerContext _) => UiLayoutDocumentPropInit(options)
                };
                // This wraps the creator and property initializer into the object type info bound
                // to these options.
                typeInfo = JsonMetadataServices.CreateObjectInfo<global::Shared.UiLayout.UiLayoutDocument>(options, objectInfo);
                // Null leaves number handling to the options rather than fixing a policy for this
                // type.
                typeInfo.NumberHandling = null;
            }
            // This is set on both branches, including a runtime-converter result, so every
            // returned info records this context as the resolver that produced it.
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }

        /// <summary>
        /// Builds the nine-entry property table for the root UiLayoutDocument. Slots 0 to 8 are
        /// written in this order: SchemaVersion first, then Metadata, Theme, Dialogs, Inventory,
        /// PlayerGauges, Hud and ChatColours, with extension data last.
        /// </summary>
        private static JsonPropertyInfo[] UiLayoutDocumentPropInit(JsonSerializerOptions options)
        {
            // Nine slots cover the eight named members plus ExtensionData. The size must grow with
            // any new entry.
            JsonPropertyInfo[] array = new JsonPropertyInfo[9];
            JsonPropertyInfoValues<int> propertyInfo = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).SchemaVersion,
                Setter = delegate (object obj, int value)
                {
                    ((UiLayoutDocument)obj).SchemaVersion = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "SchemaVersion",
                JsonPropertyName = null
            };
            // SchemaVersion is a plain int. If the key is absent, it keeps the value the
            // parameterless constructor gave it.
            array[0] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo);
            // The ? on Metadata and on ChatColours is a nullable annotation. The same
            // non-annotated type goes to CreatePropertyInfo, so a JSON null or an absent key
            // leaves the reference null.
            JsonPropertyInfoValues<UiLayoutMetadata?> propertyInfo2 = new JsonPropertyInfoValues<UiLayoutMetadata?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).Metadata,
                Setter = delegate (object obj, UiLayoutMetadata? value)
                {
                    ((UiLayoutDocument)obj).Metadata = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Metadata",
                JsonPropertyName = null
            };
            // Metadata's own members are read through the type info for UiLayoutMetadata, which
            // Create_UiLayoutMetadata at the end of this file produces.
            array[1] = JsonMetadataServices.CreatePropertyInfo<UiLayoutMetadata>(options, propertyInfo2);
            JsonPropertyInfoValues<UiTheme> propertyInfo3 = new JsonPropertyInfoValues<UiTheme>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).Theme,
                Setter = delegate (object obj, UiTheme value)
                {
                    ((UiLayoutDocument)obj).Theme = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Theme",
                JsonPropertyName = null
            };
            array[2] = JsonMetadataServices.CreatePropertyInfo<UiTheme>(options, propertyInfo3);
            // Dialogs is a List of UiDialogLayout, so a JSON array is read element by element
            // through the type info for UiDialogLayout.
            JsonPropertyInfoValues<List<UiDialogLayout>> propertyInfo4 = new JsonPropertyInfoValues<List<UiDialogLayout>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).Dialogs,
                Setter = delegate (object obj, List<UiDialogLayout> value)
                {
                    ((UiLayoutDocument)obj).Dialogs = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Dialogs",
                JsonPropertyName = null
            };
            array[3] = JsonMetadataServices.CreatePropertyInfo<List<UiDialogLayout>>(options, propertyInfo4);
            JsonPropertyInfoValues<UiInventoryLayout> propertyInfo5 = new JsonPropertyInfoValues<UiInventoryLayout>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).Inventory,
                Setter = delegate (object obj, UiInventoryLayout value)
                {
                    ((UiLayoutDocument)obj).Inventory = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Inventory",
                JsonPropertyName = null
            };
            // The Inventory entry hands its JSON object to the UiInventoryLayout metadata, whose
            // ten-entry table is built by UiInventoryLayoutPropInit at the top of this file.
            array[4] = JsonMetadataServices.CreatePropertyInfo<UiInventoryLayout>(options, propertyInfo5);
            JsonPropertyInfoValues<UiPlayerGaugeLayout> propertyInfo6 = new JsonPropertyInfoValues<UiPlayerGaugeLayout>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).PlayerGauges,
                Setter = delegate (object obj, UiPlayerGaugeLayout value)
                {
                    ((UiLayoutDocument)obj).PlayerGauges = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "PlayerGauges",
                JsonPropertyName = null
            };
            array[5] = JsonMetadataServices.CreatePropertyInfo<UiPlayerGaugeLayout>(options, propertyInfo6);
            JsonPropertyInfoValues<UiHudLayout> propertyInfo7 = new JsonPropertyInfoValues<UiHudLayout>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).Hud,
                Setter = delegate (object obj, UiHudLayout value)
                {
                    ((UiLayoutDocument)obj).Hud = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Hud",
                JsonPropertyName = null
            };
            array[6] = JsonMetadataServices.CreatePropertyInfo<UiHudLayout>(options, propertyInfo7);
            // ChatColours, like Metadata, carries the nullable annotation in its values type.
            JsonPropertyInfoValues<UiChatColours?> propertyInfo8 = new JsonPropertyInfoValues<UiChatColours?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).ChatColours,
                Setter = delegate (object obj, UiChatColours? value)
                {
                    ((UiLayoutDocument)obj).ChatColours = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "ChatColours",
                JsonPropertyName = null
            };
            array[7] = JsonMetadataServices.CreatePropertyInfo<UiChatColours>(options, propertyInfo8);
            // The root type has its own ExtensionData catch-all. Unknown top-level document keys
            // land here, while unknown keys inside Inventory land in that object's dictionary.
            JsonPropertyInfoValues<Dictionary<string, JsonElement>> propertyInfo9 = new JsonPropertyInfoValues<Dictionary<string, JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(UiLayoutDocument),
                Converter = null,
                Getter = (object obj) => ((UiLayoutDocument)obj).ExtensionData,
                Setter = delegate (object obj, Dictionary<string, JsonElement>? value)
                {
                    ((UiLayoutDocument)obj).ExtensionData = value;
                },
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = null,
                PropertyName = "ExtensionData",
                JsonPropertyName = null
            };
            // Only the root dictionary and the one in UiInventoryLayout are marked as extension
            // data in this file. A nested key is caught by the dictionary of the object it sits
            // in.
            array[8] = JsonMetadataServices.CreatePropertyInfo<Dictionary<string, JsonElement>>(options, propertyInfo9);
            return array;
        }

        /// <summary>
        /// This caches the UiLayoutMetadata type info in the same lazy way as the UiLayoutDocument
        /// property, with its own backing field.
        /// </summary>
        public JsonTypeInfo<UiLayoutMetadata> UiLayoutMetadata => _UiLayoutMetadata ?? (_UiLayoutMetadata = (JsonTypeInfo<Shared.UiLayout.UiLayoutMetadata>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiLayoutMetadata)));

        /// <summary>
        /// Mirrors Create_UiLayoutDocument for UiLayoutMetadata. Any runtime converter for the type
        /// wins; otherwise object metadata is built from a parameterless construction and
        /// UiLayoutMetadataPropInit.
        /// </summary>
        private JsonTypeInfo<UiLayoutMetadata> Create_UiLayoutMetadata(JsonSerializerOptions options)
        {
            JsonTypeInfo<UiLayoutMetadata> typeInfo;
            // A converter registered on the options for UiLayoutMetadata takes precedence over the
            // generated metadata.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiLayoutMetadata>(options, out typeInfo))
            {
                JsonObjectInfoValues<UiLayoutMetadata> objectInfo = new JsonObjectInfoValues<global::Shared.UiLayout.UiLayoutMetadata>
                {
                    // The initializer ignores its context argument and captures the options passed
                    // to this method. Its properties are therefore built against the same options
                    // as the type info.
                    ObjectCreator = () => new global::Shared.UiLayout.UiLayoutMetadata(),
                    PropertyMetadataInitializer = (JsonSerializerContext _) => UiLayoutMetadataPropInit(options)
                };
                typeInfo = JsonMetadataServices.CreateObjectInfo<global::Shared.UiLayout.UiLayoutMetadata>(options, objectInfo);
                // As for the document type, null number handling defers to the options.
                typeInfo.NumberHandling = null;
            }
            // Set after both branches, so even a converter-backed info records this context as its
            // originating resolver.
            typeInfo.OriginatingResolver = this;
            return typeInfo;
        }
    }
}
