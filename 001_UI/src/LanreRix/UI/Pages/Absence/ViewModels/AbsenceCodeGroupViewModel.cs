/*
 * Holds an absence code group's key, name and group type as read-only values. The absence code
 * view model reads the type to choose its icon.
 */
using System;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public sealed class AbsenceCodeGroupViewModel : ViewModelBase
    {
        public string Key { get; }
        public string Name { get; }
        public AbsenceGroupType Type { get; }

        /// <summary>
        /// Stores the arguments without checks, so null or empty key and name are accepted.
        /// </summary>
        public AbsenceCodeGroupViewModel(IOwnerContext ownerContext, string key, string name, AbsenceGroupType type) : base(ownerContext)
        {
            this.Key = key;
            this.Name = name;
            this.Type = type;
        }
    }
}
