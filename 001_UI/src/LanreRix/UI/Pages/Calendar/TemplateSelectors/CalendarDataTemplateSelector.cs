/*
 * Picks the row template for calendar list items by event view model type. Header events, task
 * assignments and all other events each get one of three templates, which are created once per
 * selector and reused for every item.
 */
using System;
using Microsoft.Maui.Controls;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Views.DataTemplates;

namespace LanreRix.UI.Pages.Calendar.TemplateSelectors
{
    public sealed class CalendarDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _HeaderTemplate = new EventHeaderDataTemplate();
        private readonly DataTemplate _TaskEventTemplate = new TaskEventDataTemplate();
        private readonly DataTemplate _DefaultEventTemplate = new DefaultEventDataTemplate();

        protected override DataTemplate? OnSelectTemplate(
            object item, BindableObject container)
        {
            // Any item that is not an IEventViewModel, null included, throws
            // InvalidOperationException instead of falling back to the default template.
            if(item is not IEventViewModel eventViewModel)
            {
                throw new InvalidOperationException();
            }

            return eventViewModel switch
            {
                HeaderEventViewModel => _HeaderTemplate,
                TaskAssignmentEventViewModel => _TaskEventTemplate,
                _ => _DefaultEventTemplate
            };
        }
    }
}
