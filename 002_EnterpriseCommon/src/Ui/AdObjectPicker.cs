/*
 * Shows a modal dialog for choosing directory users, groups and organizational units, and returns
 * the chosen ones as ObjectSelection values. The dialog gets the Find method as a delegate and
 * calls it each time the user searches. Find reads the domain's default naming context from
 * RootDSE, runs a prefix search over several name attributes and turns each result into a
 * FoundObject. A FoundObject pairs the text shown in the list with the selection that is returned.
 * The chosen items are copied out before the dialog is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// The directory object picker: a dialog where the user types a name, finds the users, groups and
    /// organizational units of the domain whose names begin with it, and chooses some of them.
    /// </summary>
    public sealed class AdObjectPicker : IAdObjectPicker
    {
        /// <summary>
        /// These are the only attributes loaded for each object found. ToFoundObject reads all of
        /// them.
        /// </summary>
        private const string NamePropertyName = "name";
        private const string ObjectClassPropertyName = "objectClass";
        private const string ObjectGuidPropertyName = "objectGUID";
        private const string AccountNamePropertyName = "sAMAccountName";
        private const string PrincipalNamePropertyName = "userPrincipalName";

        private readonly IDirectoryEntryFactory _directoryEntryFactory;
        private readonly Func<Form, DialogResult> _showDialog;

        /// <param name="directoryEntryFactory">Searches the domain.</param>
        /// <param name="showDialog">Shows the picker's dialog modally over the console.</param>
        public AdObjectPicker(IDirectoryEntryFactory directoryEntryFactory, Func<Form, DialogResult> showDialog)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _showDialog = showDialog;
        }

        /// <summary>
        /// The name of a chosen object is its logon name (user principal name, or else account name) when it
        /// has one, else its name.
        /// </summary>
        public IEnumerable<ObjectSelection> PickObjects()
        {
            using (var dialog = new PickerDialog(Find))
            {
                // Any result other than OK, including closing the window, yields an empty
                // sequence.
                if (_showDialog(dialog) != DialogResult.OK)
                {
                    return Enumerable.Empty<ObjectSelection>();
                }

                // ToList runs while the dialog still exists, because the chosen items are read
                // from its list box, which the using block disposes.
                return dialog.ChosenObjects.Select(found => found.Selection).ToList();
            }
        }

        private IEnumerable<FoundObject> Find(string namePrefix)
        {
            string domainPath;
            using (IDirectoryEntry rootDse = _directoryEntryFactory.CreateDirectoryEntry("RootDSE".ToLdapPath()))
            {
                // The search root is the domain named by RootDSE's defaultNamingContext, so the
                // whole default domain is searched.
                domainPath = rootDse.Properties["defaultNamingContext"].Value.GetString().ToLdapPath();
            }

            // The escaped prefix plus * matches names that begin with the typed text. An empty
            // prefix gives just *, which matches every object of the chosen classes.
            string pattern = EscapeFilterValue(namePrefix) + "*";
            // Computer objects also carry the user class, so they are excluded explicitly. The
            // prefix is tried on name, displayName, sAMAccountName and userPrincipalName.
            string filter = "(&(|(&(objectClass=user)(!(objectClass=computer)))(objectClass=group)(objectClass=organizationalUnit))"
                + "(|(name=" + pattern + ")(displayName=" + pattern + ")(sAMAccountName=" + pattern + ")(userPrincipalName=" + pattern + ")))";
            // ToList runs the search within this call, and the results are sorted by their shown
            // text, ignoring case, under the current culture.
            return _directoryEntryFactory.FindByPath(domainPath, filter,
                    new[] { NamePropertyName, ObjectClassPropertyName, ObjectGuidPropertyName, AccountNamePropertyName, PrincipalNamePropertyName })
                .Items
                .Select(ToFoundObject)
                .OrderBy(found => found.Text, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        private static FoundObject ToFoundObject(IDictionary<string, AdPropertyValue[]> properties)
        {
            string name = GetString(properties, NamePropertyName);
            // The user principal name takes precedence over the account name. Either may be
            // missing, as they are for organizational units.
            string logonName = GetString(properties, PrincipalNamePropertyName) ?? GetString(properties, AccountNamePropertyName);
            // The directory lists an object's classes from the most general to its own.
            string objectClass = properties[ObjectClassPropertyName].Last().GetString();
            // For example, a group with name "Sales" and account name "SALES1" is returned as
            // "SALES1" and shown as "Sales (SALES1)". An object with no logon name is returned and
            // shown under its name alone.
            var selection = new ObjectSelection(logonName ?? name, objectClass, new Guid(properties[ObjectGuidPropertyName][0].GetBytes()));
            return new FoundObject(logonName == null ? name : string.Format("{0} ({1})", name, logonName), selection);
        }

        private static string GetString(IDictionary<string, AdPropertyValue[]> properties, string propertyName)
        {
            AdPropertyValue[] values;
            // Returns null when the property is absent or has no values; otherwise it returns the
            // first value.
            return properties.TryGetValue(propertyName, out values) && values.Length > 0 ? values[0].GetString() : null;
        }

        /// <summary>
        /// Escapes the value to stand in an LDAP filter (RFC 4515): * ( ) \ and NUL become \2a \28 \29 \5c \00.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // The input length is only the starting capacity. Each escaped character adds two more
            // characters.
            var escaped = new StringBuilder(value.Length);
            foreach (char character in value)
            {
                if ("*()\\\0".IndexOf(character) >= 0)
                {
                    // For example, the prefix a(b becomes a\28b, because ( has the character code
                    // 0x28.
                    escaped.Append('\\').Append(((int)character).ToString("x2"));
                }
                else
                {
                    escaped.Append(character);
                }
            }

            return escaped.ToString();
        }

        /// <summary>
        /// An object found in the directory as the list shows it.
        /// </summary>
        private sealed class FoundObject
        {
            public FoundObject(string text, ObjectSelection selection)
            {
                Text = text;
                Selection = selection;
            }

            public string Text { get; private set; }

            public ObjectSelection Selection { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// The name to find and Find above the objects found, which the user chooses from, and OK and Cancel; a
        /// failed search shows why in the list's place.
        /// </summary>
        private sealed class PickerDialog : Form
        {
            private readonly Func<string, IEnumerable<FoundObject>> _find;
            private readonly TextBox _nameTextBox;
            private readonly ListBox _foundList;
            private readonly Label _errorLabel;

            public PickerDialog(Func<string, IEnumerable<FoundObject>> find)
            {
                _find = find;
                IResourceProvider resources = ResourceProvider.Default;

                Text = resources.GetString_AdObjectPicker_Caption();
                StartPosition = FormStartPosition.CenterParent;
                ShowInTaskbar = false;
                MinimizeBox = false;
                ClientSize = new System.Drawing.Size(480, 360);
                Padding = new Padding(8);

                var findButton = new Button { Text = resources.GetString_AdObjectPicker_Find(), Dock = DockStyle.Right };
                findButton.Click += (sender, args) => FindObjects();
                _nameTextBox = new TextBox { Dock = DockStyle.Fill };
                // Entering the name box makes the Enter key run Find. Entering the list makes it
                // press OK instead.
                _nameTextBox.Enter += (sender, args) => AcceptButton = findButton;
                var namePanel = new Panel { Dock = DockStyle.Top, Height = 26 };
                namePanel.Controls.Add(_nameTextBox);
                namePanel.Controls.Add(findButton);

                _foundList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
                _errorLabel = new Label { Dock = DockStyle.Fill, ForeColor = System.Drawing.Color.Red, Visible = false };

                // OK stays disabled until at least one item is selected, and the
                // SelectedIndexChanged handler keeps it in step with the selection.
                var okButton = new Button { Text = resources.GetString_Common_Ok(), DialogResult = DialogResult.OK, Enabled = false };
                var cancelButton = new Button { Text = resources.GetString_Common_Cancel(), DialogResult = DialogResult.Cancel };
                _foundList.SelectedIndexChanged += (sender, args) => okButton.Enabled = _foundList.SelectedItems.Count > 0;
                _foundList.Enter += (sender, args) => AcceptButton = okButton;
                _foundList.DoubleClick += (sender, args) =>
                {
                    if (_foundList.SelectedItems.Count > 0)
                    {
                        // Setting DialogResult on a modal form closes it, so a double-click on a
                        // selected item acts like OK.
                        DialogResult = DialogResult.OK;
                    }
                };
                var buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                buttonsPanel.Controls.Add(cancelButton);
                buttonsPanel.Controls.Add(okButton);

                // WinForms docks controls in reverse order of addition. The buttons panel docks at
                // the bottom first, the prompt label takes the top, the name panel sits below it,
                // and the list and error label, added first, fill what is left.
                Controls.Add(_foundList);
                Controls.Add(_errorLabel);
                Controls.Add(namePanel);
                Controls.Add(new Label { Text = resources.GetString_AdObjectPicker_NamePrompt(), Dock = DockStyle.Top, Height = 32 });
                Controls.Add(buttonsPanel);
                CancelButton = cancelButton;
                AcceptButton = findButton;
            }

            public IEnumerable<FoundObject> ChosenObjects
            {
                // The items are the FoundObject instances added in FindObjects. Their ToString
                // supplies the text the list shows.
                get { return _foundList.SelectedItems.Cast<FoundObject>(); }
            }

            private void FindObjects()
            {
                // The old results are cleared before the search, so a failed search never leaves
                // stale results behind.
                _foundList.Items.Clear();
                ExceptionHandling.CriticalExceptionSafeHandle(
                    () =>
                    {
                        // The typed text is trimmed before the search. The list and the error
                        // label are switched back only after the search succeeds.
                        _foundList.Items.AddRange(_find(_nameTextBox.Text.Trim()).Cast<object>().ToArray());
                        _errorLabel.Visible = false;
                        _foundList.Visible = true;
                    },
                    exception =>
                    {
                        // On failure, the exception's message replaces the list until the next
                        // successful search.
                        _errorLabel.Text = exception.Message;
                        _foundList.Visible = false;
                        _errorLabel.Visible = true;
                    });
            }
        }
    }
}
