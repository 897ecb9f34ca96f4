using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

/// <summary>
/// Additional properties registered with the absence code
/// </summary>
public sealed class AbsencePropertyEntity
{
    /// <summary>
    /// Key necessary to submitting values for the property.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Friendly name/description for client to label the property.
    /// </summary>
    public string Label { get; set; }

    /// <summary>
    /// Descriptive description of the property.
    /// Use this to give the user help in what e.g. an option means.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Determines if value has to be given when submitting.
    /// </summary>
    public bool IsRequired { get; set; }

    /// <summary>
    /// Determines if a value can be changed after the absence request has been stored.
    /// To disable a property when modifying absence request, use the PATCH route instead of PUT.
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Checkbox, List or Text field.
    /// </summary>
    public string InputType { get; set; }

    /// <summary>
    /// List of available options if type is CheckBox or List.
    /// </summary>	
    public List<string> Options { get; set; }

    /// <summary>
    /// Default value for the property.
    /// </summary>
    public object DefaultValue { get; set; }

    /// <summary>
    /// Used for order of display.
    /// </summary>
    public int? SortOrder { get; set; }
}
