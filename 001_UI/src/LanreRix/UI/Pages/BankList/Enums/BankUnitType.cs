namespace LanreRix.UI.Pages.BankList.Enums
{
  /// <summary>
  ///   The unit a bank's balance is counted in (the bank's "unitType"). A bank of a custom unit, or whose unit type
  ///   is not given, shows its own unit name beside its name.
  /// </summary>
  public enum BankUnitType
  {
    /// <summary>
    /// Custom is listed first, so it is the enum's default value of zero.
    /// </summary>
    Custom,
    Days,
    Hours,
    Shifts,
    Points
  }
}
