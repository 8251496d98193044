namespace QuadeDor
{
    /// <summary>
    /// Описывает линию и сегменты на ИТМ-П с расстоянием 2м между ВЧ
    /// </summary>
    internal class IntrepidSegmentMTP : IntrepidSegment
    {
        /// <summary>
        /// 2.0 m between cells.
        /// </summary>
        protected override double SubcellLength { get { return 2.0; } }

        internal IntrepidSegmentMTP(ITV.Misc.Msg message)
            : base(message) { }

        /// <summary>
        /// 18 bytes give 144 cell bits per line, for example cell 143 is at 286 m.
        /// </summary>
        internal override byte CellsDataBytesCount { get { return 18; } }
    }
}
