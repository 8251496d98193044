namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Ячейка при выводе фоторгафии в сетке.
    /// </summary>
    internal class PhotoGridCell
    {
        /// <summary>
        /// Имя поля, в котором содержится блоб фотографии.
        /// </summary>
        private string _columnName;
        /// <summary>
        /// Размер этого блоба.
        /// </summary>
        private long _sizeOfPhoto;

        internal PhotoGridCell(string columnName, long photoSize)
        {
            _columnName   = columnName;
            _sizeOfPhoto = photoSize;
        }

        /// <summary>
        /// The grid shows this text instead of the blob: the column name fills {0} and the photo
        /// size fills {1} of PhotoGridCellFmt.
        /// </summary>
        public override string ToString()
        {
            return string.Format(Resources.Resources.PhotoGridCellFmt, _columnName, _sizeOfPhoto);
        }
    }
}
