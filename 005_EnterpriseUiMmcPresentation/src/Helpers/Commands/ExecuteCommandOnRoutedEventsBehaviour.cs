using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Helpers.Commands
{
    /// <summary>
    /// Runs the command that an attached property holds when one of the routed events registered by the
    /// derived class reaches the element; the handlers are attached while the property holds a command.
    /// </summary>
    public abstract class ExecuteCommandOnRoutedEventsBehaviour
    {
        private readonly List<KeyValuePair<RoutedEvent, RoutedEventHandler>> _handlers = new List<KeyValuePair<RoutedEvent, RoutedEventHandler>>();

        /// <summary>
        /// The attached property that holds the command; set by <see cref="EventBehaviourFactory"/>.
        /// </summary>
        internal DependencyProperty CommandProperty { get; set; }

        protected void RegisterHandler(RoutedEvent routedEvent, RoutedEventHandler handler)
        {
            _handlers.Add(new KeyValuePair<RoutedEvent, RoutedEventHandler>(routedEvent, handler));
        }

        /// <summary>
        /// Throws when the behaviour does not serve elements like <paramref name="sender"/>.
        /// </summary>
        protected virtual void CheckSender(DependencyObject sender)
        {
        }

        /// <summary>
        /// Runs the element's command with the parameter, when it can run.
        /// </summary>
        protected void ExecuteCommand(DependencyObject sender, object parameter)
        {
            var command = (ICommand)sender.GetValue(CommandProperty);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        internal void OnCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            CheckSender(sender);
            var element = (UIElement)sender;
            foreach (KeyValuePair<RoutedEvent, RoutedEventHandler> handler in _handlers)
            {
                // Removed first, so that a command replacing another leaves one handler attached.
                element.RemoveHandler(handler.Key, handler.Value);
                if (eventArgs.NewValue != null)
                {
                    element.AddHandler(handler.Key, handler.Value);
                }
            }
        }
    }
}
