/*
 * Lets a member carry an inclusive integer range check as an Enterprise Library validation
 * attribute, and allows several of them on one member.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Enterprise.Configuration.Validation
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
	public sealed class IntRangeValidatorAttribute : ValueValidatorAttribute
	{
		public int LowerBound { get; set; }

		public int UpperBound { get; set; }

		/// <summary>
		/// Both bounds are inclusive: with LowerBound 1 and UpperBound 30, values 1 through 30 pass.
		/// </summary>
		protected override Validator DoCreateValidator(Type targetType)
		{
			// Bounds left unset are both 0, so only 0 passes.
			return new RangeValidator(LowerBound, RangeBoundaryType.Inclusive, UpperBound, RangeBoundaryType.Inclusive);
		}
	}
}
