// Stand-in for the Visual Studio data connection dialog (Microsoft.Data.ConnectionUI): a modal window where
// the user gives the connection string of one of the listed data sources.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    public class DataSource
    {
        public static readonly DataSource SqlDataSource = new DataSource("Microsoft SQL Server");

        private DataSource(string name) { DisplayName = name; }

        public string DisplayName { get; private set; }
    }

    public class DataProvider
    {
        public static readonly DataProvider SqlDataProvider = new DataProvider(".NET Framework Data Provider for SQL Server");
        public static readonly DataProvider OleDBDataProvider = new DataProvider(".NET Framework Data Provider for OLE DB");

        private DataProvider(string name) { DisplayName = name; }

        public string DisplayName { get; private set; }
    }

    public class DataConnectionDialog : Form
    {
        private readonly TextBox _connectionString = new TextBox { Name = "connectionString", Dock = DockStyle.Top };

        public DataConnectionDialog()
        {
            Text = "Data connection";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { ok, cancel, _connectionString });
            AcceptButton = ok;
            CancelButton = cancel;
            Height = 130;
        }

        public List<DataSource> DataSources { get; } = new List<DataSource>();
        public DataSource SelectedDataSource { get; set; }
        public DataProvider SelectedDataProvider { get; set; }

        public string ConnectionString { get { return _connectionString.Text; } }

        /// <summary>
        /// Unlike the library's dialog, which preselects SelectedDataSource and
        /// SelectedDataProvider and builds the string from their fields, this Show ignores both and
        /// opens one box for a typed connection string.
        /// </summary>
        public static DialogResult Show(DataConnectionDialog dialog)
        {
            dialog.Text = "Data connection: " + string.Join(", ", dialog.DataSources.ConvertAll(s => s.DisplayName));
            return dialog.ShowDialog();
        }
    }
}
