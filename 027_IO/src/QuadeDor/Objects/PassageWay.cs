/*
 * Opens a door through the parent Root's OpenApi when an "OPEN" message arrives, and reports the
 * result as a SYS_MSG message. A "CONFIRM" message only writes a trace line. onMessage hands each
 * message to onMessageAsync on a thread-pool task. The _inProgress flag is cleared in onInit and
 * makes an OPEN or CONFIRM that arrives while another is running be dropped.
 */
using System;
using ITV.Misc;
using IO.Swagger.Model;
using System.Threading.Tasks;
using System.Diagnostics;
using QuadeDor.run.Properties;

namespace QuadeDor.Objects
{
    internal class PassageWay : SymelorAPITreeBase<DBObjects.PassageWay>
    {
        /// <summary>
        /// Set while an OPEN or CONFIRM is being handled; a second such action arriving meanwhile
        /// is ignored, not queued.
        /// </summary>
        private bool _inProgress;

        internal PassageWay(Msg prms) : base(prms) { }


        protected override void onInit(Msg message)
        {
            base.onInit(message);
            _inProgress = false;
        }

        protected override void onMessage(Msg message)
        {
            try
            {
                // Handling runs on the thread pool, so onMessage returns without waiting for the
                // door request.
                Task.Run(async () => { await onMessageAsync(message); });
            }
            catch (Exception ex)
            {
                SendMessage("SYS_MSG", string.Format(Resources.ErrorCaption, ex.Message));
            }
        }

        async Task onMessageAsync(Msg message)
        {
            switch (message.Action)
            {
                case "OPEN":
                    if (_inProgress)
                        break;
                    _inProgress = true;
                    Trace.WriteLine("symelor Opening the door >>");
                    await doorOpening();
                    Trace.WriteLine("symelor Opening the door <<");
                    _inProgress = false;
                    break;
                case "CONFIRM":
                    if (_inProgress)
                        break;
                    _inProgress = true;
                    Trace.WriteLine("symelor Alarm confirmed but not implemented");
                    _inProgress = false;
                    break;
                default:
                    await Task.Delay(10);
                    break;
            }
        }

        private async Task doorOpening()
        {
            // With no bound record or an empty PassagewayUID, no request or message is sent.
            if (DBObject == null || string.IsNullOrEmpty(DBObject.PassagewayUID))
                return;
            try
            {
                ExecuteCommandOutputWithTime res = await GetParent<Root>().OpenApi.OpenDoor(DBObject.PassagewayUID);
                {
                    var msg = new Msg(CoreType, CoreId, "SYS_MSG");
                    // A null result is reported as the device not responding; any non-null result
                    // counts as executed.
                    msg.SetParam("param0", (res == null) ? "Device is not responding" : "PassageWay open request is executed");
                    SendMessage(msg);
                }
            }
            catch (velreno.Transport.TransportOpenApi.ApiExceptionEx ex)
            {
                var msg = new Msg(CoreType, CoreId, "SYS_MSG");
                msg.SetParam("param0", "Failed to open");
                // ApiExceptionEx adds its own details to the message, while other exceptions send
                // plain text with the UID.
                ex.InjectToMessage(msg);
                SendMessage(msg);
            }
            catch (Exception ex)
            {
                SendMessage("SYS_MSG", "Failed to open the door! " + DBObject.PassagewayUID + ". " + ex.Message);
            }
        }
    }

}
