/*
 * Flags a subset as too large when its serialized form reaches a fixed length, which it measures
 * through the injected serializer provider. Validate then turns that check into
 * ViewModelBase.ValidationSucceeded or the caller's message.
 */
using Enterprise.Configuration.Storage;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
    public class ActiveDirectoryBasedSubsetValidator
    {
        private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;

        public ActiveDirectoryBasedSubsetValidator(IXmlSubsetSerializerProvider xmlSubsetSerializerProvider)
        {
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
        }

        public bool SubsetIsTooLarge<TSubset>(TSubset subset)
        {
            // The comparison is >=, so a length of exactly 484000 already fails.
            return _xmlSubsetSerializerProvider.SerializeSubset(subset).Length >= 484000;
        }

        public string Validate<TSubset>(TSubset subset, string validationErrorMessage)
        {
            return
                !SubsetIsTooLarge(subset) ? ViewModelBase.ValidationSucceeded : validationErrorMessage;
        }
    }
}
