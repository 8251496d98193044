namespace QuadeDor
{
    /// <summary>
    /// Описывает линию и сегменты на ИТПМ с расстоянием 1,1м между ВЧ
    /// </summary>
    internal class IntrepidSegmentPM : IntrepidSegment
    {
        /// <summary>
        /// 1.1 m between cells.
        /// </summary>
        protected override double SubcellLength { get { return 1.1; } }

        internal IntrepidSegmentPM(ITV.Misc.Msg message)
            : base(message) { }

        /// <summary>
        /// 27 bytes give 216 cell bits per line.
        /// </summary>
        internal override byte CellsDataBytesCount { get { return 27; } }
    }
}
