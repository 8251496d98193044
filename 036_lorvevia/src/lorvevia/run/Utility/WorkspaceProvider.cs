using System;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace lorvevia.run.Utility
{
    /// <summary>
    /// Обёртка над типом T для конфигурационного реестра
    /// </summary>
    internal class RegistryWrapper<T>
    {
        /// <summary>
        /// Key name and default are fixed per wrapper, so each wrapper reads and writes one
        /// registry value.
        /// </summary>
        private readonly RegistryProvider _provider;
        private readonly string _id;
        private readonly T _default;

        /// <summary>
        /// Конструктор класса обертки
        /// </summary>
        /// <param name="provider">Подключаемый провайдер обёртки</param>
        /// <param name="id">наименование кеша</param>
        internal RegistryWrapper(RegistryProvider provider, string id) : this(provider, id, default(T))
        {
        }

        /// <summary>
        /// Конструктор класса обертки
        /// </summary>
        /// <param name="provider">Подключаемый провайдер обёртки</param>
        /// <param name="id">Наименование кеша</param>
        /// <param name="defaultValue">Значение соответствующего типа, по-умолчанию</param>
        internal RegistryWrapper(RegistryProvider provider, string id, T defaultValue)
        {
            // Both are checked here so a bad wrapper fails at creation instead of at the first
            // registry call.
            Guard.NotNullArgument(provider, "provider");
            Guard.NotNullArgument(id, "id");

            _provider = provider;
            _id = id;
            // A null default passes here and is returned without being written, since
            // SetValueAsync rejects null.
            _default = defaultValue;
        }

        /// <summary>
        /// Получение параметра (по ключу) из кэша и преобразование его к соотвествующему типу объекта (.cast to type)
        /// </summary>
        /// <returns></returns>
        internal async Task<T> GetValueAsync()
        {
            // Reading may also write: a missing value is replaced in the registry by
            // _default.
            return await _provider.GetValueAsync<T>(_id, _default);
        }

        /// <summary>
        /// Сохранение параметра (по ключу) в кэш
        /// </summary>
        /// <param name="value">Значение соотвествующего типа</param>
        /// <returns>ничего не возвращает</returns>
        internal async Task SetValueAsync(T value)
        {
            await _provider.SetValueAsync(_id, value);
        }
    }

    /// <summary>
    /// Провайдер реестра, как правило решений интеллект, в данном случае класс service
    /// </summary>
    internal class RegistryProvider
    {
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE; writing there usually needs administrator rights.
        /// </summary>
        private const string WORKSPACE_FORMAT = "Software\\ITV\\INTELLECT\\{0}\\";
        /// <summary>
        /// The key is opened on a worker task at the first access, not in the constructor.
        /// </summary>
        private readonly AsyncLazy<RegistryKey> _registry;

        /// <summary>
        /// Создает или открывает подраздел реестра по имени name\subname\, 
        /// как правило, наименование подраздела какого-либо решения 
        /// и конфигурирует закрытый флажок ассинхронности
        /// </summary>
        /// <param name="name">Наименование подраздела реестра</param>
        /// <param name="subname">Наименование подподраздела реестра</param>
        internal RegistryProvider(string name, string subname) : this(string.Format("{0}\\{1}", name, subname))
        {
        }

        /// <summary>
        /// Создает или открывает подраздел реестра \HKey_Local_Machine\Software\ITV\INTELLECT\имя,
        /// как правило, решения, параметры которого требуется работать в реестре
        /// </summary>
        /// <param name="name">наименование подраздела реестра на компьютере</param>
        internal RegistryProvider(string name)
        {
            //код шаблона
            Guard.NotNullArgument(name, "name");

            //присваиваем поле после создания,чтобы избежать блокировок 
            _registry =
                new AsyncLazy<RegistryKey>(
                    () => Registry.LocalMachine.CreateSubKey(string.Format(WORKSPACE_FORMAT, name))
                );
        }

        /// <summary>
        /// Получает из раздела реестра значения с ключом id (ассинхронно), приводит полученное значение к типу Т
        /// </summary>
        /// <typeparam name="T">Тип получаемого значения</typeparam>
        /// <param name="id">именованный ключ в подразделе реестра</param>
        /// <returns>Значение ключа в реестре в формате type Task <T></returns>
        internal async Task<T> GetValueAsync<T>(string id)
        {
            Guard.NotNullArgument(id, "id");
            // A missing value comes back as null and yields default(T).
            var raw = (await _registry.GetValueAsync()).GetValue(id);
            // A stored value of another type is converted; a value that cannot be converted
            // throws, for example a non-numeric string read as int.
            return raw == null ? default(T) : raw is T ? (T) raw : (T) Convert.ChangeType(raw, typeof(T));
        }

        /// <summary>
        /// Записывает ассинхронно в реестр значения с ключом id
        /// </summary>
        /// <typeparam name="T">Может быть любым</typeparam>
        /// <param name="id">именованный ключ в подразделе реестра</param>
        /// <param name="value">записываемое значение</param>
        /// <returns>ничего не возвращает</returns>
        internal async Task SetValueAsync<T>(string id, T value)
        {
            // Null values are rejected; otherwise RegistryKey.SetValue chooses the registry type
            // from the runtime type.
            Guard.NotNullArgument(id, "id");
            Guard.NotNullArgument(value, "value");

            (await _registry.GetValueAsync()).SetValue(id, value);
        }

        /// <summary>
        /// Получает ассинхронно из раздела реестра значения с ключом id если их нет 
        /// тогда устанавливает к этому ключу значения по-умолчанию (указываемое в самом интерфейсе)
        /// </summary>
        /// <typeparam name="T">Тип получаемого значения</typeparam>
        /// <param name="id">именованный ключ в подразделе реестра</param>
        /// <param name="defaultValue">значение, которое не определена в реестре</param>
        /// <returns>Значение ключа в реестре, либо, если оно не получено, значение, указанное по-умолчанию</returns>
        internal async Task<T> GetValueAsync<T>(string id, T defaultValue)
        {
            // Only a value absent from the registry counts as missing and is written with the
            // default.
            Guard.NotNullArgument(id, "id");

            // Any conversion error propagates from here.
            if ((await _registry.GetValueAsync()).GetValue(id) != null) return await GetValueAsync<T>(id);

            if (defaultValue == null) return defaultValue;

            // The default is written back before it is returned, so later readers find it stored.
            await SetValueAsync(id, defaultValue);

            return defaultValue;
        }
    }
}
