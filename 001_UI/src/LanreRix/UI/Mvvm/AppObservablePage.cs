using CommunityToolkit.Mvvm.ComponentModel;

namespace LanreRix.UI.Mvvm;

/// <summary>
///     Base of the view models of pages that use the MVVM toolkit's observable objects and commands (the welcome page).
/// </summary>
public abstract class AppObservablePage : ObservableObject
{
}
