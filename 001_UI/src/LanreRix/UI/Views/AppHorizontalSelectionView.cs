/*
 * Shows a horizontally scrolling row with one view per item of a list, built from a template, and
 * lets the user pick an item by tapping it. Setting the list, the template or either background
 * color rebuilds the whole row. If the list raises collection-change notifications, each change
 * also rebuilds the row. A tap writes its item to SelectedItem. The change handler then recolors
 * and rescales every child by comparing the child's binding context to the new value.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using LanreRix.Constants;

namespace LanreRix.UI.Views;

public sealed class AppHorizontalSelectionView : ScrollView
{
	public AppHorizontalSelectionView()
	{
		Orientation = ScrollOrientation.Horizontal;
		VerticalOptions = LayoutOptions.FillAndExpand;
	}

	/// <summary>
	/// Changing this rebuilds the row immediately and, for observable lists, subscribes to their
	/// changes.
	/// </summary>
	public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(IList), typeof(AppHorizontalSelectionView), null,
		defaultBindingMode: BindingMode.OneWay,
		propertyChanged: ItemSourcePropertyChangedDelegate
		);

	public IList ItemSource
	{
		get => (IList)GetValue(ItemSourceProperty);
		set => SetValue(ItemSourceProperty, value);
	}

	/// <summary>
	/// Two-way, so a selection made by tapping is pushed back to a bound source.
	/// </summary>
	public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(AppHorizontalSelectionView), null,
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: SelectedItemChangedDelegate
			);


	public object SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	/// <summary>
	/// A new template discards the existing item views and creates fresh ones for every item.
	/// </summary>
	public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached(nameof(ItemTemplate), typeof(DataTemplate), typeof(AppHorizontalSelectionView), null,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: (bindable, value, newValue) => PopulateStackLayout(bindable)
			);


	public DataTemplate ItemTemplate
	{
		get => (DataTemplate)GetValue(ItemTemplateProperty);
		set => SetValue(ItemTemplateProperty, value);
	}

	/// <summary>
	/// Both color properties rebuild the row rather than recoloring it, so each child's color is
	/// set again from its selection state.
	/// </summary>
	public static readonly BindableProperty UnselectedBackgroundColorProperty = BindableProperty.Create(nameof(UnselectedBackgroundColor), typeof(Color), typeof(AppHorizontalSelectionView), Colors.White,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: (bindable, value, newValue) => PopulateStackLayout(bindable)
			);

	public Color UnselectedBackgroundColor
	{
		get => (Color)GetValue(UnselectedBackgroundColorProperty);
		set => SetValue(UnselectedBackgroundColorProperty, value);
	}

	public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(AppHorizontalSelectionView), GalbemexColors.BluePressed,
				defaultBindingMode: BindingMode.OneWay,
				propertyChanged: (bindable, value, newValue) => PopulateStackLayout(bindable)
				);

	public Color SelectedBackgroundColor
	{
		get => (Color)GetValue(SelectedBackgroundColorProperty);
		set => SetValue(SelectedBackgroundColorProperty, value);
	}

	/// <summary>
	/// The subscription captures this view, so every add, remove or reset in the list rebuilds the
	/// entire row.
	/// </summary>
	static void ItemSourcePropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue)
	{
		PopulateStackLayout(bindable);
		if (newValue is INotifyCollectionChanged observableCollection)
		{
			observableCollection.CollectionChanged += (sender, e) => PopulateStackLayout(bindable);
		}
	}

	static void PopulateStackLayout(BindableObject bindableObject)
	{
		if (bindableObject is not AppHorizontalSelectionView selectionView)
		{
			return;
		}

		// Clearing first means a null list or template leaves the view empty instead of showing
		// stale items.
		selectionView.Content = null;
		if (selectionView.ItemSource is null || selectionView.ItemTemplate is null)
		{
			return;
		}

		var horizontalStackLayout = new StackLayout
		{
			Orientation = StackOrientation.Horizontal,
			VerticalOptions = LayoutOptions.FillAndExpand,
			Spacing = 2
		};

		// For a list of three items, this produces three children spaced 2 apart, in list order.
		foreach (var item in selectionView.ItemSource)
		{
			var visual = selectionView.ItemTemplate.CreateContent();
			// This is a reference comparison on object, so only the very instance held in
			// SelectedItem is marked.
			var isSelected = selectionView.SelectedItem == item;

			if (visual is View itemTemplateView)
			{
				SetItemViewData(selectionView, itemTemplateView, item, isSelected);
				horizontalStackLayout.Children.Add(itemTemplateView);
			}
			else if (visual is ViewCell itemTemplateViewCell)
			{
				SetItemViewData(selectionView, itemTemplateViewCell.View, item, isSelected);
				horizontalStackLayout.Children.Add(itemTemplateViewCell.View);
			}
			else
			{
				// The exception escapes before Content is reassigned, so the row stays empty.
				throw new Exception("Invalid visual object content");
			}
		}

		selectionView.Content = horizontalStackLayout;
	}

	static void SetItemViewData(AppHorizontalSelectionView selectionView, View itemTemplateView, object itemTemplateViewModel, bool isSelected)
	{
		// The binding context is what SetSelectedItem later matches against the selected value.
		itemTemplateView.BindingContext = itemTemplateViewModel;
		
		// Each rebuild creates new views, so each view carries exactly one tap recognizer.
		itemTemplateView.GestureRecognizers.Add(new TapGestureRecognizer
		{
			Command = new Command(() =>
			{
				selectionView.SelectedItem = itemTemplateViewModel;
			})
		});
		SetViewSelectionState(selectionView, itemTemplateView, isSelected);
	}

	static void SelectedItemChangedDelegate(BindableObject bindableObject, object oldValue, object newValue)
	{
		if (bindableObject is not AppHorizontalSelectionView selectionView)
		{
			return;
		}
		
		SetSelectedItem(selectionView, newValue);	
	}

	static void SetSelectedItem(AppHorizontalSelectionView selectionView, object newvalue)
	{
		// Nothing to update until a populated row exists; the next rebuild applies the selection
		// instead.
		if (selectionView.Content is not StackLayout { Children.Count: > 0 } layout)
		{
			return;
		}

		//Cast to array first https://stackoverflow.com/questions/20369667/collection-was-modified-enumeration-operation-may-not-execute
		foreach (var child in layout.Children.OfType<VisualElement>().ToArray())
		{
			SetViewSelectionState(selectionView, child, child.BindingContext == newvalue);
		}
	}

	/// <summary>
	/// The color changes synchronously. Because the method is async void, callers do not wait for
	/// the scale animation.
	/// </summary>
	static async void SetViewSelectionState(AppHorizontalSelectionView selectionView, VisualElement child, bool isSelected)
	{
		child.BackgroundColor = isSelected
			? selectionView.SelectedBackgroundColor
			: selectionView.UnselectedBackgroundColor;

		if (isSelected)
		{
			// The selected item grows to 1.06 times its size over 75 milliseconds.
			await child.ScaleTo(1.06, 75);
		}
		else
		{
			// Only enlarged children animate back, so unselected items at normal size are left
			// alone.
			if (child.Scale >1)
			{
				await child.ScaleTo(1, 75);
			}
		}
	}
}
