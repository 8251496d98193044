/*
 * Base for line-type nodes that mark or clear points along a line on the core side. Each helper
 * builds a Msg addressed to this node's CoreType and CoreId, sets "all_params_to_map" to 1 and
 * sends it; subclasses work out the position before calling.
 */
using SharpUtils;
using ITV.Misc;

namespace QuadeDor
{
    abstract class AbstractLine : AbstractTreeBase
    {
        public AbstractLine(Msg prms, string status = "") : base(prms, status) { }

        internal void SetPoint(string color, int position, string param = "")
        {
            var msg = new Msg(CoreType, CoreId, "SET_ALARM_POINT");
            msg.SetParamInt("all_params_to_map", 1);
            msg.SetParam("color", color);
            msg.SetParam("point_dist", position);
            
            // The optional text goes in "param0" only when it is non-empty, so a null or empty
            // argument sends no "param0" at all.
            if (!string.IsNullOrEmpty(param))
                msg.SetParam("param0", param);
            
            SendMessage(msg);
        }
        internal void DelPoint(int position, string param = "")
        {
            var msg = new Msg(CoreType, CoreId, "DEL_ALARM_POINT");
            msg.SetParamInt("all_params_to_map", 1);
            msg.SetParam("point_dist", position);

            if (!string.IsNullOrEmpty(param))
                msg.SetParam("param0", param);

            SendMessage(msg);
        }
        internal void DelAllPoint(string param = "")
        {
            var msg = new Msg(CoreType, CoreId, "DEL_ALL_AP");
            msg.SetParamInt("all_params_to_map", 1);

            if (!string.IsNullOrEmpty(param))
                msg.SetParam("param0", param);

            SendMessage(msg);
        }

    }
}
