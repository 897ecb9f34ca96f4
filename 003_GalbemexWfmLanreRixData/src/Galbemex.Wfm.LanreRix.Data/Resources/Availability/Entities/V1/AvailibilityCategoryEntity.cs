/*
 * Holds a status and comment for one category inside an availability record.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;

public sealed class AvailibilityCategoryEntity
{
	public string Category { get; set; }
	public string Status { get; set; }
	public string Comment { get; set; }
}
