/*
 * ExpirationDays starts at 15, inside the validator's range of 1 to 30.
 */
using System;
using Enterprise.Configuration.Validation;

namespace Enterprise.Configuration.Subsets.Licensing
{
    public interface ILicensingSubset
    {
        [DefaultPropertyValue(15)]
        [IntRangeValidator(LowerBound = 1, UpperBound = 30)]
        Int32 ExpirationDays { get; set; }
    }
}
