using CoreProtocol;
using DebugForm;
using ITV.Misc;
using QuadeDor.Sc;
using System.Windows.Forms;
using static QuadeDor.SDK;
using SharpUtils;

namespace QuadeDor
{
    /// <summary>
    /// Класс, представляющий IV Линию.
    /// </summary>
    internal class IVTerm : AplTreeBase, IAplNumbered
    {
        #region AplTreeBase
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="msg">Конфигурация.</param>
        internal IVTerm(Msg msg)
            : base(msg) 
		{
		
		}

        /// <summary>
        /// Получить количество возможных ресурсов данного вида.
        /// </summary>
        /// <returns>Количество возможных ресурсов данного вида.</returns>
        public int GetMaxCount()
        {
            // Matches the 24 terms used by IV execute and initial-value commands.
            return 24;
        }

		#endregion
    }
}
