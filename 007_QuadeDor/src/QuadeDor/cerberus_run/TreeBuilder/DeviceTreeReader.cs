/*
 * Reads an Access device table through ODBC and turns its rows into a SyncObject tree rooted at
 * one panel. Read collects every row that Record.Parse accepts, then build finds the panel row and
 * buildChild walks down from it. Each row's depth is given by how many of its station, line, point
 * and channel fields are nonzero, and buildChild picks a node kind from the parent's depth and
 * type together with the child's depth and type. Rows whose combination matches no branch, and
 * everything below them, are left out of the tree.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq.Expressions;

using CSharpRunUtils;
using CSharpRunUtils.IntellectTree.Synchronization;


namespace QuadeDor.cerberus_run.TreeBuilder
{
    /// <summary>
    /// Чтение файла дерева устройств.
    /// </summary>
    internal static class DeviceTreeReader
    {
        /// <summary>
        /// Чтение файла.
        /// </summary>
        /// <param name="filename">Имя файла.</param>
        /// <param name="stationId">Идентификатор панели.</param>
        /// <param name="result">Результат чтения файла.</param>
        /// <param name="error">Сообщение об ошибки чтения файла.</param>
        /// <returns>
        /// Удалось ли прочитать файл.
        /// </returns>
        public static bool Read(string filename, byte stationId, out SyncObject result, out string error)
        {
            // result must be assigned on every path, including the early failure returns below.
            result = null;

            List<Record> records = new List<Record>();
            // The doubled braces make String.Format emit literal braces around the driver name,
            // and the file name goes into DBQ unchanged.
            String connectString = String.Format("Driver={{Microsoft Access Driver (*.mdb)}};DBQ={0};PWD=YOUR_DB_PASSWORD", filename);

            using (OdbcConnection odbcConnection = new OdbcConnection(connectString))
            {
                try
                {
                    odbcConnection.Open();
                }
                catch (Exception exception)
                {
                    // A failed open is logged in full, but the caller only gets the localized
                    // message.
                    Logging.Error(exception);
                    error = LocalResources.GetString(() => QuadeDor.cerberus_run.Properties.Resources.ErrorOpenFile);
                    return false;
                }

                // Column order here is what the GetInt32/GetFloat/GetString calls below rely on,
                // by index.
                using (OdbcCommand odbcCommand = new OdbcCommand("SELECT StationID, LineID, PointID, ChannelID, DeviceType, DeviceText FROM Device", odbcConnection))
                {
                    try
                    {
                        using (OdbcDataReader odbcDataReader = odbcCommand.ExecuteReader())
                        {
                            // Any exception inside this loop, such as a null column or a type the
                            // getter can't read, abandons the whole read and discards the rows
                            // already collected.
                            while (odbcDataReader.Read())
                            {
                                // PointID is read as a float and converted to UInt32 inside
                                // Record.Parse; values that don't fit a field's target type make
                                // Parse return null instead of throwing.
                                Record record = Record.Parse(
                                    odbcDataReader.GetInt32(0),
                                    odbcDataReader.GetInt32(1),
                                    odbcDataReader.GetFloat(2),
                                    odbcDataReader.GetInt32(3),
                                    odbcDataReader.GetInt32(4),
                                    odbcDataReader.GetString(5));

                                // Rows Parse rejected are skipped silently here (Parse has already
                                // logged them), so one bad row does not fail the file.
                                if (record != null)
                                {
                                    records.Add(record);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Error(exception);
                        error = LocalResources.GetString(() => QuadeDor.cerberus_run.Properties.Resources.ErrorReadFile);
                        return false;
                    }
                }
            }

            // The reader and connection are disposed before building, so the tree is built purely
            // from the in-memory list and error is set by build.
            return build(stationId, records, out result, out error);
        }

        /// <summary>
        /// Построение дерева.
        /// </summary>
        /// <param name="stationID">Идентификатор панели.</param>
        /// <param name="records">Список записей.</param>
        /// <param name="result">Построенное дерево.</param>
        /// <param name="error">Сообщение об ошибке.</param>
        /// <returns>
        /// Удалось ли построить дерево.
        /// </returns>
        private static bool build(byte stationID, List<Record> records, out SyncObject result, out string error)
        {
            result = null;
            // Success paths report an empty error string rather than null.
            error = string.Empty;

            // Find returns the first match, so only one panel row is used if the table repeats a
            // station. The IsValid call requires a nonzero StationID with zero line, point and
            // channel and device type CERBERUS (3), so a stationID of 0 can never match.
            Record record = records.Find(delegate(Record x)
                        {
                            return x.IsValid(Record.AddressParts.StationID, Record.CERBERUS) && (x.StationID == stationID);
                        });

            if (record == null)
            {
                // No row for this panel means no tree at all: result stays null and the caller
                // gets the NotFoundPanel message.
                error = LocalResources.GetString(() => QuadeDor.cerberus_run.Properties.Resources.NotFoundPanel);
                return false;
            }


            // Starting with a null parent selects the root branch in buildChild, which recurses
            // through the whole list from there.
            result = buildChild(null, record, records);
            return true;
        }

        /// <summary>
        /// Построение дочернего узла.
        /// </summary>
        /// <param name="parent">Родительский узел.</param>
        /// <param name="record">Запись об узле.</param>
        /// <param name="records">Список записей.</param>
        /// <returns>
        /// Построенный узел.
        /// </returns>
        private static SyncObject buildChild(Record parent, Record record, List<Record> records)
        {
            // Stays null when the parent/child pair matches no branch, which tells the caller to
            // drop this record and its subtree.
            SyncObject result = null;

            if (parent == null)
            {

                // Already checked by build for the first call, but rechecked so a null parent with
                // any other record yields null.
                if (record.IsValid(Record.AddressParts.StationID, Record.CERBERUS))
                {
                    result = new SyncObject("CERBERUS", null, null);
                    result.Name = record.Name;
                    // Station-level nodes are addressed by the numeric StationID.
                    result.Address.Add("_id", new SyncParam(record.StationID, SyncParam.Types.Simple));
                }
            }
            else
            {
                // Device type codes repeat across levels (for example IOS and FDO are both 1,
                // EXT_PORT and FDCIO_2 both 6), so the address depth checked alongside the type is
                // what tells them apart.
                if (parent.IsValid(Record.AddressParts.StationID, Record.CERBERUS))
                {
                    if (record.IsValid(Record.AddressParts.ToLineID, Record.CERBERUS))
                    {
                        result = new SyncObject("CERBERUS_POWER", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.LineID, SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToLineID, Record.IOS))
                    {
                        result = new SyncObject("CERBERUS_IOS", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.LineID, SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToLineID, Record.EXT_PORT))
                    {
                        result = new SyncObject("CERBERUS_EXT_PORT", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.LineID, SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToLineID, Record.LINE))
                    {
                        result = new SyncObject("CERBERUS_LINE", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.LineID, SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToLineID, Record.CERBERUS))
                {
                    if (record.IsValid(Record.AddressParts.ToPointID, Record.MAIN_POWER))
                    {
                        result = new SyncObject("CERBERUS_MAIN_POWER", null, null);
                        result.Name = record.Name;
                        // Point-level ids are stored as uppercase hex strings, e.g. PointID 26
                        // becomes "1A", while line and channel ids stay numeric.
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.RSRV_POWER))
                    {
                        result = new SyncObject("CERBERUS_RSRV_POWER", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.BATTERY))
                    {
                        result = new SyncObject("CERBERUS_BATTERY", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToLineID, Record.IOS))
                {
                    if (record.IsValid(Record.AddressParts.ToPointID, Record.IO_NAC))
                    {
                        result = new SyncObject("CERBERUS_IO_NAC", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.IO1))
                    {
                        result = new SyncObject("CERBERUS_IO", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.IO2))
                    {
                        result = new SyncObject("CERBERUS_IO", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToLineID, Record.EXT_PORT))
                {
                    if (record.IsValid(Record.AddressParts.ToPointID, Record.EXT_DEVICE))
                    {
                        result = new SyncObject("CERBERUS_EXT_DEVICE", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToLineID, Record.LINE))
                {
                    if (record.IsValid(Record.AddressParts.ToPointID, Record.FDCI_2))
                    {
                        result = new SyncObject("CERBERUS_FDCI_2", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.FDCIO_2))
                    {
                        result = new SyncObject("CERBERUS_FDCIO_2", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.FDCL))
                    {
                        result = new SyncObject("CERBERUS_FDCL", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.FDM))
                    {
                        result = new SyncObject("CERBERUS_FDM", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.FDO))
                    {
                        result = new SyncObject("CERBERUS_FDO", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToPointID, Record.FDT))
                    {
                        result = new SyncObject("CERBERUS_FDT", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.PointID.ToString("X"), SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToPointID, Record.FDCIO_2))
                {
                    // Several channel type codes collapse into one output kind, here two output
                    // variants into CERBERUS_FDCIO_2_O.
                    if (record.IsValid(Record.AddressParts.ToChannelID, Record.FDCIO_2_O) || record.IsValid(Record.AddressParts.ToChannelID, Record.FDCIO_2_O_2))
                    {
                        result = new SyncObject("CERBERUS_FDCIO_2_O", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.ChannelID, SyncParam.Types.Simple));
                    }
                    else if (record.IsValid(Record.AddressParts.ToChannelID, Record.FDCIO_2_I) || record.IsValid(Record.AddressParts.ToChannelID, Record.FDCIO_2_I_2) || record.IsValid(Record.AddressParts.ToChannelID, Record.FDCIO_2_I_3))
                    {
                        result = new SyncObject("CERBERUS_FDCIO_2_I", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.ChannelID, SyncParam.Types.Simple));
                    }
                }
                else if (parent.IsValid(Record.AddressParts.ToPointID, Record.FDCI_2))
                {
                    if (record.IsValid(Record.AddressParts.ToChannelID, Record.FDCI_2_I) || record.IsValid(Record.AddressParts.ToChannelID, Record.FDCI_2_I_2))
                    {
                        result = new SyncObject("CERBERUS_FDCI_2_I", null, null);
                        result.Name = record.Name;
                        result.Address.Add("_id", new SyncParam(record.ChannelID, SyncParam.Types.Simple));
                    }
                }
            }


            // Children are looked for only under a node that was actually created, so an
            // unrecognized record cuts off its whole subtree.
            if (result != null)
            {
                List<Record> childRecords;

                // The record's own depth decides which level of children to look for: zero LineID
                // means a panel, zero PointID a line, otherwise a point.
                if (record.LineID == 0)
                {
                    childRecords = records.FindAll(delegate(Record x)
                        {
                            // Panel children: same station, nonzero line, zero point and channel,
                            // of any type; types no branch accepts are filtered out by the
                            // recursive call.
                            return (x.StationID == record.StationID) && (x.LineID != 0) && (x.PointID == 0) && (x.ChannelID == 0);
                        });
                }
                else if (record.PointID == 0)
                {
                    childRecords = records.FindAll(delegate(Record x)
                        {
                            // Line children: same station and line, nonzero point, zero channel.
                            return (x.StationID == record.StationID) && (x.LineID == record.LineID) && (x.PointID != 0) && (x.ChannelID == 0);
                        });
                }
                else
                {
                    childRecords = records.FindAll(delegate(Record x)
                        {
                            // Channel children of a point. If record is itself a channel row, this
                            // set includes itself and its siblings, but recursion still ends
                            // because a channel-level parent fails every parent check above and
                            // yields null.
                            return (x.StationID == record.StationID) && (x.LineID == record.LineID) && (x.PointID == record.PointID) && (x.ChannelID != 0);
                        });
                }

                // Children are added in list order, which is the order the reader returned the
                // rows.
                foreach (Record other in childRecords)
                {
                    // The current record becomes the parent, so the next call classifies the child
                    // against it; the full list is passed down for deeper searches.
                    SyncObject item = buildChild(record, other, records);

                    if (item != null)
                    {
                        result.AddChild(item);
                    }
                }
            }


            // Null when the record matched no branch; the caller then skips it.
            return result;
        }
    }
}
