/*
 * Immutable bank model shared by all bank-list versions. Its values are set only through one of
 * three constructors, which differ in whether Key and UnitType are assigned.
 */
namespace Galbemex.Wfm.LanreRix.Logic.BankList.Models;

public sealed class BankModel
{
    public string Key { get; }
    public string Name { get; }
    public string Type { get; }
    public double Balance { get; }
    public string Unit { get; }
    /// <summary>
    /// Nullable because only the eight-argument constructor sets it; BankModelFactory fills it for
    /// V2.1 entities only.
    /// </summary>
    public string? UnitType { get; }
    public string DepartmentCode { get; }
    public string DepartmentName { get; }

    /// <summary>
    /// Sets neither Key nor UnitType, so both keep their default of null. BankModelFactory does not
    /// call this overload.
    /// </summary>
    public BankModel(string name, string type, double balance, string unit, string departmentCode, string departmentName)
    {
        Name = name;
        Type = type;
        Balance = balance;
        Unit = unit;
        DepartmentCode = departmentCode;
        DepartmentName = departmentName;
    }

    public BankModel(string key, string name, string type, double balance, string unit, string departmentCode, string departmentName)
    {
        Key = key;
        Name = name;
        Type = type;
        Balance = balance;
        Unit = unit;
        DepartmentCode = departmentCode;
        DepartmentName = departmentName;
    }

    public BankModel(string key, string name, string type, double balance, string unit, string unitType, string departmentCode, string departmentName)
    {
        Key = key;
        Name = name;
        Type = type;
        Balance = balance;
        Unit = unit;
        UnitType = unitType;
        DepartmentCode = departmentCode;
        DepartmentName = departmentName;
    }
}
