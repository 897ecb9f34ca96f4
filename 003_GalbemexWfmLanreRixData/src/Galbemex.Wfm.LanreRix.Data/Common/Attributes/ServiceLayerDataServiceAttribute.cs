namespace Galbemex.Wfm.LanreRix.Data.Common.Attributes;

/// <summary>
/// Marks a data service that talks to the web API.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ServiceLayerDataServiceAttribute : Attribute
{
}
