/*
 * An immutable reason code whose constructor rejects null for each of its three strings, so Key,
 * Code and Name are never null once the object is built.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Models
{
    public sealed class ReasonCodeModel
    {
        public ReasonCodeModel(string key, string code, string name)
        {
            Key = key ?? throw new ArgumentNullException(nameof(key));
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Key { get; }
        public string Code { get; }
        public string Name { get; }

        /// <summary>
        /// Joins the code and the name with " - ". For example, code "A1" and name "Sick" give "A1
        /// - Sick".
        /// </summary>
        public override string ToString()
        {
            return $"{Code} - {Name}";
        }
    }
}
