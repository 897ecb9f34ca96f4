/*
 * A MAUI view shows the display text of a chosen item and opens a list page to pick another one.
 * Bindable properties carry the source items, the current selection and the name of a property on
 * each item. Reflection reads that property both for the shown selection text and for each list
 * entry's label. The constructor installs an async command that wraps the items in list view
 * models and navigates to a list page. The command then waits on a shared domain model for the
 * pick and writes it back to SelectedItem, whose change handler refreshes SelectedItemName.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using LanreRix.Constants;
using LanreRix.ExtensionMethods;
using LanreRix.UI.Views.ListPageControl;
using LanreRix.UI.Views.ListPageControl.DomainModels;
using LanreRix.UI.Views.ListPageControl.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Views
{
    public partial class DepartmentSelectionView : ContentView
    {
        /// <summary>
        /// Name of the item property whose value becomes the label; changing it re-runs UpdateView,
        /// so with "Title" an item whose Title is "Sales" shows "Sales".
        /// </summary>
        public static readonly BindableProperty NameOfItemDisplayNameProperty = BindableProperty.Create(
            nameof(NameOfItemDisplayName),
            typeof(string),
            typeof(DepartmentSelectionView),
            string.Empty,
            BindingMode.TwoWay,
            propertyChanged: UpdateView);

        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
            nameof(Items),
            typeof(IEnumerable<object>),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// Two-way so a pick made on the list page flows back to the binding source; each change
        /// re-runs UpdateView.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem),
            typeof(object),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.TwoWay,
            propertyChanged: UpdateView);

        /// <summary>
        /// Written by UpdateView from SelectedItem and NameOfItemDisplayName.
        /// </summary>
        public static readonly BindableProperty SelectedItemNameProperty = BindableProperty.Create(
            nameof(SelectedItemName),
            typeof(string),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty ItemIconProperty = BindableProperty.Create(
            nameof(ItemIcon),
            typeof(string),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// Holds the command created in the constructor; the public wrapper exposes no setter.
        /// </summary>
        public static readonly BindableProperty NavigateCommandProperty = BindableProperty.Create(
            nameof(NavigateCommand),
            typeof(ICommand),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(
            nameof(HeaderText),
            typeof(string),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty SearchBarPlaceHolderProperty = BindableProperty.Create(
            nameof(SearchBarPlaceHolder),
            typeof(string),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// Gate read by NavigateToSelectionPageAsync; while false the command returns without
        /// navigating.
        /// </summary>
        public static readonly BindableProperty CanSelectDepartmentProperty = BindableProperty.Create(
            nameof(CanSelectDepartment),
            typeof(bool),
            typeof(DepartmentSelectionView),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor),
            typeof(Color),
            typeof(DepartmentSelectionView),
            GalbemexColors.GalbemexOceanBlue,
            BindingMode.TwoWay);

        /// <summary>
        /// Set for the span of one navigation so repeated taps don't open a second list page while
        /// the first pick is pending.
        /// </summary>
        private bool _IsNavigatingToSelectionPage;

        public DepartmentSelectionView()
        {
            InitializeComponent();
            // NavigateCommand can only be filled through SetValue here, since its CLR property has
            // only a getter.
            SetValue(NavigateCommandProperty, new AsyncRelayCommand(NavigateToSelectionPageAsync));
        }

        public ICommand NavigateCommand
        {
            get => (ICommand)GetValue(NavigateCommandProperty);
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        public string SearchBarPlaceHolder
        {
            get => (string)GetValue(SearchBarPlaceHolderProperty);
            set => SetValue(SearchBarPlaceHolderProperty, value);
        }

        public string NameOfItemDisplayName
        {
            get => (string)GetValue(NameOfItemDisplayNameProperty);
            set => SetValue(NameOfItemDisplayNameProperty, value);
        }

        public IEnumerable<object> Items
        {
            get => (IEnumerable<object>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string SelectedItemName
        {
            get => (string)GetValue(SelectedItemNameProperty);
            set => SetValue(SelectedItemNameProperty, value);
        }

        public string ItemIcon
        {
            get => (string)GetValue(ItemIconProperty);
            set => SetValue(ItemIconProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool CanSelectDepartment
        {
            get => (bool)GetValue(CanSelectDepartmentProperty);
            set => SetValue(CanSelectDepartmentProperty, value);
        }

        /// <summary>
        /// Shared change handler for SelectedItem and NameOfItemDisplayName, so a change to either
        /// one recomputes the shown name.
        /// </summary>
        private static void UpdateView(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as DepartmentSelectionView;
            if (view == null)
            {
                return;
            }

            var selectedItem = view.SelectedItem;
            var displayNameProperty = view.NameOfItemDisplayName;
            // Both inputs are required; if either is missing the method returns and
            // SelectedItemName keeps the value it had before.
            if (selectedItem == null || string.IsNullOrEmpty(displayNameProperty))
            {
                return;
            }

            // Looks up the named public property on the item's runtime type; if no such property
            // exists or its value is null, the null-conditional chain stores null.
            view.SelectedItemName = selectedItem.GetType().GetProperty(displayNameProperty)?.GetValue(selectedItem)?.ToString();
        }

        private async Task NavigateToSelectionPageAsync()
        {
            // A second invocation while one is running, or any invocation while selection is
            // disabled, does nothing.
            if (_IsNavigatingToSelectionPage || !CanSelectDepartment)
            {
                return;
            }

            _IsNavigatingToSelectionPage = true;

            // Yields once before the list is built, so the rest of the method runs as a
            // continuation.
            await Task.Delay(1);

            // Each source item is kept as-is inside a ListItemViewModel with a label read the same
            // reflective way as in UpdateView plus the shared icon; an item lacking the named
            // property gets a null label.
            var listItems = Items
                .Select(item => new ListItemViewModel(
                    item,
                    item.GetType().GetProperty(NameOfItemDisplayName)?.GetValue(item)?.ToString(),
                    ItemIcon))
                .ToList();

            // The same domain model instance goes into the page's view model and is queried below,
            // so it is the channel that brings the choice back here.
            var domainModel = new ListPageDomainModel();
            var viewModel = new ListPageViewModel(domainModel, listItems, HeaderText, SearchBarPlaceHolder);

            await Shell.Current.GoToAsync<ListPage>(viewModel);

            // A null result leaves SelectedItem unchanged; a non-null one is written back, which
            // fires UpdateView and two-way binding.
            var selectedItem = await Task.Run(() => domainModel.GetSelectedItemAsync());
            if (selectedItem != null)
            {
                SelectedItem = selectedItem.Item;
            }

            // The guard is cleared only after the result has arrived, so the next navigation can
            // start.
            _IsNavigatingToSelectionPage = false;
        }
    }
}
