/*
 * Produces a readable description of how two configuration subsets differ, by walking both values
 * together. The public Compare maps each object to its subset interface and requires the two
 * interfaces to match. It returns an empty string for suppressed interfaces. Otherwise the private
 * Compare recurses: primitives are compared by their string form, generic collections are matched
 * item by item through identifiers, and other objects are compared property by property across the
 * interface and its inherited interfaces. Differences go to a CompareResultBuilder, and
 * ScopeStarted/ScopeFinished pairs wrap each property and each matched collection item so nested
 * differences are labelled. Added and deleted collection items are described by ValueDescriber
 * trees that the Format methods build.
 */
namespace Enterprise.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Enterprise.Common;
    using Enterprise.Common.Helpers;
    using Enterprise.Common.Reflection;
    using Enterprise.Configuration.Persistence;
    using Enterprise.Configuration.Storage;

    /// <summary>
    ///   <see cref="ISubsetComparer" /> implementation.
    /// </summary>
    /// <remarks>
    ///   This version compares only <see cref="IConfigurationSubset" /> implementations. Other objects are not supported (IList, Array,
    ///   Dictionary&lt;string, string&gt; (because these are implemented as private classes (non visible from other assemblies))).
    ///   Also, it has the limitation of support for primitive types only (int, string, DateTime, enum etc.). Please use only subset
    ///   implementations.
    /// </remarks>
    public sealed class SubsetComparer : ISubsetComparer
    {
        /// <summary>
        /// Maps a concrete type to the interface it implements; that interface decides which
        /// properties are read and whether a value is handled as a collection.
        /// </summary>
        private readonly ISubsetTypeManager _typeManager;
        private readonly IXmlSubsetSerializerProvider _subsetSerializerProvider;
        /// <summary>
        /// Keyed by property; for a listed property, the function replaces full formatting when
        /// that collection's added or deleted items are described.
        /// </summary>
        private readonly Dictionary<PropertyInfo, Func<object, string>> _specialCollectionFormatters;
        /// <summary>
        /// Keyed by the interface type of collection elements; a describer supplies the identifier
        /// used to match items and the scope name for a matched pair.
        /// </summary>
        private readonly Dictionary<Type, ICollectionItemDescriber> _identifiableItemDescribers;
        /// <summary>
        /// Checked only in the public Compare against the top-level interface; nested values are
        /// never filtered by it.
        /// </summary>
        private readonly Type[] _suppressedSubsetTypes;

        /// <summary>
        ///   Initializes a new instance of the <see cref="SubsetComparer" /> class.
        /// </summary>
        /// <param name="typeManager">The type manager.</param>
        /// <param name="subsetSerializerProvider">The subset serializer.</param>
        /// <param name="specialCollectionPropertyFormatters">The special collection property formatters.</param>
        /// <param name="identifiableItemDescribers">The identifiable item describers.</param>
        /// <param name="suppressedSubsetTypes">The subset types that should not be taken into account while comparing.</param>
        public SubsetComparer(ISubsetTypeManager typeManager, IXmlSubsetSerializerProvider subsetSerializerProvider,
            Dictionary<PropertyInfo, Func<object, string>> specialCollectionPropertyFormatters,
            Dictionary<Type, ICollectionItemDescriber> identifiableItemDescribers, 
            Type[] suppressedSubsetTypes)
        {
            // Arguments are stored without null checks, so a null dictionary or array fails only
            // when it is first used.
            _typeManager = typeManager;
            _subsetSerializerProvider = subsetSerializerProvider;
            _specialCollectionFormatters = specialCollectionPropertyFormatters;
            _identifiableItemDescribers = identifiableItemDescribers;
            _suppressedSubsetTypes = suppressedSubsetTypes;
        }

        /// <summary>
        ///   Compares two subsets.
        /// </summary>
        /// <param name="left">The left subset.</param>
        /// <param name="right">The right subset.</param>
        /// <returns>
        ///   Description of the differences, empty string if they are equal.
        /// </returns>
        /// <remarks>
        ///   The only supported configuration subsets are implementors of <see cref="IConfigurationSubset" /> interface.
        ///   This implementation compares objects based on their primitive properties. Properties of objects, such as
        ///   ICollection is resolved using recursion in order to compare their values with another collection.
        /// </remarks>
        public string Compare(object left, object right)
        {
            Type leftInterfaceType = _typeManager.GetImplementedInterface(left.GetType());
            Type rightInterfaceType = _typeManager.GetImplementedInterface(right.GetType());
            // Equal interfaces pass here, but the private Compare then also demands identical
            // runtime types, so two different classes implementing the same interface still end in
            // an ArgumentException.
            Guard.CheckTrue(leftInterfaceType == rightInterfaceType, () => new ArgumentException("Left and right are of different types."));

            if (_suppressedSubsetTypes.Contains(leftInterfaceType))
            {
                return string.Empty;
            }

            var compareResultBuilder = new CompareResultBuilder();
            // The top level is never sensitive and uses the default value and item formatters.
            Compare(left, right, leftInterfaceType, compareResultBuilder, false, DefaultFormatValue, DefaultFormat);
            return compareResultBuilder.GetResult();
        }

        private void Compare(object left, object right, Type interfaceType, CompareResultBuilder resultBuilder, bool isSensitive, Func<object, string> formatPropertyValue, Func<object, ValueDescriber> formatItem)
        {
            // This guard also covers property values, so a null property on either side throws
            // rather than being reported as a difference.
            Guard.CheckTrue(left != null && right != null, () => new InvalidOperationException("Null values are not supported."));
            Guard.CheckTrue(left.GetType() == right.GetType(), () => new ArgumentException("Left and right are to be of same type."));

            // Primitives are detected by runtime type before the collection test, which looks at
            // the declared interface or property type instead.
            if (ReflectionHelper.IsPrimitiveType(left.GetType()))
            {
                ComparePrimitives(left, right, resultBuilder, isSensitive, formatPropertyValue);
                return;
            }

            if (ReflectionHelper.IsGenericCollection(interfaceType))
            {
                // Any value whose declared type counts as a generic collection must be an
                // ObjectList at runtime, or this cast throws InvalidCastException.
                CompareCollections((ObjectList)left, (ObjectList)right, resultBuilder, formatItem);
                return;
            }

            CompareObjectProperties(left, right, interfaceType, resultBuilder);
        }

        private static void ComparePrimitives(object left, object right, CompareResultBuilder resultBuilder, bool isSensitive, Func<object, string> formatPropertyValue)
        {
            // Equal string forms count as equal, so two DateTime values that differ only in
            // milliseconds produce no difference under the default format.
            if (left.ToString() != right.ToString())
            {
                // For sensitive properties the builder is told only that something changed;
                // neither value is passed on.
                if (isSensitive)
                {
                    resultBuilder.SensitiveDifferenceDetected();
                    return;
                }
                resultBuilder.PrimitiveDifferenceDetected(left, right, formatPropertyValue);
            }
        }

        private void CompareObjectProperties(object left, object right, Type interfaceType, CompareResultBuilder resultBuilder)
        {
            foreach (PropertyInfo property in GetAllProperties(interfaceType))
            {
                CompareProperty(interfaceType, left, right, property, resultBuilder);
            }
        }

        private void CompareCollections(ObjectList leftList, ObjectList rightList, CompareResultBuilder resultBuilder, Func<object, ValueDescriber> formatItem)
        {
            // The describer comes from the left list's element type and is used for items of both
            // lists.
            var itemDescriber = GetItemDescriber(leftList.ElementType);

            // Items are matched by identifier, not by position. For example, left identifiers {A,
            // B} and right {B, C} give C as added, A as deleted, and B as a pair to compare. Each
            // check calls GetIdentifier, which with the default describer serializes the item.
            object[] added = rightList.Where(rightItem => leftList.All(leftItem => !ItemsHaveSameIdentifier(leftItem, rightItem, itemDescriber))).ToArray();

            object[] deleted = leftList.Where(leftItem => rightList.All(rightItem => !ItemsHaveSameIdentifier(leftItem, rightItem, itemDescriber))).ToArray();

            // Deletions are reported before additions.
            if (deleted.Any())
            {
                resultBuilder.ElementsDeleted(deleted.Select(formatItem));
            }
            if (added.Any())
            {
                resultBuilder.ElementsAdded(added.Select(formatItem));
            }

            // Each right item is paired with the first left item that has the same identifier.
            // Pair.Left holds the left item, or null if there is none, which is why the null
            // filter below drops added items.
            var sameItemsPairs = rightList.Select(rightItem => new Pair<object, object>(leftList.FirstOrDefault(leftItem => ItemsHaveSameIdentifier(leftItem, rightItem, itemDescriber)), rightItem));
            // Pairs whose serialized forms are equal are skipped, so recursion only descends into
            // items that really differ. Several right items with one identifier all pair with the
            // same first left item.
            var itemsToCompare = sameItemsPairs.Where(pair => pair.Left != null).Where(pair => Serialize(pair.Left) != Serialize(pair.Right));

            foreach (var items in itemsToCompare.ToArray())
            {
                // Matched items are compared with the default formatters; a special formatter
                // registered for the enclosing collection property does not carry into the item's
                // own properties.
                Type interfaceType = _typeManager.GetImplementedInterface(items.Left.GetType());

                // With the default describer, the scope name is the item's full serialized form.
                resultBuilder.ScopeStarted(itemDescriber.GetHumanReadableName(items.Left));
                Compare(items.Left, items.Right, interfaceType, resultBuilder, false, DefaultFormatValue, DefaultFormat);
                resultBuilder.ScopeFinished();
            }
        }

        /// <summary>
        /// Primitive elements, and interfaces with no registered describer, are identified by their
        /// whole serialization. A changed item of this kind is therefore reported as one deletion
        /// plus one addition, not as a nested difference.
        /// </summary>
        private ICollectionItemDescriber GetItemDescriber(Type itemType)
        {
            if (ReflectionHelper.IsPrimitiveType(itemType))
            {
                return DefaultItemDescriber;
            }
            Type itemTypeInterface = _typeManager.GetImplementedInterface(itemType);
            if (!_identifiableItemDescribers.ContainsKey(itemTypeInterface))
            {
                return DefaultItemDescriber;
            }
            return _identifiableItemDescribers[itemTypeInterface];
        }

        private static bool ItemsHaveSameIdentifier(object left, object right, ICollectionItemDescriber itemDescriber)
        {
            // Identifiers are compared with Equals on the left identifier, so they must be
            // non-null.
            return itemDescriber.GetIdentifier(left).Equals(itemDescriber.GetIdentifier(right));
        }

        private void CompareProperty(Type interfaceType, object left, object right, PropertyInfo property, CompareResultBuilder compareResultBuilder)
        {
            if (ShouldPropertyBeSkipped(property))
            {
                return;
            }

            // Every property that is not suppressed gets a scope, whether or not it differs.
            compareResultBuilder.ScopeStarted(GetPropertyName(interfaceType, property));

            var itemFormatter = _specialCollectionFormatters.ContainsKey(property) ? CollectionItemFormatter(property) : DefaultFormat;

            object leftValue = property.GetValue(left, null);
            object rightValue = property.GetValue(right, null);
            // The sensitive flag is used only when the property value itself is primitive;
            // collections and nested objects are compared without it.
            bool isSensitive = property.HasCustomAttribute<SensitiveInformationAttribute>();

            // The declared property type, not the value's runtime type, is used for the collection
            // test further down.
            Compare(leftValue, rightValue, property.PropertyType, compareResultBuilder, isSensitive, value => FormatPropertyValue(property, value), itemFormatter);

            compareResultBuilder.ScopeFinished();
        }

        private static bool ShouldPropertyBeSkipped(MemberInfo property)
        {
            return property.HasCustomAttribute<SuppressPropertyAuditAttribute>();
        }

        private static string GetPropertyName(Type interfaceType, PropertyInfo property)
        {
            // Name priority: an override declared on the subset interface, then the property's own
            // friendly-name attribute, then the plain property name.
            string overriddenPropertyName = GetOverriddenPropertyName(interfaceType, property);
            if (overriddenPropertyName.IsNotBlank())
            {
                return overriddenPropertyName;
            }

            return property.HasCustomAttribute<PropertyUserFriendlyNameAttribute>() ? property.GetCustomAttribute<PropertyUserFriendlyNameAttribute>().UserFriendlyName : property.Name;
        }

        private static string GetOverriddenPropertyName(Type interfaceType, PropertyInfo property)
        {
            // The attribute is read from the interface being compared, so a derived interface can
            // rename properties it inherits by matching their names.
            if (interfaceType.HasCustomAttribute<OverrideInheritedPropertyUserFriendlyNameAttribute>())
            {
                IEnumerable<OverrideInheritedPropertyUserFriendlyNameAttribute> customAttributes = interfaceType.GetCustomAttributes<OverrideInheritedPropertyUserFriendlyNameAttribute>();

                return customAttributes
                    .Where(attribute => attribute.PropertyName == property.Name)
                    .Select(attribute => attribute.FriendlyName)
                    .FirstOrDefault() ?? string.Empty;
            }

            return string.Empty;
        }

        private static string FormatPropertyValue(PropertyInfo property, object value)
        {
            // Attributes are tried in turn and the first that yields a value wins; enum and
            // ToString handling apply only if none does.
            foreach (var propertyUserFriendlyValueAttribute in property.GetCustomAttributes<PropertyUserFriendlyValueAttribute>())
            {
                string userFriendlyValue;
                if (propertyUserFriendlyValueAttribute.TryGetUserFriendlyValue(value, out userFriendlyValue))
                {
                    return userFriendlyValue;
                }
            }

            Type type = value.GetType();
            if (type.IsEnum)
            {
                // A value with no named field of its own, such as a combined flags value whose
                // string is "A, B", gets a null field here and falls through to ToString.
                FieldInfo enumField = type.GetField(value.ToString());
                if (enumField != null && enumField.HasCustomAttribute<EnumUserFriendlyValueAttribute>())
                {
                    return enumField.GetCustomAttribute<EnumUserFriendlyValueAttribute>().UserFriendlyValue;
                }
            }

            return value.ToString();
        }

        private ICollectionItemDescriber DefaultItemDescriber
        {
            get
            {
                // A new describer is created on each access, bound to this instance's Serialize.
                return new DefaultCollectionItemDescriber(Serialize);
            }
        }

        private string Serialize(object item)
        {
            // Primitives serialize to their string form; every other item is serialized through
            // the subset serializer provider.
            return ReflectionHelper.IsPrimitiveType(item.GetType())
                ? item.ToString()
                : _subsetSerializerProvider.SerializeSubset(item);
        }

        private ValueDescriber DefaultFormat(object item)
        {
            // Used to describe added or deleted items; the top-level name is empty and formatting
            // is never sensitive.
            return Format(item, string.Empty, TryGetInterfaceType(item), false, DefaultFormatValue, DefaultFormat);
        }

        private static string DefaultFormatValue(object value)
        {
            return value.ToString();
        }

        private Type TryGetInterfaceType(object item)
        {
            Type itemType = item.GetType();
            if (ReflectionHelper.IsPrimitiveType(itemType))
            {
                // Primitives get no interface type; Format returns for primitives before it would
                // use one.
                return null;
            }
            return _typeManager.GetImplementedInterface(itemType);
        }

        private ValueDescriber Format(object item, string name, Type interfaceType, bool isSensitive, Func<object, string> formatPropertyValue, Func<object, ValueDescriber> formatItem)
        {
            // The sensitive check comes first, so a masked value is never formatted. Unlike
            // comparison, this masks whole collections and nested objects, not just primitives.
            if (isSensitive)
            {
                return new ValueDescriber
                {
                    Name = name,
                    SimpleValue = "sensitive information",
                };
            }

            if (ReflectionHelper.IsPrimitiveType(item.GetType()))
            {
                return new ValueDescriber
                {
                    Name = name,
                    SimpleValue = formatPropertyValue(item),
                };
            }

            if (ReflectionHelper.IsGenericCollection(interfaceType))
            {
                // Each element is described with the item formatter passed in, which may be a
                // special formatter from the owning property.
                return FormatCollection((ObjectList)item, name, formatItem);
            }
            return FormatProperties(item, interfaceType, name);
        }

        private static ValueDescriber FormatCollection(ObjectList list, string name, Func<object, ValueDescriber> formatItem)
        {
            // Parts is a deferred LINQ query, so elements are formatted only when the consumer
            // enumerates it.
            return new ValueDescriber
            {
                Name = name,
                Parts = list.Select(formatItem),
            };
        }

        private ValueDescriber FormatProperties(object item, Type interfaceType, string name)
        {
            return new ValueDescriber
            {
                Name = name,
                Parts = GetAllProperties(interfaceType).Select(property => FormatProperty(interfaceType, item, property))
            };
        }

        private ValueDescriber FormatProperty(Type interfaceType, object item, PropertyInfo property)
        {
            // Chooses the formatter and sensitivity the same way CompareProperty does, so
            // comparisons and descriptions agree.
            Func<object, ValueDescriber> itemFormatter = _specialCollectionFormatters.ContainsKey(property) ? CollectionItemFormatter(property) : DefaultFormat;

            bool isSensitive = property.HasCustomAttribute<SensitiveInformationAttribute>();
            object value = property.GetValue(item, null);

            return Format(value, GetPropertyName(interfaceType, property), property.PropertyType, isSensitive, propertyValue => FormatPropertyValue(property, propertyValue), itemFormatter);
        }

        private Func<object, ValueDescriber> CollectionItemFormatter(PropertyInfo property)
        {
            Func<object, string> specialFormatter = _specialCollectionFormatters[property];

            // Special items get an empty name and a flat string value; the formatter receives the
            // raw item.
            return obj =>
            {
                return new ValueDescriber
                {
                    Name = string.Empty,
                    SimpleValue = specialFormatter(obj),
                };
            };
        }

        private static IEnumerable<PropertyInfo> GetAllProperties(Type interfaceType)
        {
            // Properties from each inherited interface come first and the interface's own
            // properties last, because Union keeps the order of its first sequence.
            return GetAllInterfaces(interfaceType).SelectMany(ifaceType => ifaceType.GetProperties());
        }

        private static IEnumerable<Type> GetAllInterfaces(Type interfaceType)
        {
            var types = new Type[] { interfaceType };
            // Union also drops duplicate interface types, so properties of an interface reached
            // more than once are visited once.
            return interfaceType.GetInterfaces().Union(types);
        }

        /// <summary>
        /// Uses the serialization for both the identifier and the readable name, so two items match
        /// only when their serialized forms are identical.
        /// </summary>
        private sealed class DefaultCollectionItemDescriber : ICollectionItemDescriber
        {
            private readonly Func<object, string> _serialize;

            public DefaultCollectionItemDescriber(Func<object, string> serialize)
            {
                _serialize = serialize;
            }

            public string GetIdentifier(object item)
            {
                return _serialize(item);
            }

            public string GetHumanReadableName(object item)
            {
                return _serialize(item);
            }
        }
    }
}
