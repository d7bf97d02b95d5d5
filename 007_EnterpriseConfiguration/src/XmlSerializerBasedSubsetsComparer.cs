namespace Enterprise.Configuration
{
    using Enterprise.Common;
    using Enterprise.Common.XmlSerialization;

    /// <summary>
    ///   Provides implementation of <see cref="ISubsetsComparer" /> by means of .NET XmlSerializer.
    /// </summary>
    public sealed class XmlSerializerBasedSubsetsComparer : ISubsetsComparer
    {
        private readonly IXmlSerializerProvider _xmlSerializerProvider;

        /// <summary>
        ///   Initializes a new instance of the <see cref="XmlSerializerBasedSubsetsComparer" /> class.
        /// </summary>
        /// <param name="xmlSerializerProvider">An instance of the <see cref="IXmlSerializerProvider" /> which provides serializers.</param>
        /// <exception cref="NullValueException">Some of the <paramref name="xmlSerializerProvider" /> arguments is a null value.</exception>
        public XmlSerializerBasedSubsetsComparer(IXmlSerializerProvider xmlSerializerProvider)
        {
            // An anonymous object is passed so that the guard can use the property name,
            // xmlSerializerProvider, when it reports a null.
            AdvancedGuard.CheckValuesNotNull(new { xmlSerializerProvider });

            _xmlSerializerProvider = xmlSerializerProvider;
        }

        /// <summary>
        ///   Checks if two subsets are equal.
        /// </summary>
        /// <param name="first">The first subset.</param>
        /// <param name="second">The second subset.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool AreSubsetsEqual(object first, object second)
        {
            // Equality is an exact string match of the two serialized forms, so anything that
            // changes the output, such as element order, makes the subsets differ. A null first
            // argument makes this call fail only if Serialize returns null.
            return _xmlSerializerProvider.Serialize(first).Equals(_xmlSerializerProvider.Serialize(second));
        }
    }
}
