/*
 * Holds one named statistic: a type tag, a display name and an unsigned count. Name and Value
 * raise change notifications through the base class, but Type does not.
 */
using System.Linq.Expressions;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class StatistcsItemViewModel : ViewModelBase
    {
        private string _name;
        private uint _value;

        public StatistcsItemViewModel(IncidentStatusFilterOperations type)
        {
            // Assigning through the setter replaces the initial null with an empty string and
            // raises one notification.
            Type = type;
            Name = string.Empty;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The setter returns early on an equal value, so reassigning the same text fires
                // no notification.
                if(_name == value)
                {
                    return;
                }

                _name = value;

                InvokePropertyChanged(() => Name);
            }
        }

        public uint Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;

                InvokePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Changing Type after construction sends no notification, so bound views will not refresh.
        /// </summary>
        public IncidentStatusFilterOperations Type { get; set; }
    }
}
