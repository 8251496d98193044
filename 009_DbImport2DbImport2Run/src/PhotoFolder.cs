using System;
using System.IO;

namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Папка, в которой будут храниться временные файлы с фотографиями.
    /// Создает новую папку сразу же при создании экземпляра объекта.
    /// Удаление папки происходит при уничтожении объекта.
    /// </summary>
    internal class PhotoFolder : IDisposable
    {
        private DirectoryInfo _directory;
        private bool disposed = false;

        internal PhotoFolder()
        {
            // A new GUID name under the temp path keeps each instance in its own folder.
            var path  = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            _directory = Directory.CreateDirectory(path);
        }

        public void Dispose()
        {
           Dispose(true);
           // The folder is already removed here, so the finalizer is not needed.
           GC.SuppressFinalize(this);    
        }

        protected virtual void Dispose(bool disposing)
        {
            // Deletes the folder with all its photo files once; the flag makes repeated Dispose or
            // a later finalizer do nothing.
            if (!disposed)
                _directory.Delete(true);
            disposed = true;
        }

        ~PhotoFolder()
        {
            Dispose(false);
        }
        
        // *** PUBLIC ***

        internal string FullPath { get { return _directory.FullName; } }

        // *** / PUBLIC ***
    }
}
