/*
 * Lets a view attach ICommands to a TreeView that run when the right mouse button is released over
 * an item or when the selected item changes. Each attached property is built by
 * EventBehaviourFactory from a private behaviour class; its constructor registers a routed-event
 * handler, and CheckSender rejects any element that is not a TreeView. The right-click path
 * hit-tests the clicked element's position and climbs the visual tree to the nearest TreeViewItem,
 * passing that item's DataContext to ExecuteCommand. The selection path passes the tree view's
 * SelectedItem instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Enterprise.Common;
using Enterprise.Ui.Mmc.Presentation.Helpers.Commands;
using PostSharp.Aspects.Advices;

namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour.AttachedEvents
{
    public static class TreeViewBehaviour
    {
        /// <summary>
        /// Holds the command for right-button release; the behaviour instance given here supplies
        /// the event registration and the TreeView check.
        /// </summary>
        public static readonly DependencyProperty MouseRightButtonUpActionProperty = EventBehaviourFactory.CreateCommandExecutionBehaviour("MouseRightButtonUpAction",
            typeof(TreeViewBehaviour), new MouseRightButtonUpActionBehaviour());

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static void SetSelectionChangedAction(DependencyObject element, ICommand command)
        {
            element.SetValue(SelectionChangedActionProperty, command);
        }

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static ICommand GetSelectionChangedAction(DependencyObject element)
        {
            return (ICommand)element.GetValue(SelectionChangedActionProperty);
        }

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static void SetMouseRightButtonUpAction(DependencyObject element, ICommand value)
        {
            element.SetValue(MouseRightButtonUpActionProperty, value);
        }

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static ICommand GetMouseRightButtonUpAction(DependencyObject element)
        {
            return (ICommand)element.GetValue(MouseRightButtonUpActionProperty);
        }

        private class MouseRightButtonUpActionBehaviour : ExecuteCommandOnRoutedEventsBehaviour
        {
            public MouseRightButtonUpActionBehaviour()
            {
                // The handler is registered once per behaviour instance, at construction, before
                // any element uses the property.
                RegisterHandler(UIElement.MouseRightButtonUpEvent, MouseRightButtonUpEventHandler);
            }

            protected override void CheckSender(DependencyObject sender)
            {
                // Setting the property on anything other than a TreeView fails with
                // NotSupportedException.
                Guard.CheckTrue(sender is TreeView, () => new NotSupportedException("Only TreeView is supported."));
            }

            private void MouseRightButtonUpEventHandler(object sender, RoutedEventArgs eventArgs)
            {
                TreeViewItem clickedItem;
                if (TryGetTreeViewItemClicked((FrameworkElement)eventArgs.OriginalSource, (TreeView)sender, out clickedItem))
                {
                    var treeView = (TreeView)sender;
                    // The item's DataContext is passed, so the command receives the bound data
                    // object and not the TreeViewItem container.
                    ExecuteCommand(treeView, clickedItem.DataContext);
                }
            }

            private static bool TryGetTreeViewItemClicked(FrameworkElement sender, TreeView treeView, out TreeViewItem clickedItem)
            {
                // Maps the top-left corner (0,0) of the clicked element into tree view coordinates
                // and hit-tests that point, not the exact mouse position.
                var point = sender.TranslatePoint(new Point(0, 0), treeView);
                DependencyObject dependencyObject = treeView.InputHitTest(point) as DependencyObject;
                // Climbs parents until a TreeViewItem is found, so in nested items the innermost
                // one containing the hit wins; it stops at null when the visual root is passed.
                while (dependencyObject != null && !(dependencyObject is TreeViewItem))
                {
                    dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                }

                clickedItem = dependencyObject as TreeViewItem;
                // False when nothing was hit or no ancestor is a TreeViewItem, for example a click
                // on empty space; then no command runs.
                return clickedItem != null;
            }
        }

        private class SelectionChangedActionBehaviour : ExecuteCommandOnRoutedEventsBehaviour
        {
            public SelectionChangedActionBehaviour()
            {
                RegisterHandler(TreeView.SelectedItemChangedEvent, SelectionChangedEventHandler);
            }

            protected override void CheckSender(DependencyObject sender)
            {
                Guard.CheckTrue(sender is TreeView, () => new NotSupportedException("Only TreeView is supported."));
            }

            private void SelectionChangedEventHandler(object sender, RoutedEventArgs eventArgs)
            {
                var treeView = (TreeView)eventArgs.Source;
                // SelectedItem is the data item, or null when the selection is cleared, and the
                // command gets that value as its parameter.
                ExecuteCommand(treeView, treeView.SelectedItem);
            }
        }

        public static readonly DependencyProperty SelectionChangedActionProperty = EventBehaviourFactory.CreateCommandExecutionBehaviour("SelectionChangedAction",
            typeof(TreeViewBehaviour), new SelectionChangedActionBehaviour());
    }
}
