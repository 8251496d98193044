using ITV.Services.Temp;
using ITV.Misc;

namespace JalmeMex.run.Devices
{
    /// <summary>
    /// An entrance is matched to its controller through the doors whose entrance_id equals its
    /// e_id.
    /// </summary>
    internal class Entrance : Device
    {
        internal Entrance(ITV.Misc.Msg prms) : base(prms) { }

        /// <summary>
        /// Finder.GetEntranceGroups compares this value with every entrance id listed in a group.
        /// </summary>
        internal string GetId()
        {
            return ItvParams.GetParam("e_id");
        }

        /// <summary>
        /// Ассинхронный обработчик команд при Старте процесса
        /// </summary>
        /// <param name="message">ITV.Misc.Msg - пришедшее сообщение</param>
        protected override void onInit(Msg message)
        {
            base.onInit(message);
        }
    }
}
