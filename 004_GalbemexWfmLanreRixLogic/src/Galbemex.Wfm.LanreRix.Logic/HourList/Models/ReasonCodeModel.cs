/*
 * Immutable reason code and display name; the constructor throws ArgumentNullException if either
 * is null, while empty strings pass.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class ReasonCodeModel
    {
        public ReasonCodeModel(string code, string name)
        {
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Code { get; }
        public string Name { get; }
    }
}
