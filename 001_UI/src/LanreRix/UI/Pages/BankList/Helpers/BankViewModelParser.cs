/*
 * Turns a bank model into display strings: a balance formatted by unit type, a name with the raw
 * unit appended whenever the unit type parses to the enum default, and a department label. Each
 * method parses UnitType by itself, ignoring case.
 */
using System;

using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using LanreRix.UI.Pages.BankList.Enums;

using Res = LanreRix.Resources.AppLocalization;

namespace LanreRix.UI.Pages.BankList.Helpers
{
  public static class BankViewModelParser
  {
    public static string ParseBalance(BankModel bankModel)
    {
      // A failed parse leaves bankType at the enum default, which the switch then matches like any
      // parsed value.
      Enum.TryParse(bankModel.UnitType, true, out BankUnitType bankType);

      return bankType switch
      {
        BankUnitType.Days => DisplayDaysBalance(balance: bankModel.Balance),
        BankUnitType.Hours => DisplayHoursBalance(balance: bankModel.Balance),
        BankUnitType.Shifts => DisplayShiftsBalance(balance: bankModel.Balance),
        BankUnitType.Points => DisplayPointsBalance(balance: bankModel.Balance),
        BankUnitType.Custom => bankModel.Balance.ToString(format: "0.##"),
        _ => bankModel.Balance.ToString()
      };
    }

    public static string ParseName(BankModel bankModel)
    {
      Enum.TryParse(bankModel.UnitType, true, out BankUnitType bankType);

      return bankType != default(BankUnitType)
        ? bankModel.Name
        : $"{bankModel.Name} ({bankModel.Unit})";
    }

    public static string ParseDepartment(BankModel bankModel)
    {
      // Code and name give "CODE - Name" and a code alone is returned as is, but a name without a
      // code yields an empty string.
      return !string.IsNullOrEmpty(bankModel.DepartmentCode) && !string.IsNullOrEmpty(bankModel.DepartmentName)
        ? $"{bankModel.DepartmentCode} - {bankModel.DepartmentName}"
        : !string.IsNullOrEmpty(bankModel.DepartmentCode) ? bankModel.DepartmentCode : string.Empty;
    }

    private static string DisplayDaysBalance(double balance) => $"{balance:0.##} {Res.Term_Days.ToLower()}";
    private static string DisplayShiftsBalance(double balance) => $"{balance:0.##} {Res.Term_Shifts.ToLower()}";
    private static string DisplayPointsBalance(double balance) => $"{balance:0.##} {Res.Term_Points.ToLower()}";

    private static string DisplayHoursBalance(double balance)
    {
      int hours = (int)Math.Truncate(balance);
      double minutes = TimeSpan.FromHours(balance - Math.Truncate(balance)).TotalMinutes;
      // Convert.ToInt32 rounds to the nearest integer, so 1.999 hours (59.94 minutes) becomes 60
      // and is carried into the hours.
      int roundedMinutes = Convert.ToInt32(minutes);

      if (roundedMinutes == 60)
      {
        hours++;
        roundedMinutes = 0;
      }

      return minutes == 0 ? Hours(hours: hours) : HoursAndMinutes(hours: hours, minutes: roundedMinutes);
    }

    private static string Hours(int hours) => $"{hours}{Res.Abbr_Hours}";
    private static string HoursAndMinutes(int hours, int minutes)
    {
      // For negative balances hours keeps the sign unless it truncated to zero, so -1.5 shows as
      // -1 hours 30 minutes, while -0.5 needs this explicit sign to show as -0 hours 30 minutes.
      var negativeSign = (Math.Abs(minutes) != minutes && hours == 0) ? "-" : string.Empty;
      
      return $"{negativeSign}{Hours(hours)} {Math.Abs(minutes)}{Res.Abbr_Minutes}";
    }
  }
}
