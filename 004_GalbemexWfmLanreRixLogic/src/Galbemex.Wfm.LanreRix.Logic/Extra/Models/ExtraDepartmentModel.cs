/*
 * Read-only view over a department entity. The string properties read the entity on every access,
 * while ProjectVisibility is parsed once in the constructor into the ProjectVisibility enum.
 */
using System.Diagnostics.CodeAnalysis;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Extra.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Extra.Models;

#pragma warning disable CS1591
public sealed class ExtraDepartmentModel
{
    private readonly ExtraDepartmentEntity _Entity;

    [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors")]
    public ExtraDepartmentModel(ExtraDepartmentEntity entity)
    {
        _Entity = entity ?? throw new ArgumentNullException(nameof(entity));
        // Parsing here means a bad value makes construction fail, rather than a later property
        // read.
        ProjectVisibility = GetProjectAvailability(entity.ProjectVisibility);
    }

    public string Code => _Entity.Code;
    public string Name => _Entity.Name;
    public string ShortName => _Entity.ShortName;
    public string DisplayName => _Entity.DisplayName;
    public string TreeCode => _Entity.TreeCode;
    public ProjectVisibility ProjectVisibility { get; }

    /// <summary>
    /// Matches the value case-insensitively against three names; for example, "Optional" or
    /// "OPTIONAL" gives Optional. Any other text, including an empty string, throws
    /// NotImplementedException, and a null value throws NullReferenceException from Equals.
    /// </summary>
    private ProjectVisibility GetProjectAvailability(string entityProjectVisibility)
    {
        if (entityProjectVisibility.Equals("notused", StringComparison.InvariantCultureIgnoreCase))
            return ProjectVisibility.NotUsed;

        if (entityProjectVisibility.Equals("optional", StringComparison.InvariantCultureIgnoreCase))
            return ProjectVisibility.Optional;

        if (entityProjectVisibility.Equals("mandatory", StringComparison.InvariantCultureIgnoreCase))
            return ProjectVisibility.Mandatory;

        throw new NotImplementedException($"The project visibility \"{entityProjectVisibility}\" is not implemented.");
    }
}
#pragma warning restore CS1591
