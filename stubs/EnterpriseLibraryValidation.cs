// Stands in for the Validation Application Block of Microsoft Enterprise Library
// (Microsoft.Practices.EnterpriseLibrary.Validation), which no package served here provides.
// It declares only the members the product calls; nothing here validates.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public abstract class ValueValidatorAttribute : Attribute
    {
        protected abstract Validator DoCreateValidator(Type targetType);
    }

    public enum RangeBoundaryType
    {
        Inclusive
    }

    public class RangeValidator : Validator
    {
        public RangeValidator(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType)
        {
        }
    }
}
