/*
 * Pairs a comment code with its comment text, as plain data.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

public sealed class CommentEntity
{
    public string Code { get; set; }
    public string Comment { get; set; }
}
