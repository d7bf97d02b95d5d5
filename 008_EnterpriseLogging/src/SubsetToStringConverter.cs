/*
 * Converts persistence-generated configuration subsets to formatted serialized text. For subset
 * types that contain sensitive information, it returns a fixed marker instead of their values.
 */
using PostSharp.Aspects;

namespace Enterprise.Logging
{
  using Common.Patterns;
  using Configuration;
  using Configuration.Storage;

  public sealed class SubsetToStringConverter : HandlerBase<object, string>
  {
    private readonly IXmlSubsetSerializerProvider _subsetSerializerProvider;

    public SubsetToStringConverter(IXmlSubsetSerializerProvider subsetSerializerProvider)
    {
      _subsetSerializerProvider = subsetSerializerProvider;
    }

    public override bool CanHandle(object item)
    {
      // The item is dereferenced here, so a null item throws NullReferenceException rather than
      // returning false.
      return SubsetTypeManager.IsPersistenceGenerated(item.GetType());
    }

    protected override string GuardedHandle(object item)
    {
      // This check runs before serialization, so sensitive values never reach the serializer.
      if (CryptographyCodecProvider.ContainsSensitiveInformation(item.GetType()))
      {
        return "#sensitive data#";
      }

      return _subsetSerializerProvider.SerializeSubsetFormatted(item);
    }
  }
}
