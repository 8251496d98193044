/*
 * Holds a rule's two lookup tables built from its object parameters: up to ten state rows from
 * EVENTS, each a range with text, and up to ten indicator rows from INDICS, each a range with
 * scale bounds and an RGB color. The tables are rebuilt on init and on every parameter change.
 * After a change, every equipment object found under the root that uses this rule has its present
 * value reset, so it is matched again against the new tables. Equipment looks rows up by value
 * through GetSuitableStateRows and GetSuitableIndicatorRow.
 */
using System.Linq;
using System.Collections.Generic;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    class TorbeniaRule : TorbeniaTreeBase
    {
        private const int STATE_ROW_COUNT = 10;
        private const int INDICATOR_ROW_COUNT = 10;

        private List<TorbeniaRuleStateRow> _stateRows;
        private List<TorbeniaRuleIndicatorRow> _indicatorRows;

        public TorbeniaRule(string id, CreateChildDelegate creator, bool deleteOnDisable = true) : base(id, creator, deleteOnDisable)
        {
        }

        public TorbeniaRule(Msg prms) : base(prms)
        {
        }


        protected override void onInit(Msg message)
        {
            base.onInit(message);

            fillAllTables();
        }

        protected override void onSetParams(Msg oldParams)
        {
            base.onSetParams(oldParams);

            fillAllTables();

            noticeObjectsWithTheSameRule();
        }

        /// <summary>
        /// Returns every matching row, so overlapping ranges give several rows and a value outside
        /// all ranges gives an empty list.
        /// </summary>
        internal List<TorbeniaRuleStateRow> GetSuitableStateRows(double value)
        {
            return _stateRows.Where(r => r.IsSuitableForValue(value)).ToList();
        }

        internal TorbeniaRuleIndicatorRow GetSuitableIndicatorRow(double value)
        {
            // Returns the first matching row in table order, or null; bounds are inclusive, so
            // with rows 0..10 and 10..20 the value 10 gets the first row.
            return _indicatorRows.FirstOrDefault(i => i.MinValue <= value && value <= i.MaxValue);
        }

        private void noticeObjectsWithTheSameRule()
        {
            // Matches equipment by the rule's CoreId and resets its present value so the rule is
            // applied again.
            GetParent<TorbeniaRoot>().FindAllChildren<TorbeniaEquipmentRuleBase>(dev => dev.TorbeniaRule != null && dev.TorbeniaRule.CoreId == CoreId, true).ForEach(dev => dev.ResetPresentValue());
        }

        private void fillAllTables()
        {
            fillStateTable();
            fillIndicatorTable();
        }
 
        private void fillStateTable()
        {
            initTable(ref _stateRows);

            for (int i = 0; i < STATE_ROW_COUNT; i++)
            {
                // Rows whose rule_use flag is false are skipped, so the list can have gaps in row
                // numbers.
                bool currentRowIsUsed = ItvParams.GetParamAsBool(getParamQuery("EVENTS", "rule_use", i));
                if(currentRowIsUsed)
                {
                    double minValue = ItvParams.GetParamAsDouble(getParamQuery("EVENTS", "rule_min_val", i));
                    double maxValue = ItvParams.GetParamAsDouble(getParamQuery("EVENTS", "rule_max_val", i));
                    string text = ItvParams.GetParam(getParamQuery("EVENTS", "rule_text", i));
                    
                    // Number is one-based, while the parameter key uses the zero-based index i.
                    _stateRows.Add(new TorbeniaRuleStateRow(i + 1, minValue, maxValue, text));
                }
            }
        }
 
        private void fillIndicatorTable()
        {
            initTable(ref _indicatorRows);

            for (int i = 0; i < INDICATOR_ROW_COUNT; i++)
            {
                bool currentRowIsUsed = ItvParams.GetParamAsBool(getParamQuery("INDICS", "rule_use", i));
                if(currentRowIsUsed)
                {
                    double minValue = ItvParams.GetParamAsDouble(getParamQuery("INDICS", "rule_min_val", i));
                    double maxValue = ItvParams.GetParamAsDouble(getParamQuery("INDICS", "rule_max_val", i));
                    int sclMin = ItvParams.GetParamAsInt32(getParamQuery("INDICS", "rule_scl_min", i));
                    int sclMax = ItvParams.GetParamAsInt32(getParamQuery("INDICS", "rule_scl_max", i));
                    byte colorR = ItvParams.GetParamAsByte(getParamQuery("INDICS", "rule_clr_r", i));
                    byte colorG = ItvParams.GetParamAsByte(getParamQuery("INDICS", "rule_clr_g", i));
                    byte colorB = ItvParams.GetParamAsByte(getParamQuery("INDICS", "rule_clr_b", i));

                    _indicatorRows.Add(new TorbeniaRuleIndicatorRow(i + 1, minValue, maxValue, sclMin, sclMax, colorR, colorG, colorB));
                }
            }
        }

        /// <summary>
        /// An existing list is cleared and reused rather than replaced.
        /// </summary>
        private static void initTable<T>(ref List<T> table)
        {
            if(table == null)
            {
                table = new List<T>();
                return;
            }
            table.Clear();
        }

        private static string getParamQuery(string tableName, string param, int num)
        {
            // For example, table EVENTS, param rule_min_val and index 3 give
            // "EVENTS.rule_min_val.3".
            return string.Format("{0}.{1}.{2}", tableName, param, num);
        }
    }
}
