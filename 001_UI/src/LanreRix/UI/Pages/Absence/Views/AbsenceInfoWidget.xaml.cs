/*
 * Shows an absence entry's title, icon, background color, interval text and optional details, each
 * exposed as a bindable property that a page's bindings can set, all created with two-way binding
 * mode. After building the XAML layout, the constructor starts a logo pop-in animation without
 * waiting for it, so the widget is returned while the animation is still running.
 */
namespace LanreRix.UI.Pages.Absence.Views
{
	public partial class AbsenceInfoWidget : global::Microsoft.Maui.Controls.ContentView
	{
		/// <summary>
		/// With an empty-string default, a widget whose title is never bound shows no text instead
		/// of null.
		/// </summary>
		public static readonly global::Microsoft.Maui.Controls.BindableProperty TitleProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("Title", typeof(string), typeof(AbsenceInfoWidget), string.Empty, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}
		
		/// <summary>
		/// Falls back to the app's white color when no background color is bound.
		/// </summary>
		public static readonly global::Microsoft.Maui.Controls.BindableProperty InfoBackgroundColorProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("InfoBackgroundColor", typeof(global::Microsoft.Maui.Graphics.Color), typeof(AbsenceInfoWidget), global::LanreRix.Constants.GalbemexColors.White, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public global::Microsoft.Maui.Graphics.Color InfoBackgroundColor
		{
			get { return (global::Microsoft.Maui.Graphics.Color)GetValue(InfoBackgroundColorProperty); }
			set { SetValue(InfoBackgroundColorProperty, value); }
		}
		
		public static readonly global::Microsoft.Maui.Controls.BindableProperty IconSourceProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("IconSource", typeof(string), typeof(AbsenceInfoWidget), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public string IconSource
		{
			get { return (string)GetValue(IconSourceProperty); }
			set { SetValue(IconSourceProperty, value); }
		}
		
		public static readonly global::Microsoft.Maui.Controls.BindableProperty IntervalDisplayTextProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("IntervalDisplayText", typeof(string), typeof(AbsenceInfoWidget), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public string IntervalDisplayText
		{
			get { return (string)GetValue(IntervalDisplayTextProperty); }
			set { SetValue(IntervalDisplayTextProperty, value); }
		}
		
		public static readonly global::Microsoft.Maui.Controls.BindableProperty DetailsDisplayTextProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("DetailsDisplayText", typeof(string), typeof(AbsenceInfoWidget), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public string DetailsDisplayText
		{
			get { return (string)GetValue(DetailsDisplayTextProperty); }
			set { SetValue(DetailsDisplayTextProperty, value); }
		}
		
		public static readonly global::Microsoft.Maui.Controls.BindableProperty HasDetailsProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("HasDetails", typeof(bool), typeof(AbsenceInfoWidget), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay);
		
		public bool HasDetails
		{
			get { return (bool)GetValue(HasDetailsProperty); }
			set { SetValue(HasDetailsProperty, value); }
		}

		public AbsenceInfoWidget()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because LogoImage only exists once the generated
			// layout code has created it.
			AnimateLogo();
		}

		/// <summary>
		/// Declared async void, so the constructor cannot await it and the steps below run after
		/// construction has finished.
		/// </summary>
		private async void AnimateLogo()
		{
			// A zero duration hides the logo at once, so it stays invisible for the whole delay
			// that follows.
			await LogoImage.ScaleTo(0, 0);
			await global::System.Threading.Tasks.Task.Delay(global::Galbemex.Wfm.LanreRix.Logic.Constants.AppConstants.AnimationDuratinTime);
			// Grows past full size to 1.2 in 150 ms, then the next step settles it at 1 in 75 ms,
			// a 225 ms bounce in total.
			await LogoImage.ScaleTo(1.2, 150);
			await LogoImage.ScaleTo(1, 75);
		}
	}
}
