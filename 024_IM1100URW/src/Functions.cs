/*
 * Static helpers with no shared state: they convert between binary or hex digit strings, bytes and
 * integers, unpack a four-byte packed timestamp, and move tabular data between DataSets and text
 * or Excel files. The file readers return a DataSet, or null with the exception message placed in
 * the ref ErrorMsg argument. The Excel writer returns false with the same kind of message. The
 * Excel methods both go through the Jet 4.0 OLE DB provider with Excel 8.0 properties, so they
 * work on .xls workbooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IM1100URW
{
    public class Functions
    {
        /// <summary>
        /// Reads the string left to right and gives the character at position slen - i the weight
        /// 2^i. For example, "101" gives 1*4 + 0*2 + 1*1 = 5. An empty string returns 0. Digits are
        /// not checked to be 0 or 1, and a non-numeric character makes Convert.ToInt16 throw
        /// FormatException. Input longer than 15 characters throws OverflowException, because
        /// Convert.ToInt16(2^15) exceeds Int16.MaxValue.
        /// </summary>
        public static int bintoint(string sbin)
        {
            int slen = 0;
            int sDecimal = 0;

            slen = sbin.Length - 1;
            //slen is the last index.
            for (int i = slen; i >= 0; i--)
            {
                string abin = sbin.Substring(slen - i, 1);
                int sDecimal2 = System.Convert.ToInt16(abin) * System.Convert.ToInt16(System.Math.Pow(2, i));
                sDecimal = sDecimal + sDecimal2;
            }

            return sDecimal;
        }

        public static double bhextoint(string shex)
        {
            double slen = 0;
            double sDecimal = 0;
            double sDecimal2 = 0;
            string ahex = "";

            while (shex.Length > 0)
            {
                //from right to left.
                ahex = shex.Substring(shex.Length - 1, 1);

                switch (ahex)
                {
                    case "A": sDecimal = 10;
                        break;
                    case "B": sDecimal = 11;
                        break;
                    case "C": sDecimal = 12;
                        break;
                    case "D": sDecimal = 13;
                        break;
                    case "E": sDecimal = 14;
                        break;
                    case "F": sDecimal = 15;
                        break;
                    default:
                        try
                        {
                            sDecimal = System.Convert.ToDouble(ahex);
                        }
                        catch
                        {
                            sDecimal = 0;
                        }

                        break;
                }

                // Adds this digit at its place value before the string is shortened, so that slen
                // still holds the position of the character just read.
                sDecimal2 = sDecimal * System.Convert.ToDouble(System.Math.Pow(16, slen)) + sDecimal2;
                //BeginIndex = 0 length　start from left : first length
                shex = shex.Substring(0, shex.Length - 1);
                slen = slen + 1;
            }

            return sDecimal2;
        }

        /// <summary>
        /// Builds the binary form by repeated division by 2, prepending each remainder. For
        /// example, 5 gives remainders 1 then 0, then the final quotient 1 is prepended: "101",
        /// padded to "00000101". A byte never needs more than 8 digits, so the result is always
        /// exactly 8 characters.
        /// </summary>
        public static string bytetobin(byte bbyte)
        {
            string bin = "";
            int value = 0;
            value = System.Convert.ToInt16(bbyte);
            int quotient = 0;
            int remainder = 0;

            while (value >= 2)
            {
                quotient = value / 2;
                remainder = value % 2;
                bin = remainder.ToString() + bin;
                value = quotient;
            }

            // The loop leaves the highest bit (0 or 1) in value; it is prepended here, which is
            // why 0 and 1 still yield a digit.
            bin = value.ToString() + bin;

            while (bin.Length < 8)
                bin = "0" + bin;

            return bin;
        }

        /// <summary>
        /// Same division method as bytetobin, but for an int. The 8-digit padding is only a
        /// minimum, so values above 255 return longer strings, for example 256 gives "100000000".
        /// </summary>
        public static string inttobin(int iint)
        {
            string bin = "";
            int quotient = 0;
            int remainder = 0;

            while (iint >= 2)
            {
                quotient = iint / 2;
                remainder = iint % 2;
                bin = remainder.ToString() + bin;
                iint = quotient;
            }

            bin = iint.ToString() + bin;

            while (bin.Length < 8)
                bin = "0" + bin;

            return bin;
        }

        public static string inttoHex(int iint)
        {
            // The "X" format gives uppercase hex without leading zeros. The loop pads it to at
            // least 8 digits, for example 255 gives "000000FF", and a negative int prints its
            // 32-bit two's-complement form, such as "FFFFFFFF" for -1.
            string ret = iint.ToString("X");
            while (ret.Length < 8)
                ret = "0" + ret;

            return ret;
        }

        /// <summary>
        /// Always returns two uppercase digits, for example 10 gives "0A". The result is the same
        /// as ToString("X2").
        /// </summary>
        public static string bytetoHex(byte bb)
        {
            string hex = bb.ToString("X");

            while (hex.Length < 2)
                hex = "0" + hex;

            return hex;
        }


        /// <summary>
        /// 讀取文字檔
        /// </summary>
        /// <param name="txtFileName">文字檔名稱</param>
        /// <param name="separator">分隔符號字元</param>
        /// <param name="Limit">碼界字元</param>
        /// <param name="ColumnLine">第一行是否標題</param>
        /// <param name="code">編碼類型 0:Ansi 1:UTF-8</param>
        /// <param name="ErrorMsg">異常時返回原因</param>
        /// <returns>返回DaTaSet</returns>
        public static System.Data.DataSet GetDataFromTxt(string txtFileName, char separator, char Limit, bool ColumnLine, int code, ref string ErrorMsg)
        {
            System.IO.StreamReader objSR = null;
            System.Text.Encoding encode;//文字編碼器
            try
            {
                // A code of 0 selects Encoding.Default; any other value, not only 1, selects
                // UTF-8.
                if (code == 0)//設置文字編碼器
                {
                    encode = System.Text.Encoding.Default;
                }
                else
                {
                    encode = System.Text.Encoding.UTF8;
                }

                objSR = new System.IO.StreamReader(txtFileName, encode);

                string sLine = "";
                System.Data.DataSet ds = new System.Data.DataSet();
                System.Data.DataTable dt = new System.Data.DataTable();
                int ColCount = 0;

                while (!objSR.EndOfStream)//逐行讀取文件中的數據
                {
                    sLine = objSR.ReadLine();
                    // Only truly empty lines are skipped; a line of spaces still produces a row
                    // with blank fields.
                    if (sLine == "")
                    {
                        continue;
                    }

                    string[] strLine = sLine.Split(separator);

                    for (int i = 0; i < strLine.Length; i++)
                    {
                        strLine[i] = strLine[i].Trim();//去掉數據兩邊的空白字符

                        if (strLine[i] == "")
                        {
                            continue;
                        }

                        // Strips at most one enclosing Limit character from each end after
                        // trimming. For example, with Limit '"' the field ' "abc" ' becomes abc. A
                        // field that is a lone Limit character becomes empty.
                        if (strLine[i][0] == Limit)//如果第一個字符是限制字符,則去掉第一個限制字符
                        {
                            if (strLine[i].Length == 1)
                                strLine[i] = "";
                            else
                                strLine[i] = strLine[i].Substring(1, strLine[i].Length - 1);
                        }

                        if (strLine[i] == "")
                        {
                            continue;
                        }

                        if (strLine[i][strLine[i].Length - 1] == Limit)//如果最後一個字符是限制字符,則去掉最後一個限制字符
                        {
                            if (strLine[i].Length == 1)
                                strLine[i] = "";
                            else
                                strLine[i] = strLine[i].Substring(0, strLine[i].Length - 1);
                        }

                        strLine[i] = strLine[i].Trim();//去掉內部剩餘的空白字符
                    }
                    // The first non-empty line fixes the column count for the whole table. Later
                    // lines that are longer have their extra fields dropped, and shorter lines are
                    // padded with "" further down.
                    if (ColCount == 0)
                    {
                        ColCount = strLine.Length;
                        for (int i = 0; i < strLine.Length; i++)
                        {
                            System.Data.DataColumn dc = new System.Data.DataColumn();
                            if (strLine[i] == "" || !ColumnLine)
                            {
                                dc.ColumnName = "Column" + i.ToString();
                            }
                            else
                            {
                                dc.ColumnName = strLine[i];
                                // The column has not been added yet, so this finds only an earlier
                                // column with the same header. For example, headers "A,A" become
                                // columns A and Column1.
                                if (dt.Columns.IndexOf(dc.ColumnName) >= 0)
                                    dc.ColumnName = "Column" + i.ToString();
                            }
                            dt.Columns.Add(dc);
                        }
                        // With ColumnLine set, the header line is consumed here. Without it,
                        // execution falls through and the same first line is also stored as the
                        // first data row.
                        if (ColumnLine)
                        {
                            continue;
                        }
                    }

                    System.Data.DataRow dr = dt.NewRow();

                    for (int j = 0; j < ColCount; j++)
                    {
                        if (strLine.Length <= j)
                        {
                            dr[j] = "";
                        }
                        else
                            dr[j] = strLine[j];
                    }
                    dt.Rows.Add(dr);
                }
                ds.Tables.Add(dt);


                return ds;

            }
            catch (System.IO.IOException e)
            {
                // Only IOException, including file-not-found, is turned into a null result. Other
                // exceptions leave the method, and the finally block still closes the reader.
                ErrorMsg = e.Message;
                return null;
            }
            finally
            {
                if (objSR != null)
                {
                    objSR.Close();
                }
            }

        }

        /// <summary>
        /// 讀取excel檔儲存到DataSet中
        /// </summary>
        /// <param name="excelFileName">Excel檔案名</param>
        /// <param name="ColumnLine">第一行是否標題 true是 false 否</param>
        /// <param name="ErrorMsg">異常時返回原因</param>
        /// <returns>DataSet</returns>
        public static System.Data.DataSet GetDataFromExcel(string excelFileName, bool ColumnLine, ref string ErrorMsg)
        {
            try
            {
                string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                    + excelFileName + @";Extended Properties=Excel 8.0;";
                System.Data.OleDb.OleDbConnection OleDbConn = new System.Data.OleDb.OleDbConnection(strConn);
                OleDbConn.Open();
                String strExcel = "";

                // The schema restriction array filters on the fourth restriction column
                // (TABLE_TYPE) equal to "Table". The result lists sheets and named ranges; the '$'
                // test below keeps the names that contain '$'.
                System.Data.DataTable SheetNames = OleDbConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
                System.Data.OleDb.OleDbDataAdapter myCommand = null;
                System.Data.DataSet dsexcel = new System.Data.DataSet();

                //probably more than 1 Excelsheets, that is why DataTable
                foreach (System.Data.DataRow dr in SheetNames.Rows)
                {
                    string SheetName = dr["TABLE_NAME"].ToString();
                    if (SheetName.IndexOf('$') != -1)
                    {
                        //columnnames: A,B,C or F1,F2,F3...
                        try
                        {
                            strExcel = "select * from [" + SheetName + "]";
                            myCommand = new System.Data.OleDb.OleDbDataAdapter(strExcel, OleDbConn);
                            //Columnnames get  F1,F2,..
                            System.Data.DataSet dstemp = new System.Data.DataSet();
                            // Any failure on one sheet is swallowed by the inner catch, so the
                            // remaining sheets are still read, and the failing sheet is left out
                            // of the result.
                            myCommand.Fill(dstemp);

                            System.Data.DataTable dt = dstemp.Tables[0].Copy();
                            //first line is column name to col.ColumnName
                            dt.TableName = SheetName;
                            // Renames each column from the value in the first row, keeping the
                            // provider's name when that cell is empty. The first row itself is
                            // left in place among the data rows.
                            if (ColumnLine && dt.Rows.Count > 0)
                            {
                                for (int i = 0; i < dt.Columns.Count; ++i)
                                {
                                    string tempColName = dt.Rows[0][i].ToString() == string.Empty ? dt.Columns[i].ColumnName : dt.Rows[0][i].ToString();
                                    // IndexOf searches every column, including the current one. A
                                    // name already in use, even by the column being renamed, gets
                                    // its index appended; for example, a second "Qty" at index 3
                                    // becomes "Qty3".
                                    if (dt.Columns.IndexOf(tempColName) >= 0)
                                        tempColName = tempColName + i.ToString();
                                    dt.Columns[i].ColumnName = tempColName;
                                }
                            }
                            dsexcel.Tables.Add(dt);
                        }
                        catch
                        {
                            //probably some other sheet object,which is not a valid SheetName
                        }
                    }
                }

                OleDbConn.Close();

                return dsexcel;

            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                return null;
            }

        }

        /// <summary>
        /// 將DataTable保存到指定的Excel檔案中
        /// </summary>
        /// <param name="dt">數據</param>
        /// <param name="excelFileName">excel完整文件名字</param>
        /// <param name="ErrorMsg">異常時返回原因</param>
        /// <returns>true成功,false失敗</returns>
        public static bool SaveDataSetToExcel(System.Data.DataTable dt, string excelFileName, ref string ErrorMsg)
        {
            try
            {
                // A null table and a table with no rows both return false with a message, before
                // any connection is made.
                if (dt == null)
                {
                    {
                        ErrorMsg = "Table Is Empty!";
                        return false;
                    }
                }

                int rowNum = dt.Rows.Count;
                int columnNum = dt.Columns.Count;
                if (rowNum == 0)
                {
                    ErrorMsg = "NO Data!";
                    return false;
                }


                //建立Excel連接  and 執行使用的SQL
                string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Excel 8.0;";
                System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
                string connStr = string.Format(connString, excelFileName);

                //建立Excel  給Tablename 1個名稱 跟DataSet有關
                strSQL.Append("CREATE TABLE [");
                strSQL.Append(dt.TableName + "] ( ");

                // Every column is declared as varchar whatever its DataTable type. For columns A
                // and B in table T, the statement becomes "CREATE TABLE [T] ( [A] varchar,[B]
                // varchar)".
                for (int i = 0; i < columnNum; i++)
                {
                    //有幾個column 就產生幾個 加入varchar到Excel中
                    if (i < columnNum - 1)
                    {
                        strSQL.Append(string.Format("[{0}] varchar,", dt.Columns[i].ColumnName));
                    }
                    else
                    {
                        strSQL.Append(string.Format("[{0}] varchar)", dt.Columns[i].ColumnName));
                    }
                }

                System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(connStr);
                try
                {

                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
                    cmd.Connection = cn;

                    cmd.CommandText = strSQL.ToString();
                    try
                    {
                        //執行SQL
                        cn.Open();
                        // The sheet must be created before the INSERT below can target it. A
                        // failure here, for example when the sheet already exists, returns false
                        // with the provider's message.
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception e)
                    {
                        ErrorMsg = e.Message;
                        return false;
                    }


                    ////開始新增資料
                    strSQL.Remove(0, strSQL.Length);
                    strSQL.Append("INSERT INTO [");
                    strSQL.Append(dt.TableName + "] ( ");

                    for (int i = 0; i < columnNum; i++)
                    {
                        //依欄位數量產生Column名稱
                        if (i < columnNum - 1)
                        {
                            strSQL.Append("[" + dt.Columns[i].ColumnName + "],");
                        }
                        else
                        {
                            strSQL.Append("[" + dt.Columns[i].ColumnName + "]) values (");
                        }
                    }

                    // OLE DB binds "?" placeholders by position, not by name. The parameters added
                    // below must therefore follow the same column order as the INSERT column list.
                    for (int i = 0; i < columnNum; i++)
                    {
                        //依欄位數量產生新增欄位
                        if (i < columnNum - 1)
                        {
                            strSQL.Append("?,");
                        }
                        else
                        {
                            strSQL.Append("?)");
                        }
                    }

                    cmd.CommandText = strSQL.ToString();

                    System.Data.OleDb.OleDbParameterCollection paramCollect = cmd.Parameters;

                    for (int i = 0; i < columnNum; i++)
                    {
                        //讀取Collect中的column
                        paramCollect.Add(new System.Data.OleDb.OleDbParameter("@" + dt.Columns[i].ColumnName, System.Data.OleDb.OleDbType.VarChar));
                    }

                    // A single prepared command is re-executed once per row. Its parameter values
                    // are overwritten by column index each time, so row i's values line up with
                    // the placeholders.
                    foreach (System.Data.DataRow row in dt.Rows)
                    {   //讀取資料並且依欄位讀取 一行一行
                        for (int i = 0; i < paramCollect.Count; i++)
                        {
                            paramCollect[i].Value = row[i];
                        }
                        cmd.ExecuteNonQuery();
                    }
                }


                finally
                {
                    // Disposing the connection closes it even when an INSERT throws. The outer
                    // catch then reports that error as false.
                    if (cn != null) ((IDisposable)cn).Dispose();

                }
                return true;
            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Each pair of characters is parsed as one byte in base 16, in either case. For example,
        /// "0A1F" gives {0x0A, 0x1F}. Length / 2 rounds down, so a trailing odd character is
        /// ignored. A non-hex pair throws FormatException.
        /// </summary>
        public static byte[] HexStrToBytes(String hexString)
        {
            byte[] b = new byte[hexString.Length / 2];

            for (int i = 0; i < b.Length; i++)
            {

                b[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return b;
        }



        /// <summary>
        /// Appends each byte as two uppercase hex digits, so {0x0A, 0x1F} gives "0A1F". An empty
        /// array gives an empty string, and the output reads back through HexStrToBytes unchanged.
        /// </summary>
        public static string Bytes2HexStr(byte[] bData)
        {
            string Result = string.Empty;

            for (int i = 0; i < bData.Length; i++)
            {
                Result += bData[i].ToString("X2");
            }

            return Result;
        }




        /// <summary>
        //      ' 111111   second
        //      ' 1111 11  minute
        //      ' 1 1111   hour
        //      ' 11111    day
        //      ' 11 11    month
        //      ' 111111   year (+2000)
        /// </summary>
        public static System.DateTime GetTimeFrom4Bytes(byte inByte1, byte inByte2, byte inByte3, byte inByte4)
        {

            // The four bytes form a 32-bit little-endian word: bits 0-5 hold seconds, 6-11
            // minutes, 12-16 hour, 17-21 day, 22-25 month and 26-31 years after 2000. For example,
            // bytes 0x45, 0x32, 0x5A, 0x62 give sec 5, min (2<<2)+1 = 9, hour 3, day 0x1A>>1 = 13,
            // month (2<<2)+1 = 9 and year 24+2000, which is 2024-09-13 03:09:05.
            int Sec = inByte1 & 0x3F;
            int Min = ((inByte2 & 0xF) << 2) + ((inByte1 & 0xC0) >> 6);
            int Hour = ((inByte3 & 0x01) << 4) + ((inByte2 & 0xF0) >> 4);
            int Day = (inByte3 & 0x3E) >> 1;
            int Month = ((inByte4 & 0x3) << 2) + ((inByte3 & 0xC0) >> 6);
            int Year = ((inByte4 & 0xFC) >> 2) + 2000;

            try
            {
                // Fields that the bit layout allows but a calendar rejects, such as month 0, day
                // 31 in a short month, hour 24 or minute 60, make the constructor throw. The catch
                // then returns default(DateTime), which is DateTime.MinValue.
                return new System.DateTime(Year, Month, Day, Hour, Min, Sec);
            }
            catch { return new System.DateTime(); }

        }

        /// <summary>
        /// 將String資料做反轉使用 低位寫在前面 高位寫在後面
        /// </summary>
        public static string Reverse(string s)
        {
            // Reverses single UTF-16 characters, not byte pairs, so a hex string "1234" becomes
            // "4321" rather than "3412".
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }


    }
}
