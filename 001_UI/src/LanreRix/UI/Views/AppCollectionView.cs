using Microsoft.Maui.Controls;

namespace LanreRix.UI.Views
{
    /// <summary>
    ///     The app's collection view: the index of its first visible item and the item to scroll to, bound to the view model.
    /// </summary>
    public class AppCollectionView : CollectionView
    {
        /// <summary>
        /// This is two-way by default, so a plain binding writes the index back to the view model.
        /// It starts at 0.
        /// </summary>
        public static readonly BindableProperty FirstVisibleItemIndexProperty = BindableProperty.Create(
            nameof(FirstVisibleItemIndex),
            typeof(int),
            typeof(AppCollectionView),
            0,
            BindingMode.TwoWay);

        /// <summary>
        /// The default is null, meaning there is no item to scroll to until one is bound.
        /// </summary>
        public static readonly BindableProperty ScrollToItemProperty = BindableProperty.Create(
            nameof(ScrollToItem),
            typeof(object),
            typeof(AppCollectionView));

        public int FirstVisibleItemIndex
        {
            get => (int)GetValue(FirstVisibleItemIndexProperty);
            set => SetValue(FirstVisibleItemIndexProperty, value);
        }

        public object ScrollToItem
        {
            get => GetValue(ScrollToItemProperty);
            set => SetValue(ScrollToItemProperty, value);
        }
    }
}
