/*
 * Adapts one DirectoryEntry to IDirectoryEntry. Child lists and property collections come back as
 * further adapters, kind checks read objectClass, and access changes edit the entry's security
 * descriptor. Property and access edits stay on the client until CommitChanges, and Dispose
 * releases the wrapped entry.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// <see cref="IDirectoryEntry"/> over a <see cref="DirectoryEntry"/>, which it owns.
    /// </summary>
    internal sealed class DirectoryEntryAdapter : IDirectoryEntry
    {
        private const string ContainerClassName = "container";
        /// <summary>
        /// An entry counts as binary data only when it has this class and also holds the property
        /// below.
        /// </summary>
        private const string BinaryDataClassName = "msDS-App-Configuration";
        private const string BinaryDataPropertyName = "msDS-ByteArray";

        private readonly DirectoryEntry _entry;

        public DirectoryEntryAdapter(DirectoryEntry entry)
        {
            _entry = entry;
        }

        public string Name
        {
            get { return _entry.Name; }
        }

        public string Path
        {
            get { return _entry.Path; }
        }

        public IDirectoryEntries Children
        {
            // Returns a new adapter on each read; every one of them works on this entry's child
            // collection.
            get { return new DirectoryEntriesAdapter(_entry.Children); }
        }

        public IPropertyCollection Properties
        {
            get { return new PropertyCollectionAdapter(_entry); }
        }

        public bool IsContainer()
        {
            return HasObjectClass(ContainerClassName);
        }

        public bool IsBinaryDataEntry()
        {
            // Both checks must pass: an entry of this class whose byte-array property is unset is
            // not treated as binary data.
            return HasObjectClass(BinaryDataClassName) && _entry.Properties.Contains(BinaryDataPropertyName);
        }

        public string GetDistinguishedName()
        {
            return (string)_entry.Properties["distinguishedName"].Value;
        }

        public IDirectoryEntry CreateContainer(string name)
        {
            // The new child is returned unsaved; call CommitChanges on the result to create it in
            // the directory.
            return Children.Add(name, ContainerClassName);
        }

        public void CommitChanges()
        {
            _entry.CommitChanges();
        }

        public void Delete()
        {
            // Removal goes through the parent's child list; the parent object is disposed here,
            // but this entry is not.
            using (var parent = _entry.Parent)
            {
                parent.Children.Remove(_entry);
            }
        }

        public DirectorySearchResults Find(string filter, params string[] propertiesToLoad)
        {
            return DirectorySearchResults.Search(_entry, filter, propertiesToLoad);
        }

        /// <summary>
        /// Adds an Allow rule with the given rights; with the default inheritance None, the rule
        /// covers this object only and not its children.
        /// </summary>
        public void SetAccess(SecurityIdentifier sid, ActiveDirectoryAccess access, ActiveDirectorySecurityInheritance inheritance = ActiveDirectorySecurityInheritance.None)
        {
            // The access list is written with the next CommitChanges only when the mask names it.
            _entry.Options.SecurityMasks = SecurityMasks.Dacl;
            // The numbers of ActiveDirectoryAccess are taken as ActiveDirectoryRights flags by a
            // plain cast.
            _entry.ObjectSecurity.AddAccessRule(new ActiveDirectoryAccessRule(sid, (ActiveDirectoryRights)access, AccessControlType.Allow, inheritance));
        }

        public SecurityIdentifier[] GetAccessAllowSids()
        {
            // Takes explicit rules only (inherited ones are excluded) and Allow rules only; a SID
            // that has several rules appears once.
            return _entry.ObjectSecurity.GetAccessRules(true, false, typeof(SecurityIdentifier))
                .Cast<ActiveDirectoryAccessRule>()
                .Where(rule => rule.AccessControlType == AccessControlType.Allow)
                .Select(rule => (SecurityIdentifier)rule.IdentityReference)
                .Distinct()
                .ToArray();
        }

        public void RemoveAccess(SecurityIdentifier sid)
        {
            // As with SetAccess, the access list is written with the next CommitChanges only when the mask names it.
            _entry.Options.SecurityMasks = SecurityMasks.Dacl;
            // Removes every Allow rule for the SID, whatever its rights; Deny rules stay.
            _entry.ObjectSecurity.RemoveAccess(sid, AccessControlType.Allow);
        }

        public void Dispose()
        {
            _entry.Dispose();
        }

        /// <summary>
        /// Looks in objectClass, which lists the class of the object and all its superclasses.
        /// </summary>
        private bool HasObjectClass(string className)
        {
            // Class names are compared ignoring case, so Container matches container.
            return _entry.Properties["objectClass"].Cast<string>()
                .Any(objectClass => string.Equals(objectClass, className, StringComparison.OrdinalIgnoreCase));
        }
    }
}
