using System.Linq;
using System.Security.Principal;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Собирает SID-ы для роли от нескольких провайдеров
    /// </summary>
    public sealed class AggregatedRoleSidProvider : IRoleSidProvider
    {
        private readonly IRoleSidProvider[] _roleSidProviders;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AggregatedRoleSidProvider"/>.
        /// </summary>
        public AggregatedRoleSidProvider(params IRoleSidProvider[] roleSidProviders)
        {
            _roleSidProviders = roleSidProviders;
        }

        /// <summary>
        /// Duplicate SIDs returned by several providers appear once, in first-seen order; with no
        /// providers the result is empty.
        /// </summary>
        public SecurityIdentifier[] GetSidsForRole(UserRole role)
        {
            return
                _roleSidProviders.Select(provider => provider.GetSidsForRole(role)).SelectMany(sids => sids).Distinct().
                    ToArray();
        }
    }
}
