/*
 * Tests SubsetComparer on a test subset whose properties carry the audit attributes: a friendly
 * property name, a friendly enum value, sensitive information, suppressed audit, and a list of
 * rules. Subset objects are created by SubsetTypeManager acting as IObjectCreator. The comparer
 * gets PropertyListSerializer to tell items apart, no custom property formatters, RuleDescriber so
 * rules are matched by Name, and no extra types. The assertions pin the exact layout: a name line,
 * then an indented old -> new line, with deeper levels indented further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Comparing two versions of a subset: the readable difference that the audit of settings changes writes.
    /// </summary>
    public sealed class SubsetComparerTests
    {
        public enum ComparedScanMode
        {
            /// <summary>
            /// The difference shows "Fast scan" in place of Fast; Full has no such attribute and is
            /// shown by its own name.
            /// </summary>
            [EnumUserFriendlyValue("Fast scan")]
            Fast,
            Full
        }

        public interface IComparedRule
        {
            string Name { get; set; }

            int Weight { get; set; }
        }

        public interface IComparedSubset
        {
            /// <summary>
            /// The difference names this property "Scan timeout" instead of Timeout.
            /// </summary>
            [PropertyUserFriendlyName("Scan timeout")]
            int Timeout { get; set; }

            ComparedScanMode Mode { get; set; }

            [SensitiveInformation]
            string Password { get; set; }

            [SuppressPropertyAudit]
            string LastEditor { get; set; }

            IList<IComparedRule> Rules { get; set; }
        }

        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();

        [Fact]
        public void EqualSubsetsHaveNoDifferenceAndChangedValuesAreNamedAndShownOldThenNew()
        {
            IComparedSubset left = CreateSubset(timeout: 10, rules: new[] { ("Spam", 3) });
            IComparedSubset right = CreateSubset(timeout: 10, rules: new[] { ("Spam", 3) });
            // Equal subsets give string.Empty, not null.
            Assert.Equal(string.Empty, CreateComparer().Compare(left, right));

            right.Timeout = 20;
            // Mode changes only after the first comparison, so the first one sees both subsets at
            // the same default.
            right.Mode = ComparedScanMode.Fast;
            left.Mode = ComparedScanMode.Full;

            string difference = CreateComparer().Compare(left, right);

            // The old value comes first and the new one second, each quoted, four spaces under the
            // name line.
            Assert.Contains("Scan timeout:" + Environment.NewLine + "    \"10\" -> \"20\"", difference);
            Assert.Contains("Mode:" + Environment.NewLine + "    \"Full\" -> \"Fast scan\"", difference);
        }

        [Fact]
        public void SensitiveValuesAreNotShownAndSuppressedPropertiesAreNotReported()
        {
            IComparedSubset left = CreateSubset(timeout: 10, rules: new (string, int)[0]);
            IComparedSubset right = CreateSubset(timeout: 10, rules: new (string, int)[0]);
            left.Password = "old secret";
            right.Password = "new secret";
            left.LastEditor = "alice";
            right.LastEditor = "bob";

            string difference = CreateComparer().Compare(left, right);

            // A sensitive property reports a fixed phrase instead of either value.
            Assert.Contains("Password:" + Environment.NewLine + "    sensitive information changed", difference);
            Assert.DoesNotContain("secret", difference);
            // A property marked to suppress audit leaves no trace at all, neither its name nor its
            // values.
            Assert.DoesNotContain("LastEditor", difference);
            Assert.DoesNotContain("alice", difference);
        }

        [Fact]
        public void CollectionItemsAreMatchedByIdentifierAndAChangedItemShowsItsOldValueBeforeItsNewOne()
        {
            IComparedSubset left = CreateSubset(timeout: 10, rules: new[] { ("Spam", 3), ("Phishing", 5) });
            IComparedSubset right = CreateSubset(timeout: 10, rules: new[] { ("Spam", 7), ("Virus", 1) });

            // RemoveEmptyEntries drops blank lines, so only the text lines are compared.
            string[] lines = CreateComparer().Compare(left, right).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Trace: Spam is in both subsets and is matched by Name, so only its weight change 3
            // -> 7 is shown, under "Rule Spam". Phishing is only on the left, so it is listed with
            // all its properties under Deleted. Virus is only on the right, so it goes under
            // Added. Deleted comes before Added, and both come before changed items.
            Assert.Equal(new[]
            {
                "Rules:",
                "    Deleted:",
                "        Name: Phishing",
                "        Weight: 5",
                "    Added:",
                "        Name: Virus",
                "        Weight: 1",
                "    Rule Spam:",
                "        Weight:",
                "            \"3\" -> \"7\"",
            }, lines);
        }

        private IComparedSubset CreateSubset(int timeout, (string Name, int Weight)[] rules)
        {
            // CreateSubset adds to Rules without assigning it, so the created object must already
            // hold a list.
            var subset = ((IObjectCreator)_typeManager).CreateObject<IComparedSubset>();
            subset.Timeout = timeout;
            foreach (var rule in rules)
            {
                var item = ((IObjectCreator)_typeManager).CreateObject<IComparedRule>();
                item.Name = rule.Name;
                item.Weight = rule.Weight;
                subset.Rules.Add(item);
            }
            return subset;
        }

        private SubsetComparer CreateComparer()
        {
            // The empty dictionary means no property gets a custom formatter; the describer is
            // keyed by the item interface, so it applies to IComparedRule items.
            return new SubsetComparer(
                _typeManager,
                new PropertyListSerializer(),
                new Dictionary<PropertyInfo, Func<object, string>>(),
                new Dictionary<Type, ICollectionItemDescriber> { [typeof(IComparedRule)] = new RuleDescriber() },
                new Type[0]);
        }

        private sealed class RuleDescriber : ICollectionItemDescriber
        {
            public string GetIdentifier(object item)
            {
                // The Name is the identifier, so items with the same name on both sides are paired
                // as one changed item.
                return ((IComparedRule)item).Name;
            }

            public string GetHumanReadableName(object item)
            {
                return "Rule " + ((IComparedRule)item).Name;
            }
        }

        /// <summary>
        /// Writes a subset's properties as "name=value" pairs: all the comparer needs to tell equal items.
        /// </summary>
        private sealed class PropertyListSerializer : IXmlSubsetSerializerProvider
        {
            public string SerializeSubset(object subset)
            {
                // The implemented interface limits the output to its declared properties; each
                // value is written by string concatenation, so a list property adds only its
                // ToString text.
                Type subsetInterface = new SubsetTypeManager().GetImplementedInterface(subset.GetType());
                return string.Join(";", subsetInterface.GetProperties().Select(property => property.Name + "=" + property.GetValue(subset, null)));
            }

            public object DeserializeSubset(Type subsetType, string serializedSubset)
            {
                // The comparer only needs serialization here.
                throw new NotSupportedException();
            }

            public ISubsetSerializer CreateSubsetSerializer(Type subsetType)
            {
                throw new NotSupportedException();
            }
        }
    }
}
