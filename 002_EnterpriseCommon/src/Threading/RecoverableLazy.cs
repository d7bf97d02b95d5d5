using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A value made on its first request. When making it throws, nothing is kept and the next request tries again.
    /// </summary>
    public sealed class RecoverableLazy<T>
    {
        private readonly Func<T> _createValue;
        private readonly object _lock = new object();
        private bool _isCreated;
        private T _value;

        public RecoverableLazy(Func<T> createValue)
        {
            _createValue = createValue;
        }

        public T Value
        {
            get
            {
                lock (_lock)
                {
                    if (!_isCreated)
                    {
                        _value = _createValue();
                        _isCreated = true;
                    }
                    return _value;
                }
            }
        }
    }
}
