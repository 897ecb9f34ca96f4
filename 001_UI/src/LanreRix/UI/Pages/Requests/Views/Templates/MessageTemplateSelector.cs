/*
 * Chooses the data template for each message: employee responses get the user entry template, and
 * every other entry type gets the other entry template. Each selector creates both templates once
 * and reuses them for all items.
 */
using Microsoft.Maui.Controls;
using System;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace LanreRix.UI.Pages.Requests.Views.Templates
{
	/// <summary>
	/// Selects the template for displaying a message depending on its entry type.
	/// </summary>
	public class MessageTemplateSelector : DataTemplateSelector
	{
		readonly OtherEntryView _OtherEntryView = new OtherEntryView();
		readonly UserEntryView _UserEntryView = new UserEntryView();

		public MessageTemplateSelector()
		{
		}

		protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
		{
			var messageViewModel = item as ViewModels.MessageViewModel;

			// Any item that is not a MessageViewModel, including null, throws instead of falling
			// back to a template.
			if (messageViewModel == null)
				throw new InvalidOperationException();

			if (messageViewModel.EntryType != RequestMessageLogEntryType.RequestEmployeeResponse)
			{
				return _OtherEntryView;
			}

			return _UserEntryView;
		}
	}
}
