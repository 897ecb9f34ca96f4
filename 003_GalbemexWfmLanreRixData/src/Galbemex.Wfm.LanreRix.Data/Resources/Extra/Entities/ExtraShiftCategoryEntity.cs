/*
 * A shift category with its overlap rule and factor.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

public sealed class ExtraShiftCategoryEntity
{
    public String Key { get; set; }
    public String Name { get; set; }
    public Boolean AllowOverlap { get; set; }
    public Double Factor { get; set; }
}
