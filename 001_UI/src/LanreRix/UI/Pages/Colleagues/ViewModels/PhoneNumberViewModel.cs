/*
 * Wraps one colleague phone number for display and for dial and SMS actions. The constructor
 * parses the raw string once, and a null parse result marks the number as unparseable. The display
 * text, both Can flags and the dial string all derive from that single parsed value. The display
 * text falls back to the raw input when parsing fails. The commands open a compact plus-prefixed
 * number through the platform launcher.
 */
using System;
using LanreRix.UI.Pages.Colleagues.Enums;
using LanreRix.Resources;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using PhoneNumbers;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using PhoneNumberType = LanreRix.UI.Pages.Colleagues.Enums.PhoneNumberType;

namespace LanreRix.UI.Pages.Colleagues.ViewModels
{
	public sealed class PhoneNumberViewModel : ViewModelBase
	{
		public PhoneNumberViewModel(IOwnerContext ownerContext, string phoneNumber, PhoneNumberType phoneNumberType)
			: base(ownerContext)
		{
			this._ParsedPhoneNumber = this.Property<PhoneNumber>("_ParsedPhoneNumber", this.ParsePhoneNumber(phoneNumber));
			this._ParsedPhoneNumberString = this.Computed<string>("_ParsedPhoneNumberString", new Func<string>(this.GetParsedPhoneNumberString));
			this._PhoneType = this.Property<PhoneNumberType>("PhoneType", phoneNumberType);
			this._PhoneTypeDescription = this.Computed<string>("PhoneTypeDescription", new Func<string>(this.GetPhoneTypeDescription));
			// The lambda captures the raw input so that GetPhoneNumber can show it unchanged when
			// parsing failed.
			this._PhoneNumber = this.Computed<string>("phoneNumber", () => this.GetPhoneNumber(phoneNumber));
			this._CanMakePhoneCall = this.Computed<bool>("CanMakePhoneCall", () => this._ParsedPhoneNumber.Value != null);
			this._CanSendSms = this.Computed<bool>("CanSendSms", new Func<bool>(this.CheckCanSendSms));
			// Each command's CanExecute mirrors its Can property, so a bound control is disabled
			// whenever the launch would use an empty number.
			this.StartPhoneDialerCommand = new Command(new Action(this.StartPhoneDialer), () => this._CanMakePhoneCall.Value);
			this.StartSmsCommand = new Command(new Action(this.StartSms), () => this._CanSendSms.Value);
		}

		public string PhoneNumber
		{
			get
			{
				return this._PhoneNumber.Value;
			}
		}

		public PhoneNumberType PhoneType
		{
			get
			{
				return this._PhoneType.Value;
			}
		}

		public string PhoneTypeDescription
		{
			get
			{
				return this._PhoneTypeDescription.Value;
			}
		}

		public Command StartPhoneDialerCommand { get; }

		public Command StartSmsCommand { get; }

		public bool CanMakePhoneCall
		{
			get
			{
				return this._CanMakePhoneCall.Value;
			}
		}

		public bool CanSendSms
		{
			get
			{
				return this._CanSendSms.Value;
			}
		}

		private void StartSms()
		{
			Launcher.OpenAsync(new Uri("sms:" + this._ParsedPhoneNumberString.Value));
		}

		private void StartPhoneDialer()
		{
			Launcher.OpenAsync(new Uri("tel:" + this._ParsedPhoneNumberString.Value));
		}

		private PhoneNumber ParsePhoneNumber(string phoneNumber)
		{
			try
			{
				// The second argument is the region assumed for numbers written without a leading
				// plus and country code; numbers that include one keep their own region.
				return this._PhoneNumberUtil.Parse(phoneNumber, "NO");
			}
			catch (Exception)
			{
				// Any parse failure yields null, which disables both commands and makes
				// PhoneNumber show the raw text.
				return null;
			}
		}

		private string GetPhoneTypeDescription()
		{
			// Any type other than Mobile gets the work label.
			if (this._PhoneType.Value == PhoneNumberType.Mobile)
			{
				return AppLocalization.Colleague_Phone_Mobile_Type;
			}
			return AppLocalization.Colleague_Phone_Work_Type;
		}

		private string GetPhoneNumber(string phoneNumber)
		{
			if (this._ParsedPhoneNumber.Value == null)
			{
				return phoneNumber;
			}
			return this._PhoneNumberUtil.Format(this._ParsedPhoneNumber.Value, PhoneNumberFormat.INTERNATIONAL);
		}

		private bool CheckCanSendSms()
		{
			// SMS is allowed only when the library classifies the number exactly as MOBILE;
			// FIXED_LINE_OR_MOBILE and UNKNOWN both return false.
			return this._ParsedPhoneNumber.Value != null && this._PhoneNumberUtil.GetNumberType(this._ParsedPhoneNumber.Value) == PhoneNumbers.PhoneNumberType.MOBILE;
		}

		private string GetParsedPhoneNumberString()
		{
			if (this._ParsedPhoneNumber.Value == null)
			{
				return string.Empty;
			}
			// For example, CountryCode 44 with NationalNumber 2071234567 gives "+442071234567",
			// with no spaces, for the tel: and sms: URIs.
			return "+" + this._ParsedPhoneNumber.Value.CountryCode.ToString() + this._ParsedPhoneNumber.Value.NationalNumber.ToString();
		}

		private readonly PhoneNumberUtil _PhoneNumberUtil = PhoneNumberUtil.GetInstance();

		/// <summary>
		/// Holds null when the input could not be parsed; every check in this class tests for that.
		/// </summary>
		private readonly IProperty<PhoneNumber> _ParsedPhoneNumber;

		private readonly IProperty<PhoneNumberType> _PhoneType;

		private readonly IReadableProperty<string> _PhoneTypeDescription;

		private readonly IReadableProperty<string> _PhoneNumber;

		private readonly IReadableProperty<bool> _CanMakePhoneCall;

		private readonly IReadableProperty<bool> _CanSendSms;

		private readonly IReadableProperty<string> _ParsedPhoneNumberString;
	}
}
