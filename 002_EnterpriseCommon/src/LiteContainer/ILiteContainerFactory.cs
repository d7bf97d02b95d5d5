namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// Makes the named containers of the product.
    /// </summary>
    public interface ILiteContainerFactory
    {
        ILiteContainer CreateContainer(string containerName);
    }
}
