// Stand-in for DevExpress.Mvvm / .Mvvm.POCO / .Mvvm.UI / .Mvvm.UI.Interactivity (DevExpress WPF 23.1), written from the
// callers: commands, a service container that view models hold, behaviors placed in XAML by Interaction.Behaviors, and
// services (behaviors) that register themselves with the container of the view's DataContext.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Mvvm
{
    /// <summary>
    /// A small WPF imitation of the DevExpress MVVM pieces. Commands re-query through WPF's
    /// CommandManager. A ServiceContainer is a plain list in which the same instance is added once
    /// and the latest registration of a type wins. Interaction.GetBehaviors creates a collection
    /// bound to the element on first use and attaches each behavior as it is added. ServiceBase
    /// registers itself with the container of its element's DataContext on attach and again on each
    /// DataContext change, and is never removed from an earlier container. NotificationService
    /// shows a text-only topmost window at the bottom right that closes after six seconds.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            execute = executeMethod;
            canExecute = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter is T t ? t : default);
        public void Execute(object parameter) => execute?.Invoke(parameter is T t ? t : default);
    }

    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public interface IServiceContainer
    {
        void RegisterService(object service);
        T GetService<T>() where T : class;
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public class ServiceContainer : IServiceContainer
    {
        private readonly List<object> services = new();
        public ServiceContainer(object owner) { Owner = owner; }
        public object Owner { get; }

        public void RegisterService(object service)
        {
            if (service != null && !services.Contains(service)) services.Add(service);
        }

        public T GetService<T>() where T : class => services.OfType<T>().LastOrDefault();
    }

    public enum NotificationResult { Activated, Dismissed, TimedOut, ApplicationHidden, UserCanceled }

    public interface INotification
    {
        Task<NotificationResult> ShowAsync();
    }

    public interface INotificationService
    {
        INotification CreatePredefinedNotification(string text1, string text2, string text3, ImageSource image = null, string attribution = null);
    }
}

namespace DevExpress.Mvvm.POCO
{
    public static class POCOViewModelExtensions
    {
        /// <summary>The service registered with the view model's container; throws when there is none.</summary>
        public static T GetRequiredService<T>(this object viewModel) where T : class
        {
            T service = (viewModel as DevExpress.Mvvm.ISupportServices)?.ServiceContainer?.GetService<T>();
            return service ?? throw new InvalidOperationException("Service " + typeof(T).Name + " is not registered.");
        }
    }
}

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;
        protected Behavior(Type type) { associatedType = type; }

        protected DependencyObject AssociatedObjectCore { get; private set; }

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObjectCore) return;
            if (!associatedType.IsInstanceOfType(obj)) throw new InvalidOperationException("A " + GetType().Name + " cannot be attached to " + obj?.GetType().Name + ".");
            AssociatedObjectCore = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObjectCore == null) return;
            OnDetaching();
            AssociatedObjectCore = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }
        protected T AssociatedObject => (T)AssociatedObjectCore;
    }

    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        internal DependencyObject Owner { get; set; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            foreach (Behavior b in e.OldItems ?? Array.Empty<Behavior>()) b.Detach();
            if (Owner != null) foreach (Behavior b in e.NewItems ?? Array.Empty<Behavior>()) b.Attach(Owner);
        }

        protected override void ClearItems()
        {
            foreach (Behavior b in this) b.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
            {
                behaviors = new BehaviorCollection { Owner = obj };
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>A behavior that registers itself with the service container of its element's DataContext.</summary>
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            base.OnDetaching();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue);

        private void Register(object dataContext) => (dataContext as ISupportServices)?.ServiceContainer?.RegisterService(this);
    }

    /// <summary>Creates notifications: a small window at the bottom right of the screen with the texts (the first in bold)
    /// that closes itself after a few seconds.</summary>
    public class NotificationService : ServiceBase, INotificationService
    {
        /// <summary>
        /// Attribution is dropped, and the image is stored but never drawn by ShowAsync.
        /// DevExpress's predefined notifications show the image beside the texts.
        /// </summary>
        public INotification CreatePredefinedNotification(string text1, string text2, string text3, ImageSource image = null, string attribution = null)
            => new PredefinedNotification { Text1 = text1, Text2 = text2, Text3 = text3, Image = image };

        private sealed class PredefinedNotification : INotification
        {
            public string Text1, Text2, Text3;
            public ImageSource Image;

            /// <summary>Shows the window; the answer is Activated when it is clicked, TimedOut when it closed by itself,
            /// UserCanceled when the user closed it.</summary>
            public Task<NotificationResult> ShowAsync()
            {
                var result = new TaskCompletionSource<NotificationResult>();
                var texts = new System.Windows.Controls.StackPanel { Margin = new Thickness(12) };
                foreach (string text in new[] { Text1, Text2, Text3 }.Where(t => !string.IsNullOrEmpty(t)))
                    texts.Children.Add(new System.Windows.Controls.TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, FontWeight = texts.Children.Count == 0 ? FontWeights.Bold : FontWeights.Normal });
                var window = new Window
                {
                    Title = Text1, Content = texts, Width = 360, SizeToContent = SizeToContent.Height, WindowStyle = WindowStyle.ToolWindow,
                    ResizeMode = ResizeMode.NoResize, ShowInTaskbar = false, ShowActivated = false, Topmost = true,
                };
                window.Loaded += (s, e) =>
                {
                    window.Left = SystemParameters.WorkArea.Right - window.ActualWidth - 8;
                    window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight - 8;
                };
                var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(6) };
                timer.Tick += (s, e) => { result.TrySetResult(NotificationResult.TimedOut); window.Close(); };
                window.MouseLeftButtonUp += (s, e) => { result.TrySetResult(NotificationResult.Activated); window.Close(); };
                window.Closed += (s, e) => { timer.Stop(); result.TrySetResult(NotificationResult.UserCanceled); };
                window.Show();
                timer.Start();
                return result.Task;
            }
        }
    }
}
