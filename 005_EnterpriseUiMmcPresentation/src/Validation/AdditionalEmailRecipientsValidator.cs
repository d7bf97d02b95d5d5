using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
	/// <summary>
	/// Validator for <see cref="IAdditionalEmailAddressesSettings"/>.
	/// </summary>
	public sealed class AdditionalEmailRecipientsValidator : IValidator<IAdditionalEmailAddressesSettings>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AdditionalEmailRecipientsValidator"/> class.
		/// </summary>
		/// <param name="resourceProvider">
		/// Provides localized strings for validation error messages.
		/// </param>
		[EventLogAspect]
		public AdditionalEmailRecipientsValidator(IResourceProvider resourceProvider)
		{
			_resourceProvider = resourceProvider;
		}

		/// <summary>
		/// Validates the properties of the specified <paramref name="notificationSettings"/> object.
		/// </summary>
		/// <remarks>
		/// The method is thread-safe.
		/// </remarks>
		/// <param name="notificationSettings">
		/// Notification settings to be validated.
		/// </param>
		/// <returns>
		/// A validation result that contains errors (if any) detected during validation.
		/// </returns>
		[EventLogAspect]
		public ValidationResult Validate(IAdditionalEmailAddressesSettings notificationSettings)
		{
			var isValid = true;
			// An empty or whitespace-only address list is an error only while sending to
			// additional addresses is switched on; otherwise the list is ignored.
			if (notificationSettings.SendToAdditionalEmailAddresses && notificationSettings.AdditionalEmailAddresses.IsNullOrWhiteSpace())
			{
				isValid = false;
			}

			// At most one error is returned, the recipients-are-empty message.
			return isValid
				? ValidationResult.Valid
				: new ValidationResult(
					_resourceProvider.GetString_Notification_RecipientsAreEmpty());
		}

		private readonly IResourceProvider _resourceProvider;
	}
}
