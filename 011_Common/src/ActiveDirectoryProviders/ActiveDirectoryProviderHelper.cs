namespace Common.ActiveDirectoryProviders
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Common.ActiveDirectoryConfigurationStorage;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.AspectsWeaver;
    using Enterprise.Common.Collections;

    using PostSharp.Aspects;

    /// <summary>
    /// Коллекция методов-помощников для активных Active Directory провайдеров.
    /// </summary>
    public static class ActiveDirectoryProviderHelper
    {
        /// <summary>
        /// Получает значение с использованием вызова к Active Directory, преобразовывая некоторые ошибки (из-за комплексности AD)
        /// в более понятные и удобные исключения.
        /// В основном это COMException.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="action">Действие запроса информации из Active Directory.</param>
        /// <param name="path">Путь к Active Directory, участвующий в создании исключений под различные ошибки.</param>
        /// <returns>Возвращает то, что вернул наш вызов к Active Directory в случае, если вызов не породил никакой ошибки.</returns>
        public static T ExecuteExtendingKnownActiveDirectoryComExceptions<T>(Func<T> action, string path)
        {
            try
            {
                return action();
            }
            catch (COMException comException)
            {
                // The four codes are the signed 32-bit HRESULT values carried by
                // COMException.ErrorCode; only these are translated, so any other COM error keeps
                // its original type and stack through the bare rethrow below.
                const int OperationalError = -2147016694;
                const int IncorrectUserNameFormat = -2147016646;
                const int ServerDown = -2147463168;
                const int ServiceLogonFailure = -2147023541;
                switch (comException.ErrorCode)
                {
                    // An operational error or an unreachable server is reported as a permissions
                    // problem tied to the queried path, so callers can tell which directory
                    // location failed.
                    case OperationalError:
                    case ServerDown:
                        throw new ActiveDirectoryPermissionsException(path, comException);
                    // A malformed user name or a failed service logon is reported as an access
                    // problem without a path, since it concerns the credentials rather than the
                    // location.
                    case IncorrectUserNameFormat:
                    case ServiceLogonFailure:
                        throw new ActiveDirectoryAccessException(comException);
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Отдает члена группы на основе словаря доменных свойств.
        /// </summary>
        /// <param name="properties">Словарь доменных свойств.</param>
        /// <returns>Возвращает только члена группы.</returns>
        [ArgumentsNotNull]
        public static ReadOnlyCollection<GroupMember> ConvertAdObjectToGroupMember(IDictionary<string, AdPropertyValue[]> properties)
        {
            // The indexer throws KeyNotFoundException when an attribute is absent, so the
            // dictionary must carry "proxyaddresses", "cn" and "legacyexchangedn" even if their
            // arrays are empty.
            return ConvertAdObjectToGroupMember(attributeName => properties[attributeName]);
        }

        /// <summary>
        /// Отдает члена группы на основе метода, достающего доменные свойства по имени.
        /// </summary>
        /// <param name="getAttribute">Метод для достижения доменных свойств по имени.</param>
        /// <returns>Возвращает только члена группы.</returns>
        [ArgumentsNotNull]
        public static ReadOnlyCollection<GroupMember> ConvertAdObjectToGroupMember(Func<string, IEnumerable<AdPropertyValue>> getAttribute)
        {
            // One directory object yields one member per SMTP proxy address; an object with no
            // SMTP address yields an empty collection.
            var proxyAddresses = GetItemSmtpProxyAddresses(getAttribute("proxyaddresses").Select(address => address.GetString()));
            // Every member built from one object shares the same common name and legacyExchangeDN
            // and differs only in e-mail.
            return proxyAddresses.Select(proxyAddress => new GroupMember(proxyAddress, GetStringAttribute(getAttribute, "cn", string.Empty), GetStringAttribute(getAttribute, "legacyexchangedn", string.Empty))).ToReadOnlyCollection();
        }

        private static string GetStringAttribute(Func<string, IEnumerable<AdPropertyValue>> getAttribute, string attributeName, string defaultValue)
        {
            var attribute = getAttribute(attributeName).ToArray();
            // An attribute with more than one value makes Single throw, so multi-valued "cn" or
            // "legacyexchangedn" is treated as an error rather than silently picking one.
            return attribute.Any() ? attribute.Single().GetString() : defaultValue;
        }

        private static IEnumerable<string> GetItemSmtpProxyAddresses(IEnumerable<string> proxyAddresses)
        {
            return proxyAddresses.Select(ParseProxyAddress).Where(s => !string.IsNullOrEmpty(s)).ToArray();
        }

        private static string ParseProxyAddress(string proxyAddress)
        {
            // The prefix check ignores case, so both "SMTP:" (primary) and "smtp:" (secondary)
            // addresses are kept; X400 and other address types return empty and are filtered out.
            if (string.IsNullOrEmpty(proxyAddress) || !proxyAddress.StartsWith("smtp:", true, System.Globalization.CultureInfo.InvariantCulture))
            {
                return string.Empty;
            }

            return proxyAddress.Remove(0, "smtp:".Length);
        }
    }
}
