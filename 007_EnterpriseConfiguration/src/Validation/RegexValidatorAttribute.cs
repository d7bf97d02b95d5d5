/*
 * Attribute that builds an Enterprise Library RegexValidator from Pattern, Negated and a message
 * template looked up by resource id.
 */
using System;
using System.Text.RegularExpressions;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Enterprise.Configuration.Validation
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true, Inherited = false)]
	public sealed class RegexValidatorAttribute : ValueValidatorAttribute
	{
		public string Pattern { get; set;}

		public string MessageTemplateResourceId { get; set;}

		protected override Validator DoCreateValidator(Type targetType)
		{
			// GetNotEmpty checks the resource id before the lookup; the resolved text is also
			// stored in MessageTemplate.
			var messageTemplate = ResourceProvider.Default.GetString(MessageTemplateResourceId.GetNotEmpty("MessageTemplateResourceId"));
			MessageTemplate = messageTemplate;

			// RegexOptions.None keeps matching case-sensitive.
			return new RegexValidator(
				Pattern,
				RegexOptions.None,
				messageTemplate,
				Negated);
		}
	}
}
