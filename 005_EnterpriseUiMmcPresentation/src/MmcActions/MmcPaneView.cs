using System;
using System.Collections.Generic;
using System.Windows;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// What a scope node's view shows: the WPF view that its control hosts, made for the host, and the actions
    /// whose tags the console reports when the user runs them. The view is made only when the console shows it, and
    /// goes by its base in WindowsBase, so that the scope tree is built where WPF's own assemblies are not there.
    /// </summary>
    public sealed class MmcPaneView
    {
        public MmcPaneView(Func<IMmcControlHost, DependencyObject> createView, params MmcAction[] actions)
        {
            CreateView = createView;
            Actions = actions;
        }

        public Func<IMmcControlHost, DependencyObject> CreateView { get; private set; }

        public IEnumerable<MmcAction> Actions { get; private set; }
    }
}
