using System;

namespace Galbemex.Wfm.LanreRix.Logic.Common.Models
{
    /// <summary>
    /// Department model.
    /// </summary>
    public sealed class DepartmentModel
    {
        /// <param name="code">Department code.</param>
        /// <param name="name">Department name.</param>
        /// <param name="shortName">Department short name.</param>
        public DepartmentModel(string code, string name, string? shortName)
        {
            // Code and Name are required. CodeAndName joins them with " - ", so code "12" and name
            // "Sales" give "12 - Sales".
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Name = name ?? throw new ArgumentNullException(nameof(name));
            // ShortName may be null and is not part of CodeAndName.
            ShortName = shortName;
        }

        /// <summary>
        /// Gets the department's short name.
        /// </summary>
        public string? ShortName { get; }

        /// <summary>
        /// Gets the department code.
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// Gets the department name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the department's codename.
        /// </summary>
        public string CodeAndName => Code + " - " + Name;
    }
}
