/*
 * Holds a list of error messages in which validity means the list is empty. Helpers give the first
 * error, a joined text, and a merge of several results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Collections;

namespace Enterprise.Configuration.Validation
{
	public sealed class ValidationResult
	{
		public ValidationResult([NullIsOk] params String[] errorMessages)
		{
			// A null array becomes an empty one, so every member can enumerate ErrorMessages.
			ErrorMessages = errorMessages ?? new String[0];
		}


		public String[] ErrorMessages { get; private set; }

		public Boolean IsValid { get { return !ErrorMessages.Any(); } }

		public String FirstError { get { return ErrorMessages.FirstOrDefault() ?? String.Empty; } }

		public String ErrorText
		{
			// Messages are trimmed, blank ones dropped and the rest joined by newlines: " a ", "
			// ", "b" give "a" and "b" on two lines.
			get { return ErrorMessages.Select(errorMessage => errorMessage.Trim()).Where(errorMessage => errorMessage != String.Empty).JoinToString(Environment.NewLine); }
		}

		public static readonly ValidationResult Valid = new ValidationResult();
	}

	public static class ValidationResultExtensions
	{
		public static ValidationResult Aggregate(this IEnumerable<ValidationResult> results)
		{
			return new ValidationResult(
				results.SelectMany(result => result.ErrorMessages).Distinct().ToArray()
				);
		}
	}
}
