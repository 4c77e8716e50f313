namespace Beldavia.Windows.Forms.Mvc
{
    /// <summary>
    /// A view. Its actions are public events (e.g. <c>event EventHandler Save</c>) that a
    /// controller binds with RegisterAction.
    /// </summary>
    public interface IView
    {
    }

    /// <summary>
    /// A view that knows its controller.
    /// </summary>
    public interface IView<TController> : IView
    {
        TController Controller { get; }
    }

    /// <summary>
    /// A model a controller works on.
    /// </summary>
    public interface IModel
    {
    }

    /// <summary>
    /// Names the model property that changed.
    /// </summary>
    public class PropertyEventArgs : System.EventArgs
    {
        public PropertyEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
