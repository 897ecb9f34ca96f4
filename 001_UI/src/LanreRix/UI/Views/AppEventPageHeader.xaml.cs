/*
 * Shows an event's header as a reusable MAUI view, storing six values (event type, location,
 * title, subtitle, start and end date-times) in bindable properties. Each public property reads
 * and writes its static BindableProperty through GetValue and SetValue, so a XAML binding and a
 * code setter share one stored value.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using LanreRix.Constants;

namespace LanreRix.UI.Views
{
    public partial class AppEventPageHeader : ContentView
    {

        /// <summary>
        /// The fifth positional argument is the default binding mode, so this matches the named
        /// form used below: all six properties bind two-way, pushing changes back to the bound
        /// source. Strings default to empty, not null.
        /// </summary>
        public static readonly BindableProperty EventTypeProperty = BindableProperty.Create(nameof(EventType), typeof(string), typeof(AppEventPageHeader), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty LocationProperty = BindableProperty.Create(nameof(Location), typeof(String), typeof(AppEventPageHeader), string.Empty, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(String), typeof(AppEventPageHeader), string.Empty, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(String), typeof(AppEventPageHeader), string.Empty, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// DateTime.Today is read once, when the static field is initialized, so the default is the
        /// date at type load, not at each new instance.
        /// </summary>
        public static readonly BindableProperty StartDateTimeProperty = BindableProperty.Create(nameof(StartDateTime), typeof(DateTime), typeof(AppEventPageHeader), DateTime.Today, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty EndDateTimeProperty = BindableProperty.Create(nameof(EndDateTime), typeof(DateTime), typeof(AppEventPageHeader), DateTime.Today, defaultBindingMode: BindingMode.TwoWay);
        public AppEventPageHeader()
        {
            // Loads the paired XAML layout; named elements declared there are only usable after
            // this call.
            InitializeComponent();
        }

        public string EventType
        {
            get { return (string)GetValue(EventTypeProperty); }
            set { SetValue(EventTypeProperty, value); }
        }

        public string Location
        {
            get { return (string)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }
        public DateTime StartDateTime
        {
            get { return (DateTime)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }
        public DateTime EndDateTime
        {
            get { return (DateTime)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

    }
}
