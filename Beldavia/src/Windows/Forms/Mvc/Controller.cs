using System;
using System.ComponentModel;
using System.Reflection;

namespace Beldavia.Windows.Forms.Mvc
{
    /// <summary>
    /// Base of a controller that joins a view to a model. Property changes of a model that
    /// implements <see cref="INotifyPropertyChanged"/> reach <see cref="OnPropertyEvent"/>.
    /// </summary>
    public abstract class Controller<TView, TModel>
        where TView : IView
        where TModel : IModel
    {
        protected Controller(TModel model)
        {
            Model = model;
            var notifying = model as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += (sender, e) => OnPropertyEvent(sender, new PropertyEventArgs(e.PropertyName));
            }
        }

        public TModel Model { get; private set; }

        public TView View { get; protected set; }

        /// <summary>
        /// Runs <paramref name="action"/> each time <paramref name="view"/> raises the action
        /// <paramref name="actionName"/>: a public event of that name on the view (any
        /// EventHandler-shaped delegate).
        /// </summary>
        /// <exception cref="ArgumentException">The view has no such event.</exception>
        protected void RegisterAction(IView view, string actionName, Action action)
        {
            EventInfo actionEvent = view.GetType().GetEvent(actionName, BindingFlags.Public | BindingFlags.Instance);
            if (actionEvent == null)
            {
                throw new ArgumentException(string.Format("The view {0} has no action event '{1}'.", view.GetType().FullName, actionName), "actionName");
            }
            var binding = new ActionBinding(action);
            Delegate handler = Delegate.CreateDelegate(actionEvent.EventHandlerType, binding, typeof(ActionBinding).GetMethod("Invoke"));
            actionEvent.AddEventHandler(view, handler);
        }

        protected abstract void OnPropertyEvent(object source, PropertyEventArgs args);

        private sealed class ActionBinding
        {
            private readonly Action _action;

            public ActionBinding(Action action)
            {
                _action = action;
            }

            public void Invoke(object sender, EventArgs e)
            {
                _action();
            }
        }
    }
}
