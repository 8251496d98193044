/*
 * Base for an object holding a slot number read from its "number" parameter, re-read on init and
 * whenever parameters change, and valid only from 1 to the maximum given at construction.
 */
using ITV.Misc;
using QuadeDor.jalrofen_run.IntellectObjects.Base;
using SharpUtils;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    abstract class IntellectACUChild : IntellectBase
    {
        internal int? Number { get; private set; }
        private int _maxNumber;
        public IntellectACUChild(Msg message, int max)
            : base(message)
        {
            _maxNumber = max;
            Number = null;
        }

        private void updateNumber()
        {
            Number = ItvParams.GetParamAsInt32("number");
            // Out-of-range values clear Number: with a maximum of 4, a value of 5 or 0 becomes
            // null while 3 is kept.
            if (Number > _maxNumber || Number < 1)
                Number = null;
        }

        protected override void onInit(Msg message)
        {
            base.onInit(message);
            updateNumber();
        }

        protected override void onSetParams(Msg oldParams)
        {
            updateNumber();
        }

        internal virtual void ProcessStatus(byte status)
        { }
    }
}
