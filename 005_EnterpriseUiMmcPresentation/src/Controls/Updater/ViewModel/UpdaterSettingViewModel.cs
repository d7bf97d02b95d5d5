/*
 * A view model for updater connection settings. It takes proxy authentication handling from the
 * generic proxy base and adds a proxy on/off flag and a ranged connection timeout, both backed by
 * one updater settings subset. The subset is given through UpdaterConnectionSettings, which
 * re-points the timeout view model and raises a change for UseProxyServer. UseProxyServer reads
 * and writes UseProxy directly on the subset, so the subset must be assigned before anything reads
 * that property.
 */
using System.Linq.Expressions;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Controls.Proxy;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel
{
    public class UpdaterSettingViewModel : ProxySettingViewModel<IProxyAuthenticationLoginSubset,
        IProxyAuthenticationPasswordSubset, IProxySettings>, IWithConnectionTimeout
    {
        private readonly SubsetRangedIntValueViewModel<IUpdaterConnectionSettingsSubset2> _connectionTimeout;
        private IUpdaterConnectionSettingsSubset2 _updaterConnectionSettings;

        public UpdaterSettingViewModel(ISubsetValidator validator, IUserNameRequester userNameRequester)
            : base(validator, userNameRequester)
        {
            // The lambda picks ConnectionTimeout as the subset value the ranged view model works
            // on. Its source object comes later, from the UpdaterConnectionSettings setter.
            _connectionTimeout = new SubsetRangedIntValueViewModel<IUpdaterConnectionSettingsSubset2>(settings => settings.ConnectionTimeout);
        }

        public IUpdaterConnectionSettingsSubset2 UpdaterConnectionSettings
        {
            get { return _updaterConnectionSettings; }
            set
            {
                _updaterConnectionSettings = value;
                _connectionTimeout.UpdatePropertySource(_updaterConnectionSettings);
                // Swapping the subset changes what UseProxyServer returns, so bindings are told to
                // re-read it.
                InvokePropertyChanged(() => UseProxyServer);
            }
        }

        public virtual bool UseProxyServer
        {
            get { return _updaterConnectionSettings.UseProxy; }
            set
            {
                _updaterConnectionSettings.UseProxy = value;
                InvokePropertyChanged(() => UseProxyServer);
                // Bindings on ProxyServerAddress are told to refresh whenever the proxy flag
                // changes.
                InvokePropertyChanged(() => ProxyServerAddress);
            }
        }

        #region IWithConnectionTimeout Members

        public RangedValueViewModel ConnectionTimeout
        {
            get { return _connectionTimeout; }
        }

        #endregion
    }
}
