/*
 * Immutable code and text of a comment on an accounting item; the constructor rejects null for
 * either value but accepts empty strings.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class CommentModel
    {
        public CommentModel(string code, string comment)
        {
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Comment = comment ?? throw new ArgumentNullException(nameof(comment));
        }

        public string Code { get; }
        public string Comment { get; }
    }
}
