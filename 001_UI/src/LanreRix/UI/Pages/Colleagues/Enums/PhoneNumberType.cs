namespace LanreRix.UI.Pages.Colleagues.Enums
{
	/// <summary>
	/// The kind of a colleague's phone number.
	/// </summary>
	public enum PhoneNumberType
	{
		/// <summary>
		/// The values are numbered 0 and 1 by declaration order.
		/// </summary>
		Mobile,
		Work
	}
}
