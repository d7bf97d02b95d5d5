namespace Common.Configuration
{
    using System;
    using System.Linq;

    using Enterprise.Common;

    /// <summary>
    /// Класс для получения информации о дженериковых типах.
    /// </summary>
    public static class GenericSubsetTypeHelper
    {
        /// <summary>
        /// Отдает тип параметра дженерик конфигурации.
        /// </summary>
        /// <param name="subsetInterface">Интерфейс конфигурации.</param>
        /// <param name="baseSubsetType">Тип конфигурации.</param>
        /// <returns>Возвращает параметр дженерик.</returns>
        public static Type GetGenericSubsetArgument(Type subsetInterface, Type baseSubsetType)
        {
            // The base type must be generic, for example an open definition such as ISubset<>,
            // otherwise the guard fails before any interface lookup.
            Guard.CheckTrue(baseSubsetType.IsGenericType, string.Format("{0} should be a generic type", baseSubsetType.Name));
            // Exactly one implemented interface must close the given generic definition and it
            // must have exactly one type argument; none or several make Single throw. For example
            // an interface implementing ISubset<Foo> yields Foo.
            return
                subsetInterface.GetInterfaces().Single(
                    baseInterface => baseInterface.IsGenericType && baseSubsetType.IsAssignableFrom(baseInterface.GetGenericTypeDefinition()))
                    .GetGenericArguments()
                    .Single();
        }
    }
}
