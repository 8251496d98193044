/*
 * Provides a card-reader extension that shows a modal CardsForm and returns the card data picked
 * there. It also defines a combo box item that pairs a device id with its display name.
 */
using BioSDK;

namespace ExtentionLib
{
    using PersonExtentions;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Windows.Forms;
    using ExtentionLib;

    public class CardsExtension : ICardReaderExtention
    {
        public HashSet<string> SuiatableReaders
        {
            // A new one-name set is built on each read.
            get { return new HashSet<string>() { "JALROFEN_SERVER" }; }
        }

        public bool IsCardWriter
        {
            get { return false; }
        }

        public ReadCardData ProcessExtention(ExtentionData extentionData)
        {
            // Init runs before every form is created.
            InitSingleton.Init();
            var frm = new CardsForm();
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            // Returns null if the dialog is not OK or if the result is not a ReadCardData.
            return frm.GetResult() as ReadCardData;
        }
    }

    sealed class ReaderComboItem
    {
        internal readonly Wrapper.DEVICE_ID ID;

        private readonly string _readerTypeName;

        internal ReaderComboItem(Wrapper.DEVICE_ID id, string readerTypeName)
        {
            _readerTypeName = readerTypeName;
            ID = id;
        }

        /// <summary>
        /// The combo box shows this text as the item's label.
        /// </summary>
        public override string ToString()
        {
            return _readerTypeName;
        }
    }
}
