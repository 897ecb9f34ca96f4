// Stands in for MAUI's Application and Window (Microsoft.Maui.Controls is not served here): Application.Current, the
// main page and its window, resources, and the start/sleep/resume calls that the phone (here: the host) makes.
namespace Microsoft.Maui
{
    /// <summary>
    /// This is empty here, while MAUI's activation state carries the MAUI context and persisted
    /// state; the host passes null for it anyway.
    /// </summary>
    public interface IActivationState
    {
    }

    public interface IApplication
    {
        IWindow CreateWindow(IActivationState? activationState);
    }

    // What the platform tells a window; the host calls these as a phone would.
    public interface IWindow
    {
        /// <summary>
        /// MAUI's IWindow also has Activated, Deactivated, Destroying and more, but this stub keeps
        /// only these three lifecycle calls.
        /// </summary>
        void Created();
        void Stopped();
        void Resumed();
    }
}

namespace Microsoft.Maui.Controls
{
    public class Application : Element, IApplication
    {
        readonly List<Window> _Windows = new();
        Page? _MainPage;

        public Application()
        {
            Current = this;
            Microsoft.Maui.ApplicationModel.MainThread.Context = SynchronizationContext.Current;
        }

        public static Application? Current { get; set; }

        public Page? MainPage
        {
            get => _Windows.Count > 0 ? _Windows[0].Page : _MainPage;
            set
            {
                _MainPage = value;
                if (_Windows.Count > 0)
                {
                    _Windows[0].Page = value;
                }
            }
        }

        public IReadOnlyList<Window> Windows => _Windows;

        public ResourceDictionary Resources { get; set; } = new();

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual Window CreateWindow(IActivationState? activationState)
            => new(_MainPage ?? throw new NotImplementedException("Either set MainPage or override CreateWindow."));

        IWindow IApplication.CreateWindow(IActivationState? activationState)
        {
            var window = CreateWindow(activationState);
            _Windows.Add(window);
            AddLogicalChild(window);
            return window;
        }

        internal void SendStart() => OnStart();

        internal void SendSleep() => OnSleep();

        internal void SendResume() => OnResume();
    }

    public class Window : Element, IWindow
    {
        public static readonly BindableProperty PageProperty = BindableProperty.Create(nameof(Page), typeof(Page), typeof(Window),
            propertyChanged: OnPageChanged);

        bool _IsCreated;

        public Window()
        {
        }

        public Window(Page page) => Page = page;

        public Page? Page { get => (Page?)GetValue(PageProperty); set => SetValue(PageProperty, value); }

        void IWindow.Created()
        {
            _IsCreated = true;
            Page?.SendAppearing();
            (Parent as Application)?.SendStart();
        }

        void IWindow.Stopped() => (Parent as Application)?.SendSleep();

        void IWindow.Resumed() => (Parent as Application)?.SendResume();

        static void OnPageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var window = (Window)bindable;
            OnChildChanged(bindable, oldValue, newValue);
            if (window._IsCreated)
            {
                (oldValue as Page)?.SendDisappearing();
                (newValue as Page)?.SendAppearing();
            }
        }
    }
}
