namespace Galbemex.Wfm.LanreRix.Data.Common.Attributes;

/// <summary>
/// Marks a data service that serves demo data without the web API.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class DemoDataServiceAttribute : Attribute
{
}
