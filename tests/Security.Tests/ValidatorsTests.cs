/*
 * Read validator attributes off subset interface properties by reflection, build their validators,
 * and check which values pass and what messages the failures carry. The Attribute helper fetches a
 * single attribute of a property. Further tests build a negated regex attribute directly and
 * aggregate validation results into one error text.
 */
using System;
using System.Linq;
using System.Reflection;
using Configuration.SecurityForExchange.Antispam.Engine;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The validator attributes of subset properties: what values they pass and the messages of what they fail.
    /// </summary>
    public sealed class ValidatorsTests
    {
        [Fact]
        public void DnsZoneMustBeADomainNameAndItsFailureMessageComesFromTheResourcesWithTheValue()
        {
            // The Zone property's regex attribute builds a string validator, and Validate receives
            // values as objects.
            var zoneValidator = Attribute<RegexValidatorAttribute>(typeof(IDnsListItem), nameof(IDnsListItem.Zone)).CreateValidator(typeof(string));

            Assert.True(zoneValidator.Validate("zen.spamhaus.org").IsValid);
            Assert.True(zoneValidator.Validate("bl-1.example").IsValid);
            Assert.False(zoneValidator.Validate("bad zone").IsValid);
            // A label may not start with a hyphen, while an inner hyphen, as in bl-1, passes.
            Assert.False(zoneValidator.Validate("-start.example").IsValid);
            // Null fails rather than being skipped.
            Assert.False(zoneValidator.Validate(null).IsValid);
            // The message is the resource template with the failing value put in quotes, and
            // Single shows there is one result for the failure.
            Assert.Equal("The zone \"bad zone\" is not a valid DNS zone name.", zoneValidator.Validate("bad zone").Single().Message);
        }

        [Fact]
        public void NegatedRegexValidatorFailsWhatMatches()
        {
            // With Negated set, a match is a failure. The resource ID only supplies the message.
            var attribute = new RegexValidatorAttribute { Pattern = "^a+$", MessageTemplateResourceId = "Common_TaskNameEmpty", Negated = true };
            var validator = attribute.CreateValidator(typeof(string));

            Assert.False(validator.Validate("aaa").IsValid);
            Assert.True(validator.Validate("abc").IsValid);
        }

        [Fact]
        public void TaskNameMustHaveOneToEightyCharactersEachLimitWithItsOwnMessage()
        {
            // Name carries several regex attributes, one for each limit, and each has its own
            // message.
            var validators = typeof(ITaskName).GetProperty(nameof(ITaskName.Name)).GetCustomAttributes<RegexValidatorAttribute>()
                .Select(attribute => attribute.CreateValidator(typeof(string))).ToArray();
            // Gathers the messages of every validator, so a value that passes them all gives an
            // empty array.
            Func<string, string[]> validate = name => validators.SelectMany(validator => validator.Validate(name)).Select(result => result.Message).ToArray();

            Assert.Empty(validate("Weekly report"));
            // 80 is the longest length accepted; 81 fails only the maximum rule, and an empty
            // string fails only the empty rule.
            Assert.Empty(validate(new string('x', 80)));
            Assert.Equal(new[] { "The task name cannot be longer than 80 characters." }, validate(new string('x', 81)));
            Assert.Equal(new[] { "The task name cannot be empty." }, validate(string.Empty));
        }

        [Fact]
        public void LengthAndRangeBoundsAreInclusive()
        {
            // Both bounds count, so lengths 2 to 5 pass, and null fails.
            var lengthValidator = new StringLengthValidatorAttribute { Min = 2, Max = 5 }.CreateValidator(typeof(string));
            Assert.False(lengthValidator.Validate("a").IsValid);
            Assert.True(lengthValidator.Validate("ab").IsValid);
            Assert.True(lengthValidator.Validate("abcde").IsValid);
            Assert.False(lengthValidator.Validate("abcdef").IsValid);
            Assert.False(lengthValidator.Validate(null).IsValid);

            // Weight accepts 1 to 100, both ends included.
            var weightValidator = Attribute<IntRangeValidatorAttribute>(typeof(IDnsListItem), nameof(IDnsListItem.Weight)).CreateValidator(typeof(int));
            Assert.False(weightValidator.Validate(0).IsValid);
            Assert.True(weightValidator.Validate(1).IsValid);
            Assert.True(weightValidator.Validate(100).IsValid);
            Assert.False(weightValidator.Validate(101).IsValid);
        }

        [Fact]
        public void ValidationResultsJoinTheirDistinctTrimmedMessages()
        {
            // " a " appears twice and one result is valid. Aggregation trims the messages, drops
            // empty and repeated ones, and joins the rest with the newline, giving "a" then "b".
            var aggregated = new[] { new ValidationResult(" a ", ""), ValidationResult.Valid, new ValidationResult(" a ", "b") }.Aggregate();

            Assert.False(aggregated.IsValid);
            Assert.Equal("a" + Environment.NewLine + "b", aggregated.ErrorText);
            // Aggregating no results at all gives a valid result.
            Assert.True(new ValidationResult[0].Aggregate().IsValid);
        }

        private static TAttribute Attribute<TAttribute>(Type type, string propertyName)
            where TAttribute : Attribute
        {
            // GetCustomAttribute throws AmbiguousMatchException when a property has several
            // attributes of the type, which is why the task-name test reads them all instead.
            return type.GetProperty(propertyName).GetCustomAttribute<TAttribute>();
        }
    }
}
