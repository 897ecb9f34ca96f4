/*
 * Holds one department's codes and names for the absence pages as immutable strings, checked when
 * it is built. ToString returns the display name, so any control that shows the object as plain
 * text shows that name.
 */
using System;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public sealed class AbsenceDepartmentViewModel : ViewModelBase
    {
        public string Code { get; }
        public string Name { get; }
        public string ShortName { get; }
        public string DisplayName { get; }
        public string TreeCode { get; }

        public AbsenceDepartmentViewModel(IOwnerContext ownerContext, string code, string name, string shortName, string displayName, string treeCode) : base(ownerContext)
        {
            // Code, name and display name must be non-empty or ArgumentNullException is thrown.
            // Short name and tree code may be null or empty.
            if (string.IsNullOrEmpty(code)) throw new ArgumentNullException(nameof(code));
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));
            if (string.IsNullOrEmpty(displayName)) throw new ArgumentNullException(nameof(displayName));
            this.Code = code;
            this.Name = name;
            this.ShortName = shortName;
            this.DisplayName = displayName;
            this.TreeCode = treeCode;
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
