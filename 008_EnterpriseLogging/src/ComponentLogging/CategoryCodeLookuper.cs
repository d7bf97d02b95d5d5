/*
 * Maps category names to short codes, returning 0 for any name that has no entry.
 */
namespace Enterprise.Logging.ComponentLogging
{
    using System.Collections.Generic;

    using Enterprise.Logging.TraceListeners;

    public class CategoryCodeLookuper : ICategoryCodeLookup
    {
        private const short DefaultCategoryCode = 0;

        public CategoryCodeLookuper()
        {
            this.CategoryCodes = new Dictionary<string, short>();
        }

        public CategoryCodeLookuper(IDictionary<string, short> source)
        {
            // The source is copied, so later changes to the caller's dictionary do not affect
            // lookups.
            this.CategoryCodes = new Dictionary<string, short>(source);
        }

        public IDictionary<string, short> CategoryCodes { get; private set; }

        /// <summary>
        /// A null categoryName makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public short GetCategoryCode(string categoryName)
            => this.CategoryCodes.ContainsKey(categoryName) ? this.CategoryCodes[categoryName] : DefaultCategoryCode;
    }
}
