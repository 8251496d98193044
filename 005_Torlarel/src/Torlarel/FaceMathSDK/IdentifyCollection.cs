namespace Torlarel.FaceMathSDK
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Класс, инкапсулирующий информацию о шаблонах распознаваемых лиц, которая передается в
    /// метод <see cref="IFaceSdk.IdentifyOn1EzEx"/>.
    /// </summary>
    public class IdentifyCollection : IDisposable
    {
        /// <summary>
        /// Массив шаблонов лиц, по которым происходит распознавание.
        /// </summary>
        private List<TemplateData> _templs;

        /// <summary>
        /// Создает экземпляр класса <see cref="IdentifyCollection"/>.
        /// </summary>
        public IdentifyCollection()
        {
            _templs = new List<TemplateData>();
        }

        /// <summary>
        /// Dispose sets the list to null, so the finalizer checks it before freeing to avoid
        /// touching a disposed collection.
        /// </summary>
        ~IdentifyCollection()
        {
            if (_templs != null)
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Очищает текущую коллекцию шаблонов.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < _templs.Count; i++)
            {
                // Each template owns its own HGlobal block allocated in Add, so every one must be
                // freed before the list is emptied.
                Marshal.FreeHGlobal(_templs[i].data);
            }

            _templs.Clear();
        }

        /// <summary>
        /// Добавляет шаблон лица в коллекцию.
        /// </summary>
        /// <param name="user_id">Идентификатор пользователя</param>
        /// <param name="templ">Данные шаблона</param>
        public void Add(int user_id, byte[] templ)
        {
            TemplateData t = new TemplateData();
            t.user_id = (uint)user_id;
            // The byte count is stored next to the pointer because the native side receives only
            // the pointer and size.
            t.size = templ.Count();
            // The template is copied into unmanaged memory so the pointer stays fixed while the
            // engine reads it; the collection owns and frees it.
            t.data = Marshal.AllocHGlobal(templ.Count());
            Marshal.Copy(templ, 0, t.data, templ.Count());
            _templs.Add(t);
        }

        /// <summary>
        /// Удаляет шаблон лица из коллекции, соответствующий переданному пользователю.
        /// </summary>
        /// <param name="user_id">Идентификатор пользователя</param>
        public void Remove(int user_id)
        {
            // Iterating backwards lets RemoveAt run inside the loop without skipping elements;
            // every template of that user is removed, not just the first.
            for (int i = _templs.Count - 1; i >= 0; i--)
            {
                if (_templs[i].user_id == user_id)
                {
                    Marshal.FreeHGlobal(_templs[i].data);
                    _templs.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Возвращает идентификатор пользователя, соответствующий шаблону с указанным индексом.
        /// </summary>
        /// <param name="index">Индекс шаблона лица в коллекции</param>
        /// <returns>Идентификатор пользователя</returns>
        public int UserAt(int index)
        {
            // Index follows insertion order and matches the order of the array returned by
            // ToArray.
            return (int)_templs[index].user_id;
        }

        #region Реализация IDisposable

        /// <summary>
        /// Осуществляет освобождение неуправляемых ресурсов и освобождает все ресурсы,
        /// используемые данным экземпляром <see cref="IdentifyCollection"/>.
        /// </summary>
        public void Dispose()
        {
            this.Clear();
            _templs = null;
        }

        #endregion

        #region Получение данных о коллекции

        /// <summary>
        /// Получает количество шаблонов лиц в коллекции.
        /// </summary>
        /// <value>Количество шаблонов лиц</value>
        public int Count
        {
            get { return _templs.Count; }
        }

        /// <summary>
        /// Получает количество пользователей в коллекции, т.е. количество уникальных
        /// идентификаторов.
        /// </summary>
        /// <value>Количество пользователей</value>
        public int UserCount
        {
            get
            {
                List<int> ids = new List<int>();
                // One user may have several templates, so duplicates are skipped; this is a linear
                // search per item.
                for (int i = 0; i < _templs.Count; i++)
                {
                    if (!ids.Contains((int)_templs[i].user_id))
                    {
                        ids.Add((int)_templs[i].user_id);
                    }
                }

                return ids.Count;
            }
        }

        /// <summary>
        /// Получает массив массива шаблонов лиц в текущей коллекции.
        /// </summary>
        /// <returns>Массив шаблонов</returns>
        internal TemplateData[] ToArray()
        {
            // The copy holds the same native pointers; they become invalid once Clear, Remove or
            // Dispose frees them.
            return _templs.ToArray();
        }

        #endregion
    }
}
