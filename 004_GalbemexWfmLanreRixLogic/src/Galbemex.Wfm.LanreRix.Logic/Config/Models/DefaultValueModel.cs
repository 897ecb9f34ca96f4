/*
 * Holds the department code produced from a default-value entity.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.Models
{
    public sealed class DefaultValueModel
    {
        public DefaultValueModel(string departmentCode)
        {
            DepartmentCode = departmentCode;
        }

        public string DepartmentCode { get; }
    }
}
