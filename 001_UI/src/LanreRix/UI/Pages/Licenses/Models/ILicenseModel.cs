/*
 * Read-only pair of a package name and its license URL.
 */
namespace LanreRix.UI.Pages.Licenses.Models
{
    public interface ILicenseModel
    {
        string PackageName { get; }
        
        string LicenseUrl { get; }
    }
}
