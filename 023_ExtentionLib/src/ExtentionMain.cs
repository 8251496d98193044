/*
 * Implements the card reader extension for readers named HUNDURE, with no card writing, no session
 * notifications and no restriction to existing users. Processing localizes resources and enables
 * dump collection, then shows a modal form and turns its counter into card data once the user
 * confirms.
 */
using System.Collections.Generic;
using System.Drawing;
using ITV.LocalizationForm;
using PersonExtentions;
using IM1100URW;
using System.Windows.Forms;

namespace ExtentionLib
{
    public class ExtentionMain : ICardReaderExtention
    {
        public bool OnlyForExistedUsers
        {
            get { return false; }
        }

        public string VisibleName
        {

            get { return "Hundure"; }
        }

        public HashSet<string> SuiatableReaders
        {
            // A new set is built on every read, so changes a caller makes to one copy never reach
            // later reads.
            get { return new HashSet<string>() { "HUNDURE" }; }
        }


        public Image ExtentionImage
        {

            get { return Properties.Resources.write_card; }
        }

        public bool IsCardWriter
        {
            get { return false; }
        }


        public bool IsNotifySessionStatus(string readerType)
        {
            return false;
        }

        public ReadCardData ProcessExtention(ExtentionData extentionData)
        {
            UILocalizer.Get().LocalizeResource(typeof(Properties.Resources));

            DebugForm.Utility.EnableDumpCollector();
            // The using block disposes the form on both return paths.
            using (MainExtentionForm frm = new MainExtentionForm(extentionData))
            {
                // Any dialog result other than OK, such as cancel, returns null in place of card
                // data.
                if (frm.ShowDialog() != DialogResult.OK)
                    return null;

                // The card data pairs the fixed tag "H" with the form's counter as text.
                return new ReadCardData("H", frm.Counter.ToString(), (string)null);
            }
        }
    }
}
