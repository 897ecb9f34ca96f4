/*
 * Picks the data template that renders an absence property from the property's input type. The
 * five templates are built once per selector and reused for every item.
 */
using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;
using LanreRix.UI.Pages.Absence.ViewModels;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Absence.Views.AbsencePropertyTemplates
{
    /// <summary>
    ///     The template of an absence property by its input type; a date is entered as a single line.
    /// </summary>
    public sealed class AbsencePropertyTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _SingleLineStringTemplate = new SingleLineStringTemplate();
        private readonly DataTemplate _MultiLineStringTemplate = new MultiLineStringTemplate();
        private readonly DataTemplate _IntegerTemplate = new IntegerTemplate();
        private readonly DataTemplate _TimeTemplate = new TimeTemplate();
        private readonly DataTemplate _OptionSelectTemplate = new OptionSelectTemplate();

        protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not an AbsencePropertyViewModel gives a null input type. That null,
            // like any unmatched value, falls through to the single-line string template, so this
            // method never returns null.
            return (item as AbsencePropertyViewModel)?.InputType switch
            {
                AbsencePropertyValueType.MultiLineString => _MultiLineStringTemplate,
                AbsencePropertyValueType.Integer => _IntegerTemplate,
                AbsencePropertyValueType.Time => _TimeTemplate,
                AbsencePropertyValueType.OptionSelect => _OptionSelectTemplate,
                _ => _SingleLineStringTemplate
            };
        }
    }
}
