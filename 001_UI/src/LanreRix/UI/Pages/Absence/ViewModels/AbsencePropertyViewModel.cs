/*
 * Holds the user's input for one property an absence code defines and tells when a required one is
 * still empty. The value starts from the model's default and is kept as text. SelectedIndex is
 * derived from that text through the options list, so index-based and text-based bindings share
 * one state. ToValueModel turns the input into the key and value pair sent with a request.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     One of an absence code's own properties, with the value the user gives it.
    /// </summary>
    public sealed class AbsencePropertyViewModel : ViewModelBase
    {
        private readonly IProperty<string?> _SelectedValue;
        private readonly IReadableProperty<bool> _ShowErrorIcon;

        public AbsencePropertyViewModel(IOwnerContext ownerContext, AbsencePropertyModel model) : base(ownerContext)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            // A model without options gets an empty list, so SelectedIndex never has to handle a
            // null list.
            Options = model.Options ?? new List<string>();
            _SelectedValue = Property("SelectedValue", model.DefaultValue?.ToString());
            // Recomputed from SelectedValue; e.g. a required property holding only spaces shows
            // the error icon, an optional one never does.
            _ShowErrorIcon = Computed("ShowErrorIcon", () => model.IsRequired && string.IsNullOrWhiteSpace(_SelectedValue.Value));
        }

        public AbsencePropertyModel Model { get; }
        public string Key => Model.Key;
        public string Title => Model.Label;
        public string Description => Model.Description;
        public bool IsEnabled => !Model.IsReadOnly;
        public bool IsRequired => Model.IsRequired;
        public AbsencePropertyValueType InputType => Model.InputType;
        public IList<string> Options { get; }

        public string? SelectedValue
        {
            get => _SelectedValue.Value;
            set => _SelectedValue.Value = value;
        }

        public int SelectedIndex
        {
            // -1 when nothing is set or the text is not one of the options, e.g. a typed free
            // value.
            get => SelectedValue is null ? -1 : Options.IndexOf(SelectedValue);
            // An index outside 0 to Count-1, such as -1 from a cleared selection, clears the
            // value.
            set => SelectedValue = value >= 0 && value < Options.Count ? Options[value] : null;
        }

        public bool ShowErrorIcon => _ShowErrorIcon.Value;

        /// <summary>
        /// An unset value is sent as an empty string, so the key is still present.
        /// </summary>
        public AbsencePropertyValueModel ToValueModel() => new(Key, SelectedValue ?? string.Empty);
    }
}
