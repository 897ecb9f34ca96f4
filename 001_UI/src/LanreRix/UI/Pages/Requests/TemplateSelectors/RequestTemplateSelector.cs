using System;
using LanreRix.UI.Pages.Requests.ViewModels;
using LanreRix.UI.Pages.Requests.Views.Templates;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Requests.TemplateSelectors
{
	/// <summary>
	/// Selects the template for a request in the request list.
	/// </summary>
	public sealed class RequestTemplateSelector : DataTemplateSelector
	{
		private readonly DataTemplate _RequestTemplate = new RequestEntryView();

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is not RequestDetailViewModel)
			{
				throw new NotSupportedException();
			}

			return _RequestTemplate;
		}
	}
}
