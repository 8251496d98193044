using System.Threading.Tasks;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Ленивый синхронизированный по готовности получения данных 
    /// любого типа Т, возвращаемого по ссылке factory
    /// </summary>
    /// <remarks>
    /// Использование класса эквивалентно вызову функции Task.Run,
    /// но Task будет создан только при первом обращении к нему
    /// и это позволит избежать проблем, связанных с использованием 
    /// асинхронных функций, таких как возникновение исключений 
    /// InvalidOperationException для Task в конструкторах классов
    /// </remarks>
    public class AsyncLazy<T>
    {
        /// <summary>
        /// Invoked again on every read until a value counts as created.
        /// </summary>
        private readonly System.Func<Task<T>> _factory;
        /// <summary>
        /// Holds default(T) until the factory yields a non-default value.
        /// </summary>
        private T _value;

        /// <summary>
        /// Свойство, указывающее на то, что значение было получено хоть раз
        /// </summary>
        public bool IsValueCreated { get; private set; }

        /// <summary>
        /// инициализация новым экземпляром класса с функцией для создания значения
        /// </summary>
        /// <param name="factory">опциональная сслылка на синхронизированную функцию получения значения</param>
        public AsyncLazy(System.Func<T> factory) : this(() => Task.Run(factory))
        {
        }

        /// <summary>
        /// инициализация новым экземпляром класса с ассинхронной функцией для создания значения
        /// </summary>
        /// <param name="factory">опциональная сслылка на ассинхронную функцию получения значения</param>
        public AsyncLazy(System.Func<Task<T>> factory)
        {
            // A null factory fails here, not later at the first read.
            Guard.NotNullArgument(factory, "factory");

            _factory = factory;

            //сброс значений, перед таким флагом хранить значения требуется по-умолчанию
            IsValueCreated = false;
            _value = default(T);
        }

        /// <summary>
        /// Возвращает значение асинхронно, используя планирование задач (TaskScheduler)
        /// </summary>
        /// <returns>созданный по ссылке Т объект</returns>
        public async Task<T> GetValueAsync()
        {
            // Not synchronized: two concurrent first reads can both run the factory.
            if (!IsValueCreated)
            {
                //присваиваем поле после создания, чтобы избежать блокировок
                _value = await _factory();

                //флаги, что объект создался, как правило это стандартный шаблон без исклчений
                IsValueCreated = _value != null && !_value.Equals(default(T));
            }

            // If the factory returned null or default(T), the flag stays false and the next call
            // runs the factory again.
            return _value;
        }

        /// <summary>
        /// Сбрасывает состояние всех объектов, в т.ч. IsValueCreated переводит в положение false
        /// тем самым стирая все установленные значения
        /// </summary>
        public void Reset()
        {
            // After a reset the next read runs the factory again.
            IsValueCreated = false;
            _value = default(T);
        }
    }
}
