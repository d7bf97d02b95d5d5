using System;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.InputServices;

namespace Enterprise.Ui.Mmc.Presentation.InputServices
{
    /// <summary>
    /// Asks the user to choose an account in the directory object picker and hands on the name the picker gives
    /// it: its logon name.
    /// </summary>
    public sealed class UserNameRequester : IUserNameRequester
    {
        private readonly IAdObjectPicker _adObjectPicker;

        public UserNameRequester(IAdObjectPicker adObjectPicker)
        {
            _adObjectPicker = adObjectPicker;
        }

        /// <summary>
        /// Nothing is handed on when the picker is cancelled.
        /// </summary>
        public void RequestUserName(Action<string> nameSelected)
        {
            SelectActiveDirectoryObjectHelper.SelectAdUser(_adObjectPicker, user => nameSelected(user.Name));
        }
    }
}
