/*
 * One row of a checkable list that reports each real change of its check state, first through a
 * callback and then through a property change notification.
 */
using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// An item of a checkable list: its caption and whether it is checked.
    /// </summary>
    public sealed class CheckableItemViewModel : ViewModelBase
    {
        private readonly Action<bool> _checkedChanged;
        private bool _isChecked;

        public CheckableItemViewModel(string caption, bool isChecked, Action<bool> checkedChanged)
        {
            Caption = caption;
            _isChecked = isChecked;
            _checkedChanged = checkedChanged;
        }

        public string Caption { get; private set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Setting the value the row already holds returns here, so the callback never runs
                // for a non-change and never adds an id twice.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                _checkedChanged(value);
                InvokePropertyChanged(() => IsChecked);
            }
        }
    }
}
