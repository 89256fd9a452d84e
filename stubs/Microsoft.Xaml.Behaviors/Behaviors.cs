// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors.Wpf), written from the callers: Interaction.Triggers
// holds event triggers; an EventTrigger runs its actions when the named event of its element is raised; an
// InvokeCommandAction executes its (bound) command, passing the event args when asked to.
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerAction : Animatable
    {
        protected internal abstract void Invoke(object parameter);
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }

    [ContentProperty(nameof(Actions))]
    public abstract class TriggerBase : Animatable
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(Actions), typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());
        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        protected TriggerBase() => SetValue(ActionsPropertyKey, new TriggerActionCollection());

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject obj) { AssociatedObject = obj; OnAttached(); }

        protected virtual void OnAttached() { }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions) action.Invoke(parameter);
        }
    }

    /// <summary>Runs its actions when the element raises the event named EventName.</summary>
    public class EventTrigger : TriggerBase
    {
        public EventTrigger() { }
        public EventTrigger(string eventName) { EventName = eventName; }

        public string EventName { get; set; } = "Loaded";

        protected override void OnAttached()
        {
            EventInfo info = AssociatedObject?.GetType().GetEvent(EventName);
            if (info == null) return;
            MethodInfo handler = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            info.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(info.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e) => InvokeActions(e);

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public class TriggerCollection : FreezableCollection<TriggerBase>
    {
        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            if (obj.GetValue(TriggersProperty) is not TriggerCollection triggers)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                ((System.Collections.Specialized.INotifyCollectionChanged)triggers).CollectionChanged += (s, e) =>
                {
                    // Only triggers added after the collection is created get attached here, and
                    // removing a trigger leaves its event handler in place, unlike the library,
                    // which detaches removed triggers.
                    foreach (TriggerBase t in e.NewItems ?? Array.Empty<TriggerBase>()) t.Attach(obj);
                };
            }
            return triggers;
        }
    }

    /// <summary>Executes Command, with the event args as its parameter when PassEventArgsToCommand is set.</summary>
    public class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public bool PassEventArgsToCommand { get; set; }

        protected internal override void Invoke(object parameter)
        {
            // Without PassEventArgsToCommand the command gets null here, since this stub has no
            // CommandParameter, EventArgsConverter or EventArgsParameterPath, which the library's
            // InvokeCommandAction offers and uses in that case.
            object argument = PassEventArgsToCommand ? parameter : null;
            if (Command?.CanExecute(argument) == true) Command.Execute(argument);
        }

        protected override Freezable CreateInstanceCore() => new InvokeCommandAction();
    }
}
