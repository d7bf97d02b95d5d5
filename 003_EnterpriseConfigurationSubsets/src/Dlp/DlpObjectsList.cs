/*
 * Implements IDlpObjectsList, starting List as an empty List so that a new instance never has
 * null.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public class DlpObjectsList : IDlpObjectsList
    {
        public DlpObjectsList()
        {
            List = new List<IDlpAdObject>();
        }

        public IList<IDlpAdObject> List { get; set; }
    }
}
