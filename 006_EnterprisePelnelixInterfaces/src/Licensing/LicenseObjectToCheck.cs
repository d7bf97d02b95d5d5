using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    ///   Represent object which is to be checked for licensing limitation.
    /// </summary>
    [Serializable]
    public sealed class LicenseObjectToCheck
    {
        /// <inheritdoc/>
        private LicenseObjectToCheck(string activationCodeOrEmpty)
        {
            // From an activation code, KeyImage is a new empty array, never null. A null or
            // whitespace code is kept as given and makes IsActivationCodeSpecified false.
            ActivationCodeOrEmpty = activationCodeOrEmpty;
            KeyImage = new byte[0];
        }

        /// <inheritdoc/>
        private LicenseObjectToCheck(byte[] keyImage)
        {
            // From a key image, the code is empty, so IsActivationCodeSpecified is false. keyImage
            // is kept as given, null included.
            ActivationCodeOrEmpty = string.Empty;
            KeyImage = keyImage;
        }

        /// <summary>
        ///   Gets activation code for license object to check or empty string.
        /// </summary>
        public string ActivationCodeOrEmpty { get; }

        /// <summary>
        ///   Gets key image which contains license key information.
        /// </summary>
        public byte[] KeyImage { get; }

        /// <summary>
        ///   Gets a value indicating whether activation code is specified or not.
        /// </summary>
        public bool IsActivationCodeSpecified => !string.IsNullOrWhiteSpace(ActivationCodeOrEmpty);

        /// <summary>
        ///   Creates <see cref="LicenseObjectToCheck"/> instance from activation code.
        /// </summary>
        /// <param name="activationCode">Activation code to initialize instance.</param>
        /// <returns>More relevant object to check.</returns>
        public static LicenseObjectToCheck FromActivationCode(string activationCode)
        {
            // Exactly one of the two inputs is set by each factory; the constructors are private,
            // so no instance carries both.
            return new LicenseObjectToCheck(activationCode);
        }

        /// <summary>
        ///   Creates <see cref="LicenseObjectToCheck"/> instance from key image.
        /// </summary>
        /// <param name="keyImage"> Key image to initialize instance.</param>
        /// <returns>Key image to check.</returns>
        public static LicenseObjectToCheck FromKeyImage(byte[] keyImage)
        {
            // The array is kept by reference, not copied, so later changes by the caller show
            // through KeyImage.
            return new LicenseObjectToCheck(keyImage);
        }
    }
}
