using CoreProtocol;
using ITV.Misc;
using QuadeDor.Sc;
using static QuadeDor.SDK;
using SharpUtils;
using QuadeDor.apl2_run;
using ControlCntrs;

namespace QuadeDor
{
    /// <summary>
    /// Класс, представляющий VIS Group.
    /// </summary>
    internal class VisGroup : AplTreeBase, IAplNumbered
    {
        #region AplTreeBase
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="msg">Конфигурация.</param>
        internal VisGroup(Msg msg)
            : base(msg) 
		{
		}

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
        public int GetMaxCount()
        {
            // Upper limit of escort groups of this kind under one parent.
            return 100;
        }

		#endregion
    }
}
