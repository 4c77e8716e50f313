using System;

namespace Beldavia
{
    /// <summary>
    /// An ambient value of type <typeparamref name="T"/> for the current thread. Creating a context
    /// makes its value <see cref="Current"/> until it is disposed, which restores the value it
    /// replaced, so contexts nest, and contexts of different types are independent.
    /// </summary>
    public sealed class Context<T> : IDisposable
    {
        [ThreadStatic]
        private static Context<T> _top;

        private readonly Context<T> _outer;
        private readonly T _value;
        private bool _disposed;

        public Context(T value)
        {
            _value = value;
            _outer = _top;
            _top = this;
        }

        /// <summary>
        /// The value of the innermost open context on this thread, or default(T) when there is none.
        /// </summary>
        public static T Current
        {
            get { return _top != null ? _top._value : default(T); }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _top = _outer;
        }
    }
}
