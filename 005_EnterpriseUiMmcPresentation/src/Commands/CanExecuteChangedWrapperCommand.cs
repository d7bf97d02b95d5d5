/*
 * Wraps another command and adds its own on/off switch. CanExecute is true only when the wrapped
 * command allows it and EnableExecute has been called. The switch starts off, so nothing runs
 * until EnableExecute.
 */
using Enterprise.Common;
using Enterprise.Common.Aop;
using System;
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Commands
{
  public sealed class CanExecuteChangedWrapperCommand : ICommand
  {
    private readonly ICommand _wrappedCommand;
    private bool _canExecute;

    public CanExecuteChangedWrapperCommand([NotEmpty, NotNull] ICommand wrappedCommand)
    {
      _wrappedCommand = wrappedCommand;
      // Forwarding the wrapped command's change notifications keeps bound controls re-querying
      // when its own state changes.
      _wrappedCommand.CanExecuteChanged += (sender, e) => RaiseCanExecuteChanged();
    }

    public void Execute([NullIsOk] object parameter)
    {
      // Only the local switch is checked here, not the wrapped command's CanExecute.
      if (_canExecute)
      {
        _wrappedCommand.Execute(parameter);
      }
    }

    public bool CanExecute([NullIsOk] object parameter)
    {
      return _wrappedCommand.CanExecute(parameter) ? _canExecute : false;
    }

    public void EnableExecute()
    {
      if (_canExecute)
      {
        return;
      }
      _canExecute = true;
      RaiseCanExecuteChanged();
    }

    public void DisableExecute()
    {
      if (!_canExecute)
      {
        return;
      }
      _canExecute = false;
      RaiseCanExecuteChanged();
    }

    public event EventHandler CanExecuteChanged = delegate { };

    private void RaiseCanExecuteChanged()
    {
      CanExecuteChanged(this, EventArgs.Empty);
    }
  }
}
