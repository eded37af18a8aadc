#pragma warning disable CS8669

namespace Shared.UiLayout
{
    internal partial class UiLayoutJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
        /// <summary>
        /// Allocates and returns a new descriptor array on each call, bound to the options passed
        /// in, so converters, naming policy and ignore rules are resolved against those options.
        /// The library keeps the descriptors in the order given, and that is the member order it
        /// uses when writing UiHudLayout from metadata.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] UiHudLayoutPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length must equal the number of slots filled below, indices 0 through 12. If a
            // member is added without growing the array, the new assignment throws
            // IndexOutOfRangeException. If the array is grown without filling the new slot, it is
            // left holding null.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[13];

            // In every descriptor the generic argument is the member's declared type, so the typed
            // getter and setter lambdas compile only if the two match exactly.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // IsProperty and IsPublic record that the member is a public property rather than
                // a field. IsVirtual false records that it is not overridable.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).Version,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).Version = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Version",
                JsonPropertyName = null
            };
            // Converter null makes the library look up a converter by property type from the
            // options. IgnoreCondition null falls back to the options' DefaultIgnoreCondition.
            // JsonPropertyName null means "Version" is the key, passed through the options'
            // PropertyNamingPolicy if one is set.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info0);

            // The default bool handling accepts only JSON true or false. A quoted "true" fails on
            // read.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).EditMode,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).EditMode = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "EditMode",
                JsonPropertyName = null
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // NumberHandling default leaves the options' number rules in force. A quoted "8"
                // for GridSize is therefore rejected unless the options allow reading numbers from
                // strings. A value such as 3000000000 does not fit an int and fails on read.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).GridSize,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).GridSize = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "GridSize",
                JsonPropertyName = null
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info2);

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).SnapToGrid,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).SnapToGrid = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SnapToGrid",
                JsonPropertyName = null
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info3);

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).SnapToEdges,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).SnapToEdges = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SnapToEdges",
                JsonPropertyName = null
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info4);

            // Dictionary members map each JSON object member to one string key with a nested
            // widget layout as its value. A JSON null assigns null through the setter. An absent
            // member leaves whatever the constructor set.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudWidgetLayout>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).Widgets,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).Widgets = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Widgets",
                JsonPropertyName = null
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudWidgetLayout>>(options, info5);

            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudVitalGaugeLayout>>
            {
                // VitalGauges follows the same dictionary shape with gauge layouts as values, so
                // gauges are addressed by string key rather than by position.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).VitalGauges,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).VitalGauges = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "VitalGauges",
                JsonPropertyName = null
            };
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, global::Shared.UiLayout.UiHudVitalGaugeLayout>>(options, info6);

            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionSlot>>
            {
                // List members keep JSON array order. Under the default replace behaviour the
                // library reads into a new list and the setter assigns it, so the object's
                // existing list is replaced, not appended to.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).ActionLauncherSlots,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).ActionLauncherSlots = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ActionLauncherSlots",
                JsonPropertyName = null
            };
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionSlot>>(options, info7);

            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarLayout>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).ActionBars,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).ActionBars = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ActionBars",
                JsonPropertyName = null
            };
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarLayout>>(options, info8);

            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarSlot>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).ActionBarSlots,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).ActionBarSlots = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ActionBarSlots",
                JsonPropertyName = null
            };
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudActionBarSlot>>(options, info9);

            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudStatBarLayout>>
            {
                // StatBars elements use the UiHudStatBarLayout contract that this context also
                // exposes through the UiHudStatBarLayout property below.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).StatBars,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).StatBars = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "StatBars",
                JsonPropertyName = null
            };
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.List<global::Shared.UiLayout.UiHudStatBarLayout>>(options, info10);

            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Shared.UiLayout.UiHudDiamondLayout>
            {
                // MirStyleDiamond is a single nested object rather than a collection. A JSON null
                // sets it to null, and an absent member leaves the constructed value in place.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).MirStyleDiamond,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).MirStyleDiamond = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MirStyleDiamond",
                JsonPropertyName = null
            };
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Shared.UiLayout.UiHudDiamondLayout>(options, info11);

            // On read, any JSON member whose name matches none of the other twelve descriptors is
            // stored here as a JsonElement under its name. On write, those entries are emitted
            // back as ordinary members, so unrecognised settings survive a load-and-save round
            // trip. The library allows only one such member per type.
            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.Dictionary<string, global::System.Text.Json.JsonElement>>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Shared.UiLayout.UiHudLayout),
                Converter = null,
                Getter = static obj => ((global::Shared.UiLayout.UiHudLayout)obj).ExtensionData,
                Setter = static (obj, value) => ((global::Shared.UiLayout.UiHudLayout)obj).ExtensionData = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = true,
                NumberHandling = default,
                PropertyName = "ExtensionData",
                JsonPropertyName = null
            };
            // The catch-all descriptor sits in the same array as ordinary properties. The library
            // singles it out by its IsExtensionData flag, not by its index.
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.Dictionary<string, global::System.Text.Json.JsonElement>>(options, info12);

            // Because each call allocates a new array, two different options instances end up with
            // independent descriptor sets.
            return properties;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarKind> UiHudStatBarKind
        {
            // The first read calls Options.GetTypeInfo and stores the result in the backing field
            // through ??=, and later reads return the stored contract. The cast is needed because
            // GetTypeInfo returns the non-generic JsonTypeInfo. Two concurrent first reads may
            // both call GetTypeInfo, and the later assignment wins.
            get => _UiHudStatBarKind ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarKind>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiHudStatBarKind));
        }

        /// <summary>
        /// Builds the enum contract. If the options carry a converter that handles
        /// UiHudStatBarKind, the contract from that converter is used as is. Otherwise the
        /// library's own enum converter is used.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarKind> Create_UiHudStatBarKind(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiHudStatBarKind>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarKind> jsonTypeInfo))
            {
                // The library's enum converter writes each value as its underlying integer.
                // Renumbering the enum members therefore changes the meaning of layouts saved
                // earlier.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::Shared.UiLayout.UiHudStatBarKind>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.GetEnumConverter<global::Shared.UiLayout.UiHudStatBarKind>(options));
            }

            // The tag is set on both branches, so the contract names this context as its source
            // even when a converter from the options supplied it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarLayout> UiHudStatBarLayout
        {
            // Uses the same lazy caching as the enum property, here for the stat-bar layout
            // contract.
            get => _UiHudStatBarLayout ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarLayout>)Options.GetTypeInfo(typeof(global::Shared.UiLayout.UiHudStatBarLayout));
        }

        /// <summary>
        /// Builds the object contract for UiHudStatBarLayout when no converter in the options
        /// claims the type.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarLayout> Create_UiHudStatBarLayout(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Shared.UiLayout.UiHudStatBarLayout>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Shared.UiLayout.UiHudStatBarLayout> jsonTypeInfo))
            {
                // PropertyMetadataInitializer ignores its argument and captures options.
                // UiHudStatBarLayoutPropInit therefore runs against the same options as this
                // contract, and only when the library first asks for members. SerializeHandler
                // provides a direct writer that the library may use instead of walking those
                // members.
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Shared.UiLayout.UiHudStatBarLayout>
                {
                    // With ObjectWithParameterizedConstructorCreator null, deserialization always
                    // starts from the parameterless constructor's defaults and then calls setters
                    // only for the members present in the JSON.
                    ObjectCreator = () => new global::Shared.UiLayout.UiHudStatBarLayout(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => UiHudStatBarLayoutPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = UiHudStatBarLayoutSerializeHandler
                };

                // CreateObjectInfo combines these values with the options. The member list itself
                // stays deferred until the initializer above is invoked.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Shared.UiLayout.UiHudStatBarLayout>(options, objectInfo);
                // A default value adds no type-level number-handling override, so the options and
                // the per-member settings decide.
                jsonTypeInfo.NumberHandling = default;
            }

            // As with the enum, the tag is set whichever branch produced jsonTypeInfo.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CS8669
