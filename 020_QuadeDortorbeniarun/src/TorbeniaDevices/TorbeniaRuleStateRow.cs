/*
 * A row of a rule's state table whose one-based number, inclusive range and text are set only by
 * the constructor; for a range of 5 to 10, IsSuitableForValue accepts 5 and 10 but rejects 10.5.
 */
namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    class TorbeniaRuleStateRow
    {
        internal int Number { get; private set; }

        internal double MinValue { get; private set; }
        internal double MaxValue { get; private set; }

        internal string Text { get; private set; }

        internal TorbeniaRuleStateRow(int number, double minValue, double maxValue, string text)
        {
            Number = number;

            MinValue = minValue;
            MaxValue = maxValue;

            Text = text;
        }

        internal bool IsSuitableForValue(double val)
        {
            return MinValue <= val && val <= MaxValue;
        }
    }
}
