/*
 * Presents one colleague as an entry in the phone list: the constructor adds a phone number row
 * for the mobile number and then the work number, skipping any that is null or empty, and the name
 * properties format the stored name parts.
 */
using LanreRix.UI.Pages.Colleagues.Enums;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Colleagues.ViewModels;

public sealed class ColleagueEntryViewModel : ColleagueViewModelBase
{
	private readonly ColleagueModel _Colleague;

	public ColleagueEntryViewModel(IOwnerContext ownerContext, ColleagueModel colleague) : base(ownerContext)
	{
		_Colleague = colleague ?? throw new ArgumentNullException(nameof(colleague));
        PhoneNumbers = List<PhoneNumberViewModel>(nameof(PhoneNumbers));


        if (!string.IsNullOrEmpty(_Colleague.MobilePhoneNumber))
			PhoneNumbers.Add(new PhoneNumberViewModel(OwnerContext, _Colleague.MobilePhoneNumber, PhoneNumberType.Mobile));

		if (!string.IsNullOrEmpty(_Colleague.WorkPhoneNumber))
			PhoneNumbers.Add(new PhoneNumberViewModel(OwnerContext, _Colleague.WorkPhoneNumber, PhoneNumberType.Work));
	}

	public IListProperty<PhoneNumberViewModel> PhoneNumbers { get; }

    /// <summary>
    /// Last A, first B, middle C gives "A, B C"; with no middle name the text ends in a space.
    /// </summary>
    public override string DisplayName => $"{_Colleague.LastName}, {_Colleague.FirstName} {_Colleague.MiddleName}";

    public string LastName => _Colleague.LastName + ",";

    public string FirstNames => _Colleague.FirstName + " " + _Colleague.MiddleName;
}
