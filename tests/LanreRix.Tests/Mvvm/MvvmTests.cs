using System.Collections.Specialized;
using System.ComponentModel;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Constructs.Lists;
using Galbemex.Wfm.Mvvm.Debugging;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.Tests.Mvvm;

public class MvvmTests
{
    // View models live on a UI thread: delayed constructs post their work to its synchronization context,
    // which runs only while the test body does.
    private static void OnUiThread(Action<Action> body)
    {
        var uiThread = new QueueBasedSynchronizationContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(uiThread);
        try
        {
            body(() => { Thread.Sleep(20); uiThread.ProcessAll(); });
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    private sealed class PersonViewModel : ViewModelBase
    {
        private readonly IProperty<string> _FirstName;
        private readonly IProperty<string> _LastName;
        private readonly IReadableProperty<string> _FullName;
        private readonly IReadableProperty<bool> _CanSave;

        public PersonViewModel() : base(new OwnerContext())
        {
            _FirstName = Property<string>("FirstName", "");
            _LastName = Property<string>("LastName", "");
            _FullName = Computed("FullName", () => $"{_FirstName.Value} {_LastName.Value}".Trim());
            _CanSave = Computed("CanSave", () => _LastName.Value.Length > 0);
            Items = List<string>("Items");
            Upper = ComputedList("Upper", () => Items.Select(item => item.ToUpperInvariant()));
            Save = Command("Save", () => Saved++, _CanSave);
        }

        public string FirstName { get => _FirstName.Value; set => _FirstName.Value = value; }
        public string LastName { get => _LastName.Value; set => _LastName.Value = value; }
        public string FullName => _FullName.Value;
        public IListProperty<string> Items { get; }
        public IListProperty<string> Upper { get; }
        public ICommand Save { get; }
        public int Saved { get; private set; }
    }

    [Fact]
    public void Property_change_notifies_and_computed_recomputes_on_its_inputs() => OnUiThread(settle =>
    {
        using var vm = new PersonViewModel();
        var changed = new List<string?>();
        ((INotifyPropertyChanged)vm).PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        Assert.Equal("", vm.FullName);

        vm.FirstName = "Kari";
        vm.LastName = "Nordmann";

        Assert.Equal("Kari Nordmann", vm.FullName);
        Assert.Contains("FirstName", changed);
        Assert.Contains("FullName", changed);
    });

    [Fact]
    public void Command_can_execute_follows_its_property() => OnUiThread(settle =>
    {
        using var vm = new PersonViewModel();
        Assert.False(vm.Save.CanExecute);

        vm.LastName = "Nordmann";

        Assert.True(vm.Save.CanExecute);
        vm.Save.Execute();
        Assert.Equal(1, vm.Saved);
    });

    [Fact]
    public void Computed_list_applies_only_the_changes_between_old_and_new_contents() => OnUiThread(settle =>
    {
        using var vm = new PersonViewModel();
        vm.Items.AddRange(new[] { "a", "b", "c" });
        settle();
        Assert.Equal(new[] { "A", "B", "C" }, vm.Upper);
        var changes = new List<string>();
        ((ListPropertyBase<string>)vm.Upper).CollectionChanged += (_, e) =>
            changes.Add($"{e.Action}:{e.NewStartingIndex}:{e.OldStartingIndex}");

        vm.Items[1] = "x";
        vm.Items.Add("d");
        vm.Items.RemoveAt(0);
        settle();

        Assert.Equal(new[] { "X", "C", "D" }, vm.Upper);
        // "C" is kept: only the differing elements are removed and inserted, no reset.
        Assert.Equal(new[] { "Remove:-1:0", "Remove:-1:0", "Add:0:-1", "Add:2:-1" }, changes);
    });
}
