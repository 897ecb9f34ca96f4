/*
 * The app's shell page: it builds its XAML content and, when given a view model, binds to it.
 */
using System;
using LanreRix.UI.MainShell.ViewModels;

namespace LanreRix.UI.MainShell
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }

        public AppShell(AppShellViewModel viewModel)
            : this()
        {
            BindingContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }
}
