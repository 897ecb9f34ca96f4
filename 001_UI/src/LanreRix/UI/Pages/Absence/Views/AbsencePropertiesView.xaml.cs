using LanreRix.Resources;
using LanreRix.UI.Pages.Absence.ViewModels;

namespace LanreRix.UI.Pages.Absence.Views
{
    public partial class AbsencePropertiesView : ContentView
    {
        public AbsencePropertiesView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registers the bindable backing store for AbsenceProperties; it starts as null, binds
        /// TwoWay so the view's assignments flow back to the source, and runs no callback on
        /// change.
        /// </summary>
        public static readonly BindableProperty AbsencePropertiesProperty = BindableProperty.Create(nameof(AbsenceProperties), typeof(IList<AbsencePropertyViewModel>), typeof(AbsencePropertiesView), default(IList<AbsencePropertyViewModel>), BindingMode.TwoWay, propertyChanged: null);

        public IList<AbsencePropertyViewModel> AbsenceProperties
        {
            // The value always comes from the bindable store, so binding updates show here.
            get => (IList<AbsencePropertyViewModel>)GetValue(AbsencePropertiesProperty);
            set => SetValue(AbsencePropertiesProperty, value);
        }
    }
}
