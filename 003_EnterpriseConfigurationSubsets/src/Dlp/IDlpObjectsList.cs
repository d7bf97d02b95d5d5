/*
 * A named IEntityList of IDlpAdObject items that adds no members.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpObjectsList : IEntityList<IDlpAdObject>
    {
    }
}
