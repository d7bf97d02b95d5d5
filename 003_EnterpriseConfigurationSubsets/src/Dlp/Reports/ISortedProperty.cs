/*
 * A sort key: the property's name and its localized display form.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface ISortedProperty
    {
        string Name { get; set; }
        string LocalizedName { get; set; }
    }
}
