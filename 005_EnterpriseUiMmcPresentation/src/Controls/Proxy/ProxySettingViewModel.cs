using System;
using System.Windows.Input;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Proxy
{
    /// <summary>
    /// Represents <see cref="IProxySettings" /> view model.
    /// </summary>
    /// <typeparam name="TProxyAuthenticationLogin"></typeparam>
    /// <typeparam name="TProxyAuthenticationPassword"></typeparam>
    /// <typeparam name="TProxySettings"></typeparam>
    public class ProxySettingViewModel<TProxyAuthenticationLogin, TProxyAuthenticationPassword, TProxySettings>
        : ViewModelBase
        where TProxyAuthenticationLogin : class, IProxyAuthenticationLoginSubset
        where TProxyAuthenticationPassword : class, IProxyAuthenticationPasswordSubset
        where TProxySettings : class, IProxySettings
    {
        /// <summary>
        /// The settings
        /// </summary>
        private TProxySettings _settings;

        /// <summary>
        /// The authentication login
        /// </summary>
        private TProxyAuthenticationLogin _authenticationLogin;

        /// <summary>
        /// The authentication password
        /// </summary>
        private TProxyAuthenticationPassword _authenticationPassword;

        /// <summary>
        /// The show choose user dialog
        /// </summary>
        private ICommand _showChooseUserDialog;

        /// <summary>
        /// The proxy server address
        /// </summary>
        private readonly SubsetStringItemViewModel<IProxySettings> _proxyServerAddress;

        /// <summary>
        /// The proxy server port
        /// </summary>
        private readonly SubsetRangedIntValueViewModel<IProxySettings> _proxyServerPort;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySettingViewModel{TProxyAuthenticationLogin,TProxyAuthenticationPassword,TProxySettings}" /> class.
        /// </summary>
        /// <param name="validator">The validator.</param>
        /// <param name="userNameRequester">The user name requester.</param>
        public ProxySettingViewModel(ISubsetValidator validator, IUserNameRequester userNameRequester)
        {
            // These child view models are created once. The Settings setter points them at each
            // new settings object.
            _proxyServerPort =
                new SubsetRangedIntValueViewModel<IProxySettings>(settings => settings.ProxyPort);

            _proxyServerAddress =
                new SubsetStringItemViewModel<IProxySettings>(settings => settings.ProxyAddress, validator);

            ShowChooseUserDialog =
                new CommandSkeleton(() =>
                                        {
                                            // The chosen name comes back through OnNameSelected,
                                            // which writes it to the login and raises the change.
                                            userNameRequester.RequestUserName(OnNameSelected);
                                        });
        }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public TProxySettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;

                // Both children are repointed before notifying, so refreshed bindings read the new
                // settings instead of the previous object.
                ProxyServerPort.UpdatePropertySource(_settings);
                ProxyServerAddress.UpdatePropertySource(_settings);

                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Gets or sets the proxy authentication login.
        /// </summary>
        /// <value>The proxy authentication login.</value>
        public TProxyAuthenticationLogin ProxyAuthenticationLogin
        {
            get { return _authenticationLogin; }
            set
            {
                _authenticationLogin = value;

                // Only ProxyServerUserName reads from the login object, so only it is refreshed.
                InvokePropertyChanged(() => ProxyServerUserName);
            }
        }

        /// <summary>
        /// Gets or sets the proxy authentication password.
        /// </summary>
        /// <value>The proxy authentication password.</value>
        public TProxyAuthenticationPassword ProxyAuthenticationPassword
        {
            get { return _authenticationPassword; }
            set
            {
                _authenticationPassword = value;
            }
        }

        /// <summary>
        /// Gets the show choose user dialog.
        /// </summary>
        /// <value>The show choose user dialog.</value>
        public ICommand ShowChooseUserDialog
        {
            get { return _showChooseUserDialog; }
            private set
            {
                _showChooseUserDialog = value;
            }
        }

        /// <summary>
        /// Gets the proxy server address.
        /// </summary>
        /// <value>The proxy server address.</value>
        public SubsetStringItemViewModel<IProxySettings> ProxyServerAddress
        {
            get
            {
                return _proxyServerAddress;
            }
        }

        /// <summary>
        /// Gets the proxy server port.
        /// </summary>
        /// <value>The proxy server port.</value>
        public SubsetRangedIntValueViewModel<IProxySettings> ProxyServerPort
        {
            get
            {
                return _proxyServerPort;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use proxy server authentication].
        /// </summary>
        /// <value><c>true</c> if [use proxy server authentication]; otherwise, <c>false</c>.</value>
        public bool UseProxyServerAuthentication
        {
            get
            {
                // Settings must be assigned before this property is read or written; a null
                // settings object throws here.
                return _settings.UseProxyAuthentification;
            }
            set
            {
                _settings.UseProxyAuthentification = value;
                InvokePropertyChanged(() => UseProxyServerAuthentication);
            }
        }

        /// <summary>
        /// Gets or sets the name of the proxy server user.
        /// </summary>
        /// <value>The name of the proxy server user.</value>
        public string ProxyServerUserName
        {
            // ProxyAuthenticationLogin must be set first. Assigning a new login raises this
            // property's change.
            get { return ProxyAuthenticationLogin.Value; }
            set
            {
                ProxyAuthenticationLogin.Value = value;
                InvokePropertyChanged(() => ProxyServerUserName);
            }
        }

        /// <summary>
        /// Gets the proxy server user password changed.
        /// </summary>
        /// <value>The proxy server user password changed.</value>
        public ICommand ProxyServerUserPasswordChanged
        {
            get
            {
                // Every read returns a new command. Each one writes the text straight into the
                // current password object, so ProxyAuthenticationPassword must be set first.
                return new CommandSkeleton<string>(newPassword =>
                                                       {
                                                           ProxyAuthenticationPassword.Value = newPassword;
                                                       });
            }
        }

        /// <summary>
        /// Called when [name selected].
        /// </summary>
        /// <param name="name">The name.</param>
        private void OnNameSelected(String name)
        {
            // Going through the setter writes the name to the login and notifies the view in one
            // step.
            ProxyServerUserName = name;
        }
    }
}
