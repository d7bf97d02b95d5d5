/*
 * At run time, and once per interface, builds a sealed class that implements a subset interface
 * plus IAuditDataHolder, with a private field behind every property. Objects of those classes are
 * then created, cloned and given defaults by reflection. GenerateType emits each class into one
 * shared dynamic module under a lock and records which interface it stands for. CreateObject fills
 * the fields with empty strings, empty lists and arrays, and blank nested subsets. Clone and
 * ApplyObjectProperties copy deeply through lists, arrays and nested subsets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Configuration.Persistence;

namespace Enterprise.Configuration
{
	/// <summary>
	/// Implements subset interfaces with classes generated at run time: a generated class keeps each property of its
	/// interface (and of the interfaces it inherits) in a field of its own, and so does the login of
	/// <see cref="IAuditDataHolder"/>, which every generated class implements. A new object starts with empty strings,
	/// empty lists and blank nested subsets, so no property of a subset is null.
	/// </summary>
	public sealed class SubsetTypeManager : ISubsetTypeManager, IObjectCreator
	{
		public Type GetImplementedInterface(Type subsetType)
		{
			if (subsetType.IsInterface)
			{
				return subsetType;
			}

			Type subsetInterface;
			if (InterfacesOfGeneratedTypes.TryGetValue(subsetType, out subsetInterface))
			{
				return subsetInterface;
			}

			// A class written by hand stands for the one interface of it that no other of its interfaces inherits.
			Type[] interfaces = subsetType.GetInterfaces();
			// For a class implementing IB, which inherits IA, the candidates are IB and IA; IA is
			// assignable from IB and drops out, leaving IB. Every interface the class implements
			// counts, so a class with two unrelated interfaces fails the check.
			Type[] mostDerivedInterfaces = interfaces.Where(candidate => !interfaces.Any(other => other != candidate && candidate.IsAssignableFrom(other))).ToArray();
			Guard.CheckTrue(mostDerivedInterfaces.Length == 1, () => new ArgumentException("Type " + subsetType + " does not implement exactly one subset interface.", "subsetType"));

			return mostDerivedInterfaces[0];
		}

		/// <summary>
		/// True for the classes that this manager generated for subset interfaces.
		/// </summary>
		public static bool IsPersistenceGenerated(Type type)
		{
			// The record is static, so the types generated by any manager instance are found here.
			return InterfacesOfGeneratedTypes.ContainsKey(type);
		}

		public object CreateObject(Type subsetType)
		{
			Guard.CheckTrue(subsetType.IsInterface, () => new ArgumentException("Type " + subsetType + " is not a subset interface.", "subsetType"));

			// The generated class is cached per interface, so later calls only create an instance
			// and fill it.
			Type generatedType = GeneratedTypes.GetOrAdd(subsetType, GenerateType);
			object subset = Activator.CreateInstance(generatedType);
			foreach (PropertyInfo property in GetAllProperties(subsetType))
			{
				object initialValue = CreateInitialValue(property.PropertyType);
				// A null initial value, as for value types, leaves the field at its default, such
				// as 0 or false.
				if (initialValue != null)
				{
					// The field is looked up by the name GenerateType gave it, so both sides must
					// build the name through GetFieldName.
					generatedType.GetField(GetFieldName(property), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(subset, initialValue);
				}
			}

			return subset;
		}

		public Type GetImplementationType(Type subsetType)
		{
			Guard.CheckTrue(subsetType.IsInterface, () => new ArgumentException("Type " + subsetType + " is not a subset interface.", "subsetType"));

			return GeneratedTypes.GetOrAdd(subsetType, GenerateType);
		}

		public object CloneObjectUntyped(object source)
		{
			return Clone(source);
		}

		public void ApplyObjectProperties(object source, object target)
		{
			Type subsetInterface = GetImplementedInterface(target.GetType());
			// Each value is cloned before it is set, so the target shares no list, array or nested
			// subset with the source. The source must implement the target's subset interface, or
			// these interface properties cannot be read from it.
			foreach (PropertyInfo property in GetAllProperties(subsetInterface).Where(property => property.CanRead && property.CanWrite))
			{
				property.SetValue(target, Clone(property.GetValue(source, null)), null);
			}
		}

		T IObjectCreator.CreateObject<T>()
		{
			return (T)CreateObject(typeof(T));
		}

		T IObjectCreator.CloneObject<T>(T source)
		{
			return (T)Clone(source);
		}

		/// <summary>
		/// Sets each property of <paramref name="subsetType"/> that has a <see cref="DefaultPropertyValueAttribute"/> to
		/// that value, and the defaults of the nested subsets in the same way.
		/// </summary>
		public static void SetDefaultValues(object subset, Type subsetType)
		{
			foreach (PropertyInfo property in GetAllProperties(subsetType))
			{
				var defaultValue = property.GetCustomAttribute<DefaultPropertyValueAttribute>();
				if (defaultValue != null)
				{
					property.SetValue(subset, ConvertValue(defaultValue.Value, property.PropertyType), null);
				}
				else if (IsNestedSubsetType(property.PropertyType))
				{
					object nestedSubset = property.GetValue(subset, null);
					if (nestedSubset != null)
					{
						// A nested subset without an attribute of its own gets its inner defaults,
						// while one that has an attribute is replaced by the converted value.
						SetDefaultValues(nestedSubset, property.PropertyType);
					}
				}
			}
		}

		private object Clone(object source)
		{
			// Null, and values that ReflectionHelper counts as primitive, are returned as they
			// are.
			if (source == null || ReflectionHelper.IsPrimitiveType(source.GetType()))
			{
				return source;
			}

			var sourceList = source as ObjectList;
			if (sourceList != null)
			{
				// The copy is a new list of the same run-time type, with each item cloned in turn.
				var listClone = (ObjectList)Activator.CreateInstance(source.GetType());
				foreach (object item in sourceList)
				{
					listClone.AddObject(Clone(item));
				}
				return listClone;
			}

			var sourceArray = source as Array;
			if (sourceArray != null)
			{
				var arrayClone = Array.CreateInstance(sourceArray.GetType().GetElementType(), sourceArray.Length);
				for (int index = 0; index < sourceArray.Length; index++)
				{
					arrayClone.SetValue(Clone(sourceArray.GetValue(index)), index);
				}
				return arrayClone;
			}

			// Anything else is treated as a subset: a new blank object of its interface receives a
			// clone of each property. Audit data is therefore copied only when the subset
			// interface itself inherits IAuditDataHolder.
			Type subsetInterface = GetImplementedInterface(source.GetType());
			object clone = CreateObject(subsetInterface);
			foreach (PropertyInfo property in GetAllProperties(subsetInterface).Where(property => property.CanRead && property.CanWrite))
			{
				property.SetValue(clone, Clone(property.GetValue(source, null)), null);
			}

			return clone;
		}

		private object CreateInitialValue(Type propertyType)
		{
			if (propertyType == typeof(string))
			{
				return string.Empty;
			}
			if (propertyType.IsArray)
			{
				return Array.CreateInstance(propertyType.GetElementType(), 0);
			}
			if (ReflectionHelper.IsGenericCollection(propertyType))
			{
				Type listType = typeof(ObjectList<>).MakeGenericType(GetElementType(propertyType));
				// A collection type that ObjectList<T> cannot be assigned to gets no initial value
				// and stays null.
				return propertyType.IsAssignableFrom(listType) ? Activator.CreateInstance(listType) : null;
			}
			if (IsNestedSubsetType(propertyType))
			{
				// Nested subsets are created recursively, so every level starts blank rather than
				// null.
				return CreateObject(propertyType);
			}

			return null;
		}

		private static bool IsNestedSubsetType(Type propertyType)
		{
			return propertyType.IsInterface && !ReflectionHelper.IsGenericCollection(propertyType);
		}

		private static Type GetElementType(Type collectionType)
		{
			return new[] { collectionType }.Concat(collectionType.GetInterfaces())
				.First(candidate => candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IEnumerable<>))
				.GetGenericArguments()[0];
		}

		private static object ConvertValue(object value, Type propertyType)
		{
			Type valueType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
			if (value == null || valueType.IsInstanceOfType(value))
			{
				return value;
			}

			// For a long property with an attribute value of 30, ChangeType gives 30L; an enum
			// takes the member whose number matches, and strings are parsed with the invariant
			// culture, so "1.5" reads as 1.5 for a double.
			return valueType.IsEnum
				? Enum.ToObject(valueType, value)
				: Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
		}

		private static IEnumerable<PropertyInfo> GetAllProperties(Type subsetInterface)
		{
			// Names are not merged here, so a property declared on two interfaces appears twice.
			return new[] { subsetInterface }.Concat(subsetInterface.GetInterfaces()).SelectMany(type => type.GetProperties());
		}

		/// <summary>
		/// A property Port of type int becomes _Port_ followed by the hash code of typeof(int),
		/// while two interfaces that declare Port with different types get separate fields.
		/// </summary>
		private static string GetFieldName(PropertyInfo property)
		{
			// Properties of the same name and type from several interfaces share one field.
			return "_" + property.Name + "_" + property.PropertyType.GetHashCode().ToString(CultureInfo.InvariantCulture);
		}

		private static Type GenerateType(Type subsetInterface)
		{
			// A module builder takes one type at a time, so threads that create subsets wait for each other.
			lock (GeneratedTypesModule)
			{
				// The counter makes every type name unique, even for interfaces of one name from
				// different namespaces. Every generated class also implements IAuditDataHolder,
				// which AuditDataHolderHelper requires.
				TypeBuilder typeBuilder = GeneratedTypesModule.DefineType(
					"Enterprise.Configuration.Persistence.Generated." + subsetInterface.Name + "_" + Interlocked.Increment(ref _generatedTypesCount),
					TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.Class | TypeAttributes.Serializable,
					typeof(object),
					new[] { subsetInterface, typeof(IAuditDataHolder) });
				typeBuilder.DefineDefaultConstructor(MethodAttributes.Public);

				var fields = new Dictionary<string, FieldBuilder>();
				foreach (PropertyInfo property in GetAllProperties(subsetInterface).Concat(typeof(IAuditDataHolder).GetProperties()))
				{
					string fieldName = GetFieldName(property);
					FieldBuilder field;
					// Properties that share a field name reuse the first field defined for that
					// name.
					if (!fields.TryGetValue(fieldName, out field))
					{
						field = typeBuilder.DefineField(fieldName, property.PropertyType, FieldAttributes.Private);
						fields.Add(fieldName, field);
					}

					// Each property is an explicit implementation named after its declaring
					// interface, so same-named properties of several interfaces can coexist, each
					// bound to its own interface member by DefineMethodOverride.
					string propertyName = property.DeclaringType.FullName + "." + property.Name;
					PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(propertyName, PropertyAttributes.None, property.PropertyType, Type.EmptyTypes);
					// Private, virtual, final and new-slot is the accessor shape the runtime
					// accepts for an explicit interface implementation.
					const MethodAttributes accessorAttributes = MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.SpecialName;

					MethodInfo interfaceGetter = property.GetGetMethod();
					if (interfaceGetter != null)
					{
						MethodBuilder getter = typeBuilder.DefineMethod(property.DeclaringType.FullName + ".get_" + property.Name, accessorAttributes, property.PropertyType, Type.EmptyTypes);
						ILGenerator il = getter.GetILGenerator();
						// The getter loads this, reads the field and returns it.
						il.Emit(OpCodes.Ldarg_0);
						il.Emit(OpCodes.Ldfld, field);
						il.Emit(OpCodes.Ret);
						typeBuilder.DefineMethodOverride(getter, interfaceGetter);
						propertyBuilder.SetGetMethod(getter);
					}

					MethodInfo interfaceSetter = property.GetSetMethod();
					if (interfaceSetter != null)
					{
						MethodBuilder setter = typeBuilder.DefineMethod(property.DeclaringType.FullName + ".set_" + property.Name, accessorAttributes, null, new[] { property.PropertyType });
						ILGenerator il = setter.GetILGenerator();
						// The setter loads this and the new value, stores the value in the field
						// and returns.
						il.Emit(OpCodes.Ldarg_0);
						il.Emit(OpCodes.Ldarg_1);
						il.Emit(OpCodes.Stfld, field);
						il.Emit(OpCodes.Ret);
						typeBuilder.DefineMethodOverride(setter, interfaceSetter);
						propertyBuilder.SetSetMethod(setter);
					}
				}

				Type generatedType = typeBuilder.CreateType();
				// The type is recorded before the lock is released, so IsPersistenceGenerated and
				// GetImplementedInterface know it as soon as it is returned.
				InterfacesOfGeneratedTypes[generatedType] = subsetInterface;

				return generatedType;
			}
		}

		/// <summary>
		/// Run keeps the generated types in memory only; the single dynamic assembly and module are
		/// made once, when the class is first used.
		/// </summary>
		private static readonly ModuleBuilder GeneratedTypesModule = AppDomain.CurrentDomain
			.DefineDynamicAssembly(new AssemblyName("Enterprise.Configuration.Persistence.Generated"), AssemblyBuilderAccess.Run)
			.DefineDynamicModule("Enterprise.Configuration.Persistence.Generated");

		/// <summary>
		/// Maps each subset interface to its generated class, while the next dictionary maps each
		/// generated class back to its interface.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, Type> GeneratedTypes = new ConcurrentDictionary<Type, Type>();
		private static readonly ConcurrentDictionary<Type, Type> InterfacesOfGeneratedTypes = new ConcurrentDictionary<Type, Type>();
		private static int _generatedTypesCount;
	}
}
