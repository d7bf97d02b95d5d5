using System.Windows.Input;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    /// <summary>
    /// One licence key as the server reports it, with the commands that change and remove it. Until the server's
    /// report is given, the key is the absent one.
    /// </summary>
    public sealed class LicenseViewModel : ViewModelBase
    {
        private LicenseKeyInfo _key;

        public LicenseViewModel(string caption, ICommand changeKeyCommand, ICommand removeKeyCommand, IResourceProvider resourceProvider)
        {
            Caption = caption;
            ChangeKeyCommand = changeKeyCommand;
            RemoveKeyCommand = removeKeyCommand;
            _key = LicenseKeyInfo.CreateDefaultValue(resourceProvider);
        }

        public string Caption { get; private set; }

        public ICommand ChangeKeyCommand { get; private set; }

        public ICommand RemoveKeyCommand { get; private set; }

        public LicenseKeyInfo Key
        {
            get { return _key; }
            set
            {
                _key = value;
                InvokePropertyChanged(() => Key);
                InvokePropertyChanged(() => IsExists);
            }
        }

        public bool IsExists
        {
            get { return _key.IsExists; }
        }
    }
}
