using JalmeMex.run.Utils;
using ITV.Services.Temp;
using System;
using System.Threading.Tasks;

namespace JalmeMex.run.Devices
{
    /// <summary>
    /// A door is one access point under a controller; its parameters are the door_id, door_name,
    /// door_type, service_key and entrance_id that Finder.GetPoints writes.
    /// </summary>
    internal class Door : Device
    {
        internal Door(ITV.Misc.Msg prms) : base(prms) {}
        
        /// <summary>
        /// Returns the entrance id string stored at discovery; Finder.GetEntrances compares it with
        /// each entrance Id to find the owning controller.
        /// </summary>
        internal string GetEntrance()
        {
            return ItvParams.GetParam("entrance_id");
        }

        internal string GetId()
        {
            return ItvParams.GetParam("door_id");
        }        

        /// <summary>
        /// Ассинхронный обработчик команд которые приходят от постоянно действующего процесса
        /// </summary>
        /// <param name="message">ITV.Misc.Msg - пришедшее сообщение</param>
        protected override void onMessage(ITV.Misc.Msg message)
        {
            try
            {
                // The work is handed to the thread pool and not awaited, so this catch sees only a
                // failure to schedule; errors inside onMessageAsync are logged within the task.
                Task.Run(async () =>
                {
                    try
                    {
                        await onMessageAsync(message);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex.Message);
                    }
                });
            }
            catch (Exception e)
            {
                Logging.Error(e.Message);
            }
        }

        /// <summary>
        /// Ассинхронный обработчик команд которые приходят от постоянно действующего процесса
        /// </summary>
        /// <param name="message">ITV.Misc.Msg - пришедшее сообщение</param>
        private async Task onMessageAsync(ITV.Misc.Msg message)
        {
            // LOCK and UNLOCK check the current lock state before they send, ACTIVE maps to the
            // controller command "normal", and unknown actions only wait briefly.
            switch (message.Action)
            {
                case "CONFIRM_ALARM":
                    await confirmAlarm();
                    break;
                case "LOCK": 
                    await processReact("lock", ApStatus.locked);
                    break;
                case "UNLOCK":
                    await processReact("unlock", ApStatus.unlocked);
                    break;
                case "ACTIVE":
                    await processReact("normal", ApStatus.activated);
                    break;
                case "PROVIDE_ACCESS":
                    await processReact("provideAccess", ApStatus.provideAccess);
                    break;
                default:
                    await Task.Delay(10);
                    break;
            }
        }

        /// <summary>
        /// Асинхронный обработчик команд дверям
        /// </summary>
        /// <param name="command">string - строка комманды</param>
        /// <param name="status">ApStatus - объект статуса датчика/двери</param>
        private async Task processReact(string command, ApStatus status)
        {
            // Only lock and unlock get a state check before the command; normal and provideAccess
            // go straight to the controller.
            if (status == ApStatus.locked || status == ApStatus.unlocked)
            {
                await checkLocking(status);
            }

            // The command is sent even when the check found the door already in that state, and
            // the state message is sent right after, without waiting for any reply.
            GetParent<Root>().SocketConnection.Send(string.Format("execute({0}, \"{1}\");\n", command, GetKey()), "Process react");
            doorStatusChange(status);
        }

        /// <summary>
        /// Асинхронный обработчик команд для проверки заблокирована/разблокирована дверь
        /// </summary>
        /// <param name="status">ApStatus - объект статуса датчика/двери</param>
        private async Task checkLocking(ApStatus status)
        {
            // The query name is matched to the requested state; command.Substring(2) drops the
            // "is" prefix, so "isUnlocked" becomes "Unlocked" in the LockCheck system message.
            string command = "isLocked";
            if (status == ApStatus.unlocked)
            {
                command = "isUnlocked";
            }

            // Any response containing "true" counts as the door already being in that state; no
            // answer within the wait counts as not in that state, and the command is still sent.
            string response = await GetParent<Root>().SocketConnection.SendRequest(string.Format("execute({0}, \"{1}\");\n", command, GetKey()), "processReact", 50);
            if (response.Contains("true"))
            {
                SendMessage("SYS_MSG", string.Format(Properties.Resources.LockCheck, command.Substring(2)));
            }
        }

        /// <summary>
        /// Асинхронный обработчик команд для подтверждения тревоги
        /// </summary>
        private async Task confirmAlarm()
        {
            // The access point is picked out by the Name and Type stored in State, not by its id.
            UnconfirmedAccessPointSearchInfo unconfirmedInfo = new UnconfirmedAccessPointSearchInfo();
            UnconfirmedAccessPointSearchInfoAccessPointInfo searchInfo = new UnconfirmedAccessPointSearchInfoAccessPointInfo
            {
                Name = State.Name,
                Type = State.Type
            };
            unconfirmedInfo.AccessPointInfo = searchInfo;

            await GetParent<Root>().Client.confirmAccessPointsAsync(unconfirmedInfo);

            // The local alarm is cleared only after the confirm call returns; if that call throws,
            // State.Alarm stays set and no NORMAL message is sent.
            State.Alarm = false;
            SendStateMessage("NORMAL");
            SendMessage("SYS_MSG", Properties.Resources.ConfirmAlarm);
        }

        /// <summary>
        /// Метод изменения состояния двери
        /// </summary>
        /// <param name="status">ApStatus - объект статуса датчика/двери</param>
        private void doorStatusChange(ApStatus status)
        {
            switch (status)
            {
                // When the alarm is still set, ACTIVE reports ALARM rather than NORMAL, so
                // normalising a door does not hide an unconfirmed alarm.
                case ApStatus.activated:
                    if (State.Alarm)
                    {
                        State.Status = ApStatus.activated;
                        SendStateMessage("ALARM");
                    }
                    else
                    {
                        SendStateMessage("NORMAL");
                    }
                    break;
                case ApStatus.locked:
                    State.Status = ApStatus.locked;
                    SendStateMessage("LOCKED");
                    break;
                case ApStatus.unlocked:
                    State.Status = ApStatus.unlocked;
                    SendStateMessage("UNLOCKED");
                    break;
                case ApStatus.provideAccess:
                    State.Status = ApStatus.provideAccess;
                    SendStateMessage("PROVIDE_ACCESS");
                    break;
                default:
                    break;
            }

            // This assignment runs for every status, so State.Status always ends up as the
            // requested status whatever the switch above did.
            State.Status = status;
        }

        /// <summary>
        /// Ассинхронный обработчик команд при Старте процесса
        /// </summary>
        /// <param name="message">ITV.Misc.Msg - пришедшее сообщение</param>
        protected override void onInit(ITV.Misc.Msg message)
        {
            base.onInit(message);
        }
    }
}
