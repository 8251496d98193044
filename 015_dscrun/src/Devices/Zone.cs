/*
 * A zone device in the tree. It loads its fields from the core parameters on init and on each
 * parameter change, takes its Number from zone_number, and reacts only to ACKNOWLEDGE messages by
 * storing the operator and acknowledging.
 */
using dsc.run.Notices;

namespace dsc.run.Devices
{
    internal class Zone : DSCTreeBase{
        internal Zone(ITV.Misc.Msg prms) :base(prms){
        }
        
        protected override void onInit(ITV.Misc.Msg message){
            UpdateField(message);
        }
        
        //процедура обработки входящего сообщения
	    protected override void onMessage(ITV.Misc.Msg message){
            if ( message.Action == "ACKNOWLEDGE"){
                Operator = message.GetParam("operator");
                Acknowledge();
            }
        }
        //процедура обновления полей устройства.
        internal override void UpdateField(ITV.Misc.Msg message){
            base.UpdateField(message);
            // Root's zone handlers and label broadcasts find zones by this Number, so a wrong
            // zone_number sends panel events to another zone or drops them.
            Number = message.GetParamAsInt32("zone_number");
        }
        protected override void onSetParams(ITV.Misc.Msg oldParams){
            UpdateField(ItvParams);
        }
    }
}
