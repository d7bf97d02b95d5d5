// Stands in for the MMC 3.0 SDK (Microsoft.ManagementConsole, in microsoft.managementconsole.dll), the snap-in
// host of the product's console, which no package served here provides and which is not on this machine. It
// declares only the members that the product calls; it keeps what it is given, as MMC keeps the selection
// of a view and the items of its actions pane.
using System;
using System.Collections.Generic;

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

    /// <summary>A node of the console's scope tree.</summary>
    public class ScopeNode
    {
    }

    /// <summary>An item of an actions pane.</summary>
    public abstract class ActionsPaneItem
    {
    }

    /// <summary>An action that the user can run from an actions pane.</summary>
    public class Action : ActionsPaneItem
    {
        public Action(string displayName, string description, int imageIndex, object tag)
        {
            DisplayName = displayName;
            Description = description;
            Tag = tag;
        }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public object Tag { get; private set; }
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
