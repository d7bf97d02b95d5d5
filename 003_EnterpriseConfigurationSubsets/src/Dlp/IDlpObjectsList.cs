using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpObjectsList
    {
        IList<IDlpAdObject> List { get; set; }
    }
}
