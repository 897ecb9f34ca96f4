/*
 * A view that holds an optional date and exposes two commands for changing it. The value command
 * opens a date prompt seeded with the current date and writes the chosen date back. The clear
 * command sets the date to null. The IsEditable flag decides whether the value command can run,
 * and the command is re-queried each time that flag changes.
 */
using System.Windows.Input;
using LanreRix.UI.Windows;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Views;

public partial class NullableDatePicker : global::Microsoft.Maui.Controls.ContentView
{

	private readonly Microsoft.Maui.Controls.Command _SetValueCommand;

    /// <summary>
    /// The default of null means no date is selected. The binding is two-way by default, so both a
    /// prompt result and a clear reach the bound source.
    /// </summary>
    public static readonly global::Microsoft.Maui.Controls.BindableProperty DateProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("Date", typeof(global::System.Nullable<global::System.DateTime>), typeof(NullableDatePicker), (object?)null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

    public static readonly global::Microsoft.Maui.Controls.BindableProperty IsEditableProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("IsEditable", typeof(bool), typeof(NullableDatePicker), (object?)default(bool), global::Microsoft.Maui.Controls.BindingMode.OneWay, null, propertyChanged: IsEditablePropertyChanged, null, null, null);

    public static readonly global::Microsoft.Maui.Controls.BindableProperty ValueCommandProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("ValueCommand", typeof(global::System.Windows.Input.ICommand), typeof(NullableDatePicker), (object?)null, global::Microsoft.Maui.Controls.BindingMode.OneWay, null, null, null, null, null);

    public static readonly global::Microsoft.Maui.Controls.BindableProperty ClearCommandProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("ClearCommand", typeof(global::System.Windows.Input.ICommand), typeof(NullableDatePicker), (object?)null, global::Microsoft.Maui.Controls.BindingMode.OneWay, null, null, null, null, null);

    public NullableDatePicker()
	{
		InitializeComponent();
		// The can-execute lambda reads IsEditable when it is queried. IsEditable defaults to
		// false, so this command stays disabled until IsEditable is set to true.
		_SetValueCommand = new Microsoft.Maui.Controls.Command(SetValueCommandAction, () => IsEditable);

		// The commands are kept in bindable properties so they can be read through bindings.
		SetValue(ValueCommandProperty, _SetValueCommand);

		// This command has no can-execute check, so it clears the date even when IsEditable is
		// false.
		SetValue(ClearCommandProperty, new Microsoft.Maui.Controls.Command(() => Date = null));
	}

    private static void IsEditablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not NullableDatePicker picker)
            return;

        // Controls bound to the command re-query it only when this event is raised. Without it
        // they would keep showing the old enabled state.
        picker._SetValueCommand.ChangeCanExecute();
    }

	public ICommand ValueCommand => (ICommand)GetValue(ValueCommandProperty);
    public ICommand ClearCommand => (ICommand)GetValue(ClearCommandProperty);

    public DateTime? Date
    {
        get => (DateTime?)GetValue(DateProperty);
        set => SetValue(DateProperty, value);
    }

    public bool IsEditable
    {
        get => (bool)GetValue(IsEditableProperty);
        set => SetValue(IsEditableProperty, value);
    }

    private void SetValueCommandAction()
    {
        // The callback assigns the selected value to Date, and from there it flows back through
        // the two-way binding.
        AppDialogs.DatePrompt(Date, selectedDate => Date = selectedDate, null, null);
    }
}
