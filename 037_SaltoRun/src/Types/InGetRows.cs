/*
 * Reads a SHIP database request node: the DBEntityName child gives the entity name, and the
 * RowList child is handed to the SaltoRowList created together with this object.
 */
using System.Xml;

namespace Salto.Run.Types
{
    /// <summary>
    /// Database queries received from the server
    /// </summary>
    public class InGetRows
    {
        //request type
        private string _dbEntityName;

        /// <summary>
        /// Request type
        /// </summary>
        public string DBEntityName
        {
            get { return _dbEntityName; }
        }

        private SaltoRowList _rowList = new SaltoRowList();

        public SaltoRowList RowList
        {
            get { return _rowList; }
        }

        public void Parse(XmlNode xmlNode)
        {
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                // Children are matched by exact name and any other child is ignored; if
                // DBEntityName is absent, the name stays null.
                if (node.Name == "DBEntityName")
                {
                    _dbEntityName = node.InnerText;
                }
                else if (node.Name == "RowList")
                {
                    _rowList.Parser(node);
                }
            }
        }
    }
}
