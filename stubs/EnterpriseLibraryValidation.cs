// Stands in for the Validation Application Block of Microsoft Enterprise Library
// (Microsoft.Practices.EnterpriseLibrary.Validation), which no package served here provides.
// It has only the members the product calls, and does the block's checks: a value validator
// passes or fails a value (regex match, string length, range), negation turns the outcome over,
// and a failure is reported with the message template, formatted with the value and the
// validator's parameters as the block formats it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
        protected Validator(string messageTemplate)
        {
            MessageTemplate = messageTemplate;
        }

        /// <summary>
        /// The text of a failure; the validator's default text when none is set.
        /// </summary>
        public string MessageTemplate
        {
            get { return _messageTemplate ?? DefaultMessageTemplate; }
            set { _messageTemplate = value; }
        }

        public ValidationResults Validate(object target)
        {
            var validationResults = new ValidationResults();
            DoValidate(target, validationResults);
            return validationResults;
        }

        protected abstract void DoValidate(object objectToValidate, ValidationResults validationResults);

        protected abstract string DefaultMessageTemplate { get; }

        private string _messageTemplate;
    }

    public sealed class ValidationResult
    {
        public ValidationResult(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public sealed class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> _results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return _results.Count == 0; }
        }

        public void AddResult(ValidationResult validationResult)
        {
            _results.Add(validationResult);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>
    /// An attribute that makes a validator for the value of the member it is placed on.
    /// </summary>
    public abstract class ValueValidatorAttribute : Attribute
    {
        /// <summary>
        /// The text of a failure, given to the validator that the attribute makes.
        /// </summary>
        public string MessageTemplate { get; set; }

        /// <summary>
        /// Turns the check over: the validator passes what it would fail.
        /// </summary>
        public bool Negated { get; set; }

        public Validator CreateValidator(Type targetType)
        {
            Validator validator = DoCreateValidator(targetType);
            if (MessageTemplate != null)
            {
                validator.MessageTemplate = MessageTemplate;
            }
            return validator;
        }

        protected abstract Validator DoCreateValidator(Type targetType);
    }

    /// <summary>
    /// A validator that checks one value; a negated one fails exactly the values the plain one passes.
    /// </summary>
    public abstract class ValueValidator : Validator
    {
        protected ValueValidator(string messageTemplate, bool negated)
            : base(messageTemplate)
        {
            Negated = negated;
        }

        public bool Negated { get; }

        protected override void DoValidate(object objectToValidate, ValidationResults validationResults)
        {
            if (IsValid(objectToValidate) == Negated)
            {
                string message = string.Format(CultureInfo.CurrentCulture, MessageTemplate, GetMessageArguments(objectToValidate));
                validationResults.AddResult(new ValidationResult(message));
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return Negated ? DefaultNegatedMessageTemplate : DefaultNonNegatedMessageTemplate; }
        }

        protected abstract bool IsValid(object objectToValidate);

        /// <summary>
        /// The template's arguments: {0} the value, {1} the key and {2} the tag (neither is kept here), then the
        /// validator's own parameters from {3} on.
        /// </summary>
        protected virtual object[] GetMessageArguments(object objectToValidate)
        {
            return new[] { objectToValidate, null, null };
        }

        protected abstract string DefaultNonNegatedMessageTemplate { get; }

        protected abstract string DefaultNegatedMessageTemplate { get; }
    }

    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive
    }

    /// <summary>
    /// Passes a comparable value that lies between the bounds.
    /// </summary>
    public class RangeValidator : ValueValidator
    {
        public RangeValidator(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType)
            : base(null, false)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        protected override bool IsValid(object objectToValidate)
        {
            var value = objectToValidate as IComparable;
            return value != null
                && IsWithinBound(value.CompareTo(_lowerBound), _lowerBoundType)
                && IsWithinBound(-value.CompareTo(_upperBound), _upperBoundType);
        }

        protected override object[] GetMessageArguments(object objectToValidate)
        {
            return new[] { objectToValidate, null, null, _lowerBound, _lowerBoundType, _upperBound, _upperBoundType };
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The value must fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The value must not fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        /// <summary>
        /// <paramref name="comparison"/> is above 0 when the value lies inside the bound, 0 when on it.
        /// </summary>
        private static bool IsWithinBound(int comparison, RangeBoundaryType boundaryType)
        {
            switch (boundaryType)
            {
                case RangeBoundaryType.Inclusive:
                    return comparison >= 0;
                case RangeBoundaryType.Exclusive:
                    return comparison > 0;
                default:
                    return true;
            }
        }

        private readonly IComparable _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly IComparable _upperBound;
        private readonly RangeBoundaryType _upperBoundType;
    }

    /// <summary>
    /// Passes a string whose length lies between the bounds.
    /// </summary>
    public class StringLengthValidator : ValueValidator
    {
        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
            : base(null, false)
        {
            _lengthValidator = new RangeValidator(lowerBound, lowerBoundType, upperBound, upperBoundType);
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        protected override bool IsValid(object objectToValidate)
        {
            var value = objectToValidate as string;
            return value != null && _lengthValidator.Validate(value.Length).IsValid;
        }

        protected override object[] GetMessageArguments(object objectToValidate)
        {
            return new[] { objectToValidate, null, null, _lowerBound, _lowerBoundType, _upperBound, _upperBoundType };
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The length of the value must fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The length of the value must not fall within the range \"{3}\" ({4}) - \"{5}\" ({6})."; }
        }

        private readonly RangeValidator _lengthValidator;
        private readonly int _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly int _upperBound;
        private readonly RangeBoundaryType _upperBoundType;
    }

    /// <summary>
    /// Passes a string that the pattern matches.
    /// </summary>
    public class RegexValidator : ValueValidator
    {
        public RegexValidator(string pattern, RegexOptions options, string messageTemplate, bool negated)
            : base(messageTemplate, negated)
        {
            _pattern = pattern;
            _options = options;
        }

        protected override bool IsValid(object objectToValidate)
        {
            var value = objectToValidate as string;
            return value != null && Regex.IsMatch(value, _pattern, _options);
        }

        protected override object[] GetMessageArguments(object objectToValidate)
        {
            return new[] { objectToValidate, null, null, _pattern, _options };
        }

        protected override string DefaultNonNegatedMessageTemplate
        {
            get { return "The value must match the regular expression \"{3}\" with options \"{4}\"."; }
        }

        protected override string DefaultNegatedMessageTemplate
        {
            get { return "The value must not match the regular expression \"{3}\" with options \"{4}\"."; }
        }

        private readonly string _pattern;
        private readonly RegexOptions _options;
    }
}
