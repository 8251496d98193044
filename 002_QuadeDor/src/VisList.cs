/*
 * Builds the escort group list configuration for one visitor list. Each of the ten group
 * parameters is resolved to a VisGroup under the AAN and stored as its number plus one, with 0 for
 * an empty slot.
 */
using ControlCntrs;
using CoreProtocol;
using ITV.Misc;
using QuadeDor.Sc;
using static QuadeDor.SDK;
using SharpUtils;
using QuadeDor.apl2_run;

namespace QuadeDor
{
    /// <summary>
    /// Класс, представляющий VisList.
    /// </summary>
    internal class VisList : AplTreeBase, IAplNumbered
    {
        #region AplTreeBase
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="msg">Конфигурация.</param>
        internal VisList(Msg msg)
            : base(msg) 
		{
		}

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
        public int GetMaxCount()
        {
            return 10;
        }

		/// <summary>
		/// Both list and group numbers are sent one higher than the object numbers, so 0 can mean
		/// "none".
		/// </summary>
		internal AplSDKCntrs.AplMsg GetCfgCmd()
		{         
            // The array has exactly ten slots, one for each group0..group9 parameter.
            object[] groupNumsArray = new object[10];
			for (int i = 0; i <= 9; i++)
			{
				var groupId = ItvParams.GetParam(string.Format("group{0}", i));
                var group = GetParent<AAN>().FindFirstChild<VisGroup>(g => g.CoreId == groupId);
                // An unset or unknown group id gives 0. Group number 0 is sent as 1, group number
                // 4 as 5.
                groupNumsArray[i] = (byte)(group != null ? group.Number + 1 : 0);
            }
            return (AplSDKCntrs.AplMsg)new AplSDKCntrs.AplEscortGroupListCfgCmd
            {
                ListNumber = (byte)(Number + 1),
                GroupsArray = groupNumsArray,
            };
        }

        #endregion
    }
}
