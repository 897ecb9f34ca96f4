/*
 * Tests a small view model built from base-class factories. Two editable names feed a computed
 * full name and a save guard, and a string list feeds both a computed upper-case list and a
 * projected list whose joined text is itself computed. The test sets inputs, records
 * PropertyChanged names, runs the command, then edits the list, waiting with app.Until only for
 * the computed list.
 */
using System.ComponentModel;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Tests.Start;

namespace LanreRix.Tests.Mvvm;

[Collection(AppCollection.Name)]
public class MvvmTests
{
    private sealed class PersonViewModel : ViewModelBase
    {
        private readonly IProperty<string> _FirstName;
        private readonly IProperty<string> _LastName;
        private readonly IReadableProperty<string> _FullName;
        private readonly IReadableProperty<bool> _CanSave;
        private readonly IReadableProperty<string> _MarkedText;

        public PersonViewModel() : base(new OwnerContext())
        {
            _FirstName = Property<string>("FirstName", "");
            _LastName = Property<string>("LastName", "");
            // Trim keeps an empty name clean: two empty inputs give " ", trimmed to "", as checked
            // below.
            _FullName = Computed("FullName", () => $"{_FirstName.Value} {_LastName.Value}".Trim());
            // Only LastName gates saving, so setting FirstName alone leaves Save disabled.
            _CanSave = Computed("CanSave", () => _LastName.Value.Length > 0);
            Items = List<string>("Items");
            Upper = ComputedList("Upper", () => Items.Select(item => item.ToUpperInvariant()));
            Marked = ProjectedList("Marked", Items, item => item + "!");
            // Depends on Marked's current contents, so it should change whenever the projection
            // does.
            _MarkedText = Computed("MarkedText", () => string.Join(",", Marked));
            // Saved counts executions and is tied to _CanSave as the command's enable condition.
            Save = Command("Save", () => Saved++, _CanSave);
        }

        public string FirstName { get => _FirstName.Value; set => _FirstName.Value = value; }
        public string LastName { get => _LastName.Value; set => _LastName.Value = value; }
        public string FullName => _FullName.Value;
        public IListProperty<string> Items { get; }
        public IListProperty<string> Upper { get; }
        public IListProperty<string> Marked { get; }
        public string MarkedText => _MarkedText.Value;
        public ICommand Save { get; }
        public int Saved { get; private set; }
    }

    [Fact]
    public void Properties_computed_values_the_command_and_the_computed_list_follow_their_inputs()
    {
        // View models live on the UI thread: a computed list's changes are worked out there, after its source's.
        using var app = new TestApp(demo: false);
        using var vm = new PersonViewModel();
        var changed = new List<string?>();
        ((INotifyPropertyChanged)vm).PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        Assert.Equal("", vm.FullName);
        // Both names start empty, so CanSave is false.
        Assert.False(vm.Save.CanExecute);

        vm.FirstName = "Kari";
        vm.LastName = "Nordmann";

        Assert.Equal("Kari Nordmann", vm.FullName);
        Assert.Contains("FirstName", changed);
        Assert.Contains("FullName", changed);
        Assert.True(vm.Save.CanExecute);
        vm.Save.Execute();
        Assert.Equal(1, vm.Saved);

        vm.Items.AddRange(new[] { "a", "b", "c" });
        // Upper is polled because its changes arrive later; Marked is read at once, so the test
        // expects the projection updated synchronously.
        app.Until(() => vm.Upper.SequenceEqual(["A", "B", "C"]));
        Assert.Equal("a!,b!,c!", vm.MarkedText);
        vm.Items[1] = "x";
        Assert.Equal("a!,x!,c!", vm.MarkedText);
        vm.Items.Add("d");
        vm.Items.RemoveAt(0);
        // Trace: [a,x,c] plus d gives [a,x,c,d]; removing index 0 leaves [x,c,d], upper-cased to
        // X,C,D.
        app.Until(() => vm.Upper.SequenceEqual(["X", "C", "D"]));
    }
}
