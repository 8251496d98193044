/*
 * Stores binary columns read from SQL Server as files in the photo folder, and maps a data grid
 * cell back to a photo path. saveFile streams one field of the reader's current row into a file
 * named by column and row. getPhotoFileFullPath later gives that file for cells holding a
 * PhotoGridCell, or the cell's own text otherwise, so Excel and CSV sources can name photo files
 * directly.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using DbImport2.DbImport2Run.Resources;

namespace DbImport2.DbImport2Run
{
    partial class MainForm
    {
        /// <summary>
        /// Copies field fieldIdx of the current row in 2,000,000-byte chunks and returns the total
        /// byte count. A 4,500,000-byte value reads two full chunks (startIndex reaches 4,000,000),
        /// then writes 500,000 bytes and returns 4,500,000. Any error is traced and rethrown.
        /// </summary>
        private long saveFile(SqlDataReader reader, int fieldIdx, int rowIdx)
        {
            const int chunkSize = 2000000;
            byte[] outbyte = new byte[chunkSize];
            long retval;
            long startIndex = 0;

            try
            {
                using (FileStream fs = new FileStream(getPhotoFileName(fieldIdx, rowIdx), FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        retval = reader.GetBytes(fieldIdx, startIndex, outbyte, 0, chunkSize);
                        // A chunk shorter than chunkSize marks the end of the value. A value that
                        // is an exact multiple ends with a call returning 0, which writes nothing.
                        while (retval == chunkSize)
                        {
                            bw.Write(outbyte);
                            startIndex += chunkSize;
                            retval = reader.GetBytes(fieldIdx, startIndex, outbyte, 0, chunkSize);
                        }

                        if (retval != 0)
                        {
                            bw.Write(outbyte, 0, (int)retval);
                        }
                        bw.Flush();
                        return startIndex + retval;
                    }
                }
            }
            catch (Exception x)
            {
                System.Diagnostics.Trace.TraceError("DbImport: saveFile - {0}", x.Message);
                throw;
            }

        }
        /// <summary>
        /// The name depends only on column and row, so a later read writing the same cell position
        /// reuses the same file name inside the current _photoFolder.
        /// </summary>
        private string getPhotoFileName(int fieldIdx, int rowIdx)
        {
            var fileName = string.Format("{0}_{1}.bmp", fieldIdx, rowIdx);
            return Path.Combine(_photoFolder.FullPath, fileName);
        }
        private string getPhotoFileFullPath(int fieldIdx, int rowIdx)
        {
            if (dataGridView[fieldIdx, rowIdx].Value is PhotoGridCell)
            {
                return getPhotoFileName(fieldIdx, rowIdx);
            }
            // A null cell value throws here; importPersons wraps this call in a catch that skips
            // the photo.
            return dataGridView[fieldIdx, rowIdx].Value.ToString();
        }

    }
}
