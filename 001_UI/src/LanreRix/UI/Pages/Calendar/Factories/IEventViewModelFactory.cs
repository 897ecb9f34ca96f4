/*
 * Declares how one calendar event model becomes a sequence of event view models, all created
 * within the given owner context.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Factories;

public interface IEventViewModelFactory
{
    IEnumerable<IEventViewModel> Create(IOwnerContext ownerContext, EventModelBase eventModel);
}
