using System;
using System.Collections;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Items that tell when their content has been replaced.
    /// </summary>
    public interface IObservableEnumerable : IEnumerable
    {
        event Action ItemsChanged;
    }
}
