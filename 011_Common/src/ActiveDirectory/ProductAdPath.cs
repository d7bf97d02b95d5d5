namespace Common.ActiveDirectory
{
    using System.Linq;

    using Enterprise.Common.Collections;

    /// <summary>
    /// Provides methods for managing path to the product Active Directory container
    /// </summary>
    public class ProductAdPath
    {
        /// <summary>
        /// The product container path.
        /// </summary>
        private readonly string _productContainerPath;

        /// <summary>
        /// The path items in product container.
        /// </summary>
        private readonly string[] _pathItemsInProductContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductAdPath" /> class.
        /// </summary>
        /// <param name="productContainerPath">The product container path.</param>
        /// <param name="pathItemsInProductContainer">The path items in product container.</param>
        public ProductAdPath(string productContainerPath, string[] pathItemsInProductContainer)
        {
            _pathItemsInProductContainer = pathItemsInProductContainer;

            // Items become leading RDNs in array order, e.g. {"A","B"} with "DC=x" gives
            // "CN=A,CN=B,DC=x"; the first item is the deepest container.
            var containerPath = PathItemsInProductContainer.Select(item => string.Format("CN={0}", item)).JoinToString(",");
            // An empty array leaves containerPath empty and yields a leading comma, ",DC=x".
            _productContainerPath = string.Format("{0},{1}", containerPath, productContainerPath);
        }

        /// <summary>	
        ///     Gets path to the product container.	
        /// </summary>	
        public string Path
        {
            get
            {
                return _productContainerPath;
            }
        }

        /// <summary>	
        ///     Path items (CN only) of the product container.	
        /// </summary>	
        public string[] PathItemsInProductContainer
        {
            get
            {
                return _pathItemsInProductContainer;
            }
        }
    }
}
