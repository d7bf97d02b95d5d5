using System;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Shows the user an error that stopped a job of the user interface.
    /// </summary>
    public interface IGeneralErrorPresenter
    {
        void PresentError(Exception exception);
    }
}
