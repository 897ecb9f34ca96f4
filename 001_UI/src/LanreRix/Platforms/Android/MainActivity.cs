/*
 * Hosts the MAUI app as the Android launcher activity and tints the status bar from the stored
 * theme before the base activity is created. Because the activity is single-task, later launches
 * arrive through OnNewIntent instead of creating a new activity. OnNewIntent forwards notification
 * taps, rebuilds the main page for shift and pause states, publishes a week-view date on the
 * message bus and passes deep links to the lazily resolved link service. Pressing back relaunches
 * the activity through a task stack and finishes the current one.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using Plugin.LocalNotification;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.DependencyProviders;
using Galbemex.Wfm.LanreRix.Core.Shell.Enums;
using Galbemex.Wfm.LanreRix.Core.Shell.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Data.Models;
using LanreRix.ApplicationServices.ApplicationStatus;
using LanreRix.Common.Extensions;
using LanreRix.UI.Services;
using Application = Android.App.Application;
using Resource = Android.Resource;

namespace LanreRix
{
    /// <summary>
    /// These configuration changes are handled in place, so rotation, UI mode, font scale or locale
    /// changes do not recreate the activity.
    /// </summary>
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode |
                               ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density |
                               ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard | ConfigChanges.FontScale |
                               ConfigChanges.Locale,
        LaunchMode = LaunchMode.SingleTask)]
    public class MainActivity : MauiAppCompatActivity
    {
        private AppLinkService? _appLinkService;

        /// <summary>
        /// Resolved from the container on first access and cached; if resolution yields null, the
        /// next access tries again.
        /// </summary>
        public AppLinkService? AppLinkService => _appLinkService ??= IoCContainer.Resolve<AppLinkService>();

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            Window?.SetSoftInputMode(SoftInput.StateVisible);

            // With no stored setting the value is 1; a value matching neither Light nor Dark
            // leaves the status bar as it is.
            switch (Preferences.Default.Get("ThemeSettingName", 1))
            {
                case (int)ApplicationTheme.Light:
                    Window?.SetStatusBarColor(ResFactory.GetColor(Resource.Color.white));
                    break;
                case (int)ApplicationTheme.Dark:
                {
                    var colorInt = ResFactory.GetColor(Resource.Color.sidebar);
                    Window?.SetStatusBarColor(new Color(colorInt));
                    // Passing 0 as the appearance clears the bits selected by the caption-bar
                    // mask.
                    Window?.DecorView.WindowInsetsController?.SetSystemBarsAppearance(0, (int)WindowInsets.Type.CaptionBar());
                    break;
                }
            }

            base.OnCreate(savedInstanceState);

            // An "AppReset" extra makes the activity rebuild its main page right after creation.
            var isResetApp = Intent.GetBooleanExtra("AppReset", false);
            if (isResetApp)
            {
                ReEvaluateStartPage();
            }
        }

        protected override void OnNewIntent(Intent? intent)
        {
            NotificationCenter.Current.NotifyNotificationTapped(intent);
            base.OnNewIntent(intent);

            // A null intent gives null and a missing extra gives -1; neither matches the listed
            // states, so the main page is left unchanged.
            var requestCode = intent?.GetIntExtra("ApplicationState", -1);
            if (requestCode is (int)ApplicationState.StartWorkShift
                or (int)ApplicationState.EndWorkShift
                or (int)ApplicationState.StartPause
                or (int)ApplicationState.EndPause)
            {
                MauiApplication.Current.MainPage = IoCContainer.Resolve<IApplicationInstance>().MainPage();
            }

            // Without the link service, week-view and deep-link handling are skipped, although the
            // notification tap and page reset above have already run.
            if (AppLinkService == null)
                return;

            if (intent?.Extras?.GetString(AppLinkServiceConstants.WeekViewDate) is { } weekViewDate)
                MessageBus.Current.Publish(new WeekViewNotificationMessage(weekViewDate));

            // Only intents that carry a URI scheme are treated as deep links.
            if (intent?.Scheme == null)
                return;

            var appUrl = intent.GetAppUrl();
            AppLinkService.PubliushOnDeepLinkingReceived(appUrl);
            // The data is cleared after publishing, so the intent no longer carries the link.
            intent.SetData(null);
        }

        public override void OnBackPressed()
        {
            // Two MainActivity intents are stacked; if either builder step returns null,
            // StartActivities is skipped, but Finish still runs.
            var taskStackBuilder = TaskStackBuilder.Create(this)
                .AddNextIntent(new Intent(this, typeof(MainActivity)))
                ?.AddNextIntent(new Intent(this, typeof(MainActivity)));
            taskStackBuilder?.StartActivities();
            Finish();
        }

        /// <summary>
        /// Invoke method to re open app at same under workhour tab and not on main page.
        /// </summary>
        private void ReEvaluateStartPage() => MauiApplication.Current.MainPage = IoCContainer.Resolve<IApplicationInstance>().MainPage();
    }
}
