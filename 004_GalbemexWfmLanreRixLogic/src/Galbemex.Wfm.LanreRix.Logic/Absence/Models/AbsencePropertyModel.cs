/*
 * Immutable definition of one input property of an absence code: its key, label, flags, value
 * type, default value, sort position and allowed options.
 */
using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsencePropertyModel
    {

        /// <summary>
        /// No argument is checked, so any reference may be null; the parameter inputValueType is
        /// exposed as InputType.
        /// </summary>
        public AbsencePropertyModel(string key, string label, string description, bool isRequired, bool isReadOnly, AbsencePropertyValueType inputValueType, object defaultValue, int? sortOrder, List<string> options)
        {
            Key = key;
            Label = label;
            Description = description;
            IsRequired = isRequired;
            IsReadOnly = isReadOnly;
            InputType = inputValueType;
            DefaultValue = defaultValue;
            SortOrder = sortOrder;
            Options = options;
        }

        public string Key { get; }

        public string Label { get; }

        public string Description { get; }

        public bool IsRequired { get; }

        public bool IsReadOnly { get; }

        public AbsencePropertyValueType InputType { get; }

        /// <summary>
        /// The default is an untyped object and is not checked against InputType.
        /// </summary>
        public object DefaultValue { get; }

        public int? SortOrder { get; }

        /// <summary>
        /// The list is stored as passed, so changes made through the caller's reference show
        /// through this property.
        /// </summary>
        public List<string> Options { get;}

    }
}
