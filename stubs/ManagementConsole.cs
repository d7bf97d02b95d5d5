// Stands in for the MMC 3.0 SDK (Microsoft.ManagementConsole, in microsoft.managementconsole.dll), the snap-in
// host of the product's console, which no package served here provides and which is not on this machine. It
// declares only the members that the product calls; it keeps what it is given, as MMC keeps the scope tree,
// the selection of a view and the items of its actions pane, and shows none of it. The console's dialogs are
// shown modally as MMC shows them, over no window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    /// <summary>How many objects a selection holds.</summary>
    public enum SelectionMode
    {
        Single
    }

    /// <summary>Data that a selection shares with the snap-in's extensions.</summary>
    public sealed class WritableSharedData
    {
    }

    /// <summary>The identity under which MMC registers and finds a snap-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SnapInSettingsAttribute : Attribute
    {
        public SnapInSettingsAttribute(string snapInId)
        {
            SnapInId = new Guid(snapInId);
        }

        public Guid SnapInId { get; private set; }

        public string DisplayName { get; set; }
    }

    /// <summary>A snap-in: MMC creates it, initializes it and shows its root node's tree.</summary>
    public abstract class SnapIn
    {
        private readonly Advanced.Console _console = new Advanced.Console();
        private ScopeNode _rootNode;

        public ScopeNode RootNode
        {
            get { return _rootNode; }
            set
            {
                _rootNode = value;
                _rootNode.SnapIn = this;
            }
        }

        public Advanced.Console Console
        {
            get { return _console; }
        }

        /// <summary>MMC calls it once, after it has created the snap-in.</summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>MMC calls it when the console closes.</summary>
        protected virtual void OnShutdown(AsyncStatus status)
        {
        }
    }

    /// <summary>The status of an operation that MMC lets the snap-in finish later.</summary>
    public class AsyncStatus
    {
    }

    /// <summary>A node of the console's scope tree: its name, children, views and actions.</summary>
    public class ScopeNode
    {
        private readonly ScopeNodeCollection _children;
        private readonly ViewDescriptionCollection _viewDescriptions = new ViewDescriptionCollection();
        private readonly ActionsPaneItemCollection _actionsPaneItems = new ActionsPaneItemCollection();
        private SnapIn _snapIn;

        public ScopeNode()
        {
            _children = new ScopeNodeCollection(this);
        }

        public string DisplayName { get; set; }

        public object Tag { get; set; }

        public ScopeNode Parent { get; internal set; }

        public SnapIn SnapIn
        {
            get { return _snapIn ?? (Parent == null ? null : Parent.SnapIn); }
            internal set { _snapIn = value; }
        }

        public ScopeNodeCollection Children
        {
            get { return _children; }
        }

        public ViewDescriptionCollection ViewDescriptions
        {
            get { return _viewDescriptions; }
        }

        public ActionsPaneItemCollection ActionsPaneItems
        {
            get { return _actionsPaneItems; }
        }
    }

    /// <summary>The children of a scope node.</summary>
    public sealed class ScopeNodeCollection : IEnumerable<ScopeNode>
    {
        private readonly ScopeNode _parent;
        private readonly List<ScopeNode> _nodes = new List<ScopeNode>();

        internal ScopeNodeCollection(ScopeNode parent)
        {
            _parent = parent;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public ScopeNode this[int index]
        {
            get { return _nodes[index]; }
        }

        public void Add(ScopeNode node)
        {
            node.Parent = _parent;
            _nodes.Add(node);
        }

        public void Remove(ScopeNode node)
        {
            _nodes.Remove(node);
            node.Parent = null;
        }

        public IEnumerator<ScopeNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>How a view of a scope node is made.</summary>
    public abstract class ViewDescription
    {
        public string DisplayName { get; set; }

        public Type ViewType { get; set; }

        public object Tag { get; set; }
    }

    /// <summary>A view that hosts a WinForms control, made from the control's type.</summary>
    public sealed class FormViewDescription : ViewDescription
    {
        public Type ControlType { get; set; }
    }

    /// <summary>The views of a scope node.</summary>
    public sealed class ViewDescriptionCollection : IEnumerable<ViewDescription>
    {
        private readonly List<ViewDescription> _descriptions = new List<ViewDescription>();

        public int Count
        {
            get { return _descriptions.Count; }
        }

        public ViewDescription this[int index]
        {
            get { return _descriptions[index]; }
        }

        public void Add(ViewDescription description)
        {
            _descriptions.Add(description);
        }

        public IEnumerator<ViewDescription> GetEnumerator()
        {
            return _descriptions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A view of a scope node in the result pane, with its selection and the actions run on it.</summary>
    public abstract class View
    {
        private readonly SelectionData _selectionData = new SelectionData();

        public SelectionData SelectionData
        {
            get { return _selectionData; }
        }

        public ScopeNode ScopeNode { get; internal set; }

        public object ViewDescriptionTag { get; internal set; }

        /// <summary>Selects a node of the scope tree, as the user would; nothing shows the tree here.</summary>
        public void SelectScopeNode(ScopeNode node)
        {
        }

        /// <summary>MMC calls it when the view is created.</summary>
        protected virtual void OnInitialize(AsyncStatus status)
        {
        }

        /// <summary>MMC calls it when the user runs an action of the view's selection.</summary>
        protected virtual void OnSelectionAction(Action action, AsyncStatus status)
        {
        }
    }

    /// <summary>A view that hosts a WinForms control (see <see cref="IFormViewControl"/>).</summary>
    public class FormView : View
    {
        public Control Control { get; internal set; }
    }

    /// <summary>The control of a form view; MMC hands it its view once it is made.</summary>
    public interface IFormViewControl
    {
        void Initialize(FormView view);
    }

    /// <summary>An item of an actions pane.</summary>
    public abstract class ActionsPaneItem
    {
    }

    /// <summary>An action that the user can run from an actions pane; it tells when it is run.</summary>
    public class Action : ActionsPaneItem
    {
        public event EventHandler Triggered;

        public Action(string displayName, string description, int imageIndex, object tag)
        {
            DisplayName = displayName;
            Description = description;
            Tag = tag;
        }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public object Tag { get; private set; }

        /// <summary>MMC calls it when the user runs the action.</summary>
        internal void OnTriggered()
        {
            var triggered = Triggered;
            if (triggered != null)
            {
                triggered(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The items of an actions pane.</summary>
    public sealed class ActionsPaneItemCollection
    {
        private readonly List<ActionsPaneItem> _items = new List<ActionsPaneItem>();

        public void Add(ActionsPaneItem item)
        {
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerable<ActionsPaneItem> Items
        {
            get { return _items; }
        }
    }

    /// <summary>What is selected in a view: the object, its name and description, and its actions.</summary>
    public sealed class SelectionData
    {
        private readonly ActionsPaneItemCollection _actionsPaneItems = new ActionsPaneItemCollection();

        public ActionsPaneItemCollection ActionsPaneItems
        {
            get { return _actionsPaneItems; }
        }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public object SelectionObject { get; private set; }

        public void Update(object selectionObject, SelectionMode selectionMode, Guid[] nodeTypes, WritableSharedData sharedData)
        {
            SelectionObject = selectionObject;
        }

        public void Clear()
        {
            SelectionObject = null;
            DisplayName = null;
            Description = null;
            _actionsPaneItems.Clear();
        }
    }
}

namespace Microsoft.ManagementConsole.Advanced
{
    /// <summary>The console's window, over which a snap-in shows its dialogs.</summary>
    public sealed class Console
    {
        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog();
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}
