/*
 * Immutable department record that cannot be built without a code, a name and a display name.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsenceDepartmentModel
    {
        public AbsenceDepartmentModel(string code, string name, string shortName, string displayName, string treeCode)
        {
            // Code, name and display name each throw ArgumentNullException, even for an empty
            // string; ShortName and TreeCode are not checked and may be null or empty.
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException(nameof(code));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException(nameof(displayName));
            }

            Code = code;
            Name = name;
            ShortName = shortName;
            DisplayName = displayName;
            TreeCode = treeCode;
        }

        public string Code { get; }

        public string Name { get; }

        public string ShortName { get; }

        public string DisplayName { get; }

        public string TreeCode { get; }
    }
}
