/*
 * Checks the MS SQL Server source settings and loads the chosen table or query result into
 * dataGridView on a worker thread. checkSqlServer runs on the UI thread before the read is queued.
 * readDataFromSqlServerDatabase runs from the thread pool and reads control values and writes the
 * grid through InvokeHelper.InvokeIfRequired. It saves each byte[] column to a photo file via
 * saveFile, and every exit path reports a result through stopLongOperationAndCloseWaitForm.
 */
using DbImport2.DbImport2Run.Resources;
using ITV;
using log4net.Repository.Hierarchy;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Threading;

namespace DbImport2.DbImport2Run
{
    partial class MainForm
    {
        /// <summary>
        /// Returns false and puts a localized prompt in message when the connection string is
        /// empty. In table mode it also fails when no table is picked, and in query mode when the
        /// query text is empty.
        /// </summary>
        private bool checkSqlServer(ref string message)
        {
            if (string.IsNullOrEmpty(tbSqlServerConString.Text))
            {
                message = Resources.Resources.SpecifyConnectionString;
                return false;
            }
            if (rbTableName.Checked)
            {
                if (cbDatabaseTable.SelectedIndex == -1)
                {
                    message = Resources.Resources.SpecifyTable;
                    return false;
                }
            }
            else if (string.IsNullOrEmpty(tbSqlSelectQuery.Text))
            {
                message = Resources.Resources.SpecifySqlQuery;
                return false;
            }
            return true;
        }

        private void readDataFromSqlServerDatabase()
        {
            // Polls in 50 ms steps until StartLongOperation sets the flag. btnReceiveData_Click
            // clears this flag before queuing the worker and only afterwards creates _waitForm,
            // which every exit of this method closes.
            while (!_needToStartLongOperation) { Thread.Sleep(50); }
            try
            {
                using (var sqlConnection = new SqlConnection(tbSqlServerConString.Text))
                {
                    sqlConnection.Open();
                    using (var sqlCommand = new SqlCommand())
                    {
                        InvokeHelper.InvokeIfRequired(dataGridView, () =>
                        {
                            // Radio state and combo selection are read inside the invoked lambda
                            // so they are read on the control's thread.
                            if (rbTableName.Checked)
                            {
                                // Closing brackets in the table name are doubled so the whole name
                                // stays one bracketed identifier: a table named a]b gives select *
                                // from [a]]b].
                                sqlCommand.CommandText = "select * from [" + cbDatabaseTable.SelectedItem.ToString().Replace("]", "]]") + "]";
                            }
                            else
                            {
                                sqlCommand.CommandText = tbSqlSelectQuery.Text;
                            }
                        });
                        sqlCommand.Connection = sqlConnection;
                        // Each read gets a new PhotoFolder; saveFile and getPhotoFileName place
                        // files under its FullPath.
                        _photoFolder = new PhotoFolder();
                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            InvokeHelper.InvokeIfRequired(dataGridView, () =>
                            {
                                dataGridView.ColumnCount = reader.FieldCount;
                            });
                            while (reader.Read())
                            {
                                // Cancellation is checked once per record, before that record is
                                // added to the grid.
                                if (_needToStopLongOperation)
                                {
                                    stopLongOperationAndCloseWaitForm(LongOperationResultCode.Cancelled);
                                    return;
                                }
                                // Each row is built on the control's thread while the reader is
                                // still positioned on this record. Binary columns become a saved
                                // file plus a PhotoGridCell holding the column name and byte
                                // length; every other column keeps the reader's raw value.
                                InvokeHelper.InvokeIfRequired(dataGridView, () =>
                                {
                                    var row = dataGridView.Rows.Add();
                                    for (int j = 0; j < reader.FieldCount; j++)
                                    {
                                        if (reader.GetFieldType(j) == typeof(byte[]))
                                        {
                                            var photoLength = saveFile(reader, j, row);
                                            dataGridView[j, row].Value = new PhotoGridCell(reader.GetName(j), photoLength);
                                        }
                                        else
                                        {
                                            dataGridView[j, row].Value = reader[j];
                                        }
                                    }
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including connection or query errors, is logged and reported as
                // Failed with a localized message. The return keeps the Successful report below
                // from running.
                Program.Log.InfoFormat("Failed to extract info from SQL Server database. {0}", e);
                stopLongOperationAndCloseWaitForm(LongOperationResultCode.Failed, Resources.Resources.FailedToExtractData);
                return;
            }
            stopLongOperationAndCloseWaitForm(LongOperationResultCode.Successful);
        }

    }
}
