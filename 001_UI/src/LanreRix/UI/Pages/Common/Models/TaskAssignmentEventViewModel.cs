/*
 * Calendar view model for a task assignment. It passes on its nullable description and comment, is
 * named with the localized task term, and sets HasDetails to false, unlike the base default.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class TaskAssignmentEventViewModel : EventViewModelBase<TaskAssignmentEventModel>
    {
        public TaskAssignmentEventViewModel(IOwnerContext ownerContext, TaskAssignmentEventModel model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public string? Description => EventModel.Description;

        public string? Comment => EventModel.Comment;

        public override bool HasDetails => false;

        public override string EventTypeDescription => AppLocalization.Term_Task;
    }
}
