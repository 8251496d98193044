namespace CamMonitorNativeLibrary
{
    /// <summary>
    /// Обёртка для доступа к свойствам normal in-prog, выставляемым через dll
    /// </summary>
    internal class GetSetInProcs<T>
    {
        /// <summary>
        /// Unused when the value is held locally.
        /// </summary>
        private long _handle;
        private Getter _getter;
        private Setter _setter;
        private T _value;
        /// <summary>
        /// Chooses the mode once at construction: true keeps the value in managed memory, false
        /// forwards every access to the native getter and setter.
        /// </summary>
        private bool _hasValue;

        // конструктор для случаев, когда поле не выставляется в dll
        public GetSetInProcs(T value)
        {
            _value = value;
            _hasValue = true;
        }

        // конструктор для случаев, когда значения поля выставляется в dll
        public GetSetInProcs(long handle, Getter getter, Setter setter)
        {
            _handle = handle;
            _getter = getter;
            _setter = setter;
            _hasValue = false;
        }

        public T GetValue()
        {
            if (_hasValue)
            {
                return _value;
            }
            // No caching: every read calls the native getter again.
            return _getter(_handle);
        }

        public void SetValue(T value)
        {
            if (_hasValue)
            {
                _value = value;
                return;
            }
            // Throws NullReferenceException if a null setter was passed to the constructor.
            _setter(_handle, value);
        }

        public delegate T Getter(long handle);
        public delegate void Setter(long handle, T value);
    }
}
