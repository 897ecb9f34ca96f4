/*
 * Holds a shift category's key and display name, both required to be non-null; ToString returns
 * the name, so formatting the model as text shows it.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Models;

public sealed class ShiftCategoryModel
{
    public ShiftCategoryModel(string key, string name)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Name = name ?? throw new ArgumentNullException(nameof(name));
    }
    
    public string Key { get; }

    public string Name { get; }

    public override string ToString()
    {
        return Name;
    }
}
