using System;
using System.Windows;
using System.Windows.Input;

namespace Enterprise.Ui.Mmc.Presentation.Helpers.Commands
{
    /// <summary>
    /// Creates the attached properties that run a command on routed events.
    /// </summary>
    public static class EventBehaviourFactory
    {
        /// <summary>
        /// Registers an attached command property named <paramref name="name"/> on <paramref name="ownerType"/>:
        /// setting a command on an element makes <paramref name="behaviour"/> run it on its events.
        /// </summary>
        public static DependencyProperty CreateCommandExecutionBehaviour(string name, Type ownerType, ExecuteCommandOnRoutedEventsBehaviour behaviour)
        {
            DependencyProperty property = DependencyProperty.RegisterAttached(name, typeof(ICommand), ownerType,
                new PropertyMetadata(null, behaviour.OnCommandChanged));
            behaviour.CommandProperty = property;
            return property;
        }
    }
}
