/*
 * Immutable status code and display name; both must be non-null, though empty strings are allowed.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class StatusCodeModel
    {
        public StatusCodeModel(string code, string name)
        {
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Code { get; }
        public string Name { get; }
    }
}
