/*
 * Chooses the row template for colleague list items. Header view models get the header template,
 * and every other ColleagueViewModelBase gets the entry template.
 */
using System;
using LanreRix.UI.Pages.Colleagues.DataTemplates;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Colleagues.TemplateSelectors
{
	public sealed class ColleagueTemplateSelector : DataTemplateSelector
	{
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			ColleagueViewModelBase viewModel = item as ColleagueViewModelBase;
			if (viewModel == null)
			{
				// Any item that is not a ColleagueViewModelBase, null included, is rejected here
				// instead of being given a template.
				throw new NotSupportedException();
			}
			DataTemplate template;
			if (viewModel is ColleagueHeaderViewModel)
			{
				template = this._HeaderTemplate;
			}
			else
			{
				template = this._EntryTemplate;
			}
			return template;
		}

		/// <summary>
		/// Both templates are created once per selector and reused for every item.
		/// </summary>
		private readonly DataTemplate _EntryTemplate = new ColleagueEntryDataTemplate();

		private readonly DataTemplate _HeaderTemplate = new ColleagueHeaderDataTemplate();
	}
}
