/*
 * Holds a shared eight-column table of plot data and reads, cleans, sorts, saves and draws it,
 * keeping all state in static fields here and in graC. Rows hold X and up to four Y series as
 * strings, and xLen sets graC.countX to the number of leading rows with a non-empty X. Saving,
 * drawing and fitting read only those rows. Loading clears the table, fills rows and graC
 * settings, then appends blank rows, while packSort deletes bad rows, sorts by X and renumbers.
 * setDrawGraph renders axes, points and least-squares fits into the shared bitmap, using the Xmin,
 * Xmax, Ymin and Ymax it parses from graC's range strings, which inside, convX and convY then rely
 * on.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace Graph
{
    public class dataC
    {
        public static DataTable dTable = new DataTable("dTable");
        /// <summary>
        /// Drawing surface for setDrawGraph, 240 by 268 pixels; the plot area inside it spans x 40
        /// to 230 and y 34 to 234, matching convX and convY.
        /// </summary>
        public static Bitmap bMap = new Bitmap(240, 268);
        public static Pen pen2 = new Pen(System.Drawing.Color.Blue);
        public static Pen pen3 = new Pen(System.Drawing.Color.Red);
        public static Pen pen4 = new Pen(System.Drawing.Color.Green);
        public static Pen pen5 = new Pen(System.Drawing.Color.Black);
        /// <summary>
        /// Indexed by series number 0 to 3, so Y1 to Y4 draw in blue, red, green and black; brushA
        /// below follows the same order for bars.
        /// </summary>
        public static Pen[] penA = new Pen[4] { pen2, pen3, pen4, pen5 };
        public static SolidBrush brush22 = new SolidBrush(System.Drawing.Color.Blue);
        public static SolidBrush brush33 = new SolidBrush(System.Drawing.Color.Red);
        public static SolidBrush brush44 = new SolidBrush(System.Drawing.Color.Green);
        public static SolidBrush brush55 = new SolidBrush(System.Drawing.Color.Black);
        public static SolidBrush[] brushA = new SolidBrush[4] { brush22, brush33, brush44, brush55 };
        /// <summary>
        /// Numeric plot range parsed from graC's range strings at the start of setDrawGraph;
        /// inside, convX, convY and the fit drawers read these, so they hold the current range only
        /// after setDrawGraph has begun.
        /// </summary>
        public static double Xmax;
        public static double Ymax;
        public static double Xmin;
        public static double Ymin;

        /// <summary>
        /// Adds the eight columns in the order the rest of the class indexes them by position, so
        /// it must run before any other method here. Calling it twice on the same table throws,
        /// because DataColumnCollection rejects duplicate column names.
        /// </summary>
        public static void MakeDataTable()
        {
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "ID";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "X";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Y1";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Y2";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Y3";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Y4";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "X2";
            dTable.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "ID2";
            dTable.Columns.Add(column);
        }

        /// <summary>
        /// Appends j blank rows whose ID and ID2 continue from the current row count, e.g. with 3
        /// rows addCells(5) adds IDs 4 to 8. Rows.Count still includes rows marked deleted but not
        /// yet accepted, so numbers can skip until numIndex renumbers.
        /// </summary>
        public static void addCells(int j)
        {
            int rowCount = dataC.dTable.Rows.Count;
            DataRow row;

            for (int i = 0; i < j; i++)
            {
                row = dataC.dTable.NewRow();
                row[0] = rowCount + i + 1;
                row[1] = "";
                row[2] = "";
                row[3] = "";
                row[4] = "";
                row[5] = "";
                row[6] = "";
                row[7] = rowCount + i + 1;
                dataC.dTable.Rows.Add(row);
            }
        }

        public static void numIndex()
        {
            // Committing first removes rows marked by Delete, so the loop numbers only surviving
            // rows, 1 to n, in both ID columns.
            dataC.dTable.AcceptChanges();
            for (int i = 0; i < dataC.dTable.Rows.Count; i++)
            {
                DataRow dr = dataC.dTable.Rows[i];
                dr[0] = i + 1;
                dr[7] = i + 1;
            }
        }

        /// <summary>
        /// Sets graC.countX to the index of the first row whose X is empty, scanning at most 1000
        /// rows. Running past the last row, or reading a deleted row, throws and is caught, so
        /// countX becomes that index; if all 1000 rows have an X, countX is -1. Example: X values
        /// "1", "2", "" give countX 2, and rows after the first empty X are ignored by the loops
        /// here that use countX.
        /// </summary>
        public static void xLen()
        {
            object column;

            for (int i = 0; i < 1000; i++)
            {
                try
                {

                    column = dTable.Rows[i][1];
                    if (column.ToString() == "")
                    {
                        graC.countX = i;
                        return;
                    }
                }
                catch
                {
                    graC.countX = i;
                    return;
                }
            }
            graC.countX = -1;
        }

        /// <summary>
        /// Checks every row except the last: rows with a cell that doesn't parse as a number, or
        /// with an empty X, are deleted, as are rows whose Y1 to Y4 are all empty, and surviving
        /// non-empty cells are rewritten through formatE. When graC.graphCall is set, problems only
        /// set graC.badData instead of showing message boxes.
        /// </summary>
        public static void removeXblanks()
        {
            bool valList;
            valList = true;
            bool errors;
            errors = false;
            bool blank;
            blank = false;
            object column;
            double num;

            // After committing, Delete only marks rows as deleted and leaves them in Rows, so the
            // indexes k stay stable through the loop; callers commit again afterwards to remove
            // them.
            dTable.AcceptChanges();
            // The bound Count - 2 leaves the final row unexamined.
            for (int k = 0; k <= dTable.Rows.Count - 2; k++)
            {

                DataRow dr = dTable.Rows[k];
                try
                {
                    column = dr[1];
                    if (column.ToString() != "")
                    {
                        // The parsed value is discarded; the call only tests that the cell
                        // converts, and a failure jumps to the catch below. X2 in column 6 is
                        // tested the same way.
                        num = Convert.ToDouble(column);
                    }
                    else
                    {
                        // An empty X makes the row invalid even when every Y parses.
                        valList = false;
                    }

                    column = dr[2];
                    if (column.ToString() != "")
                    {
                        num = Convert.ToDouble(column);
                    }

                    column = dr[3];
                    if (column.ToString() != "")
                    {
                        num = Convert.ToDouble(column);
                    }

                    column = dr[4];
                    if (column.ToString() != "")
                    {
                        num = Convert.ToDouble(column);
                    }

                    column = dr[5];
                    if (column.ToString() != "")
                    {
                        num = Convert.ToDouble(column);
                    }

                    column = dr[6];
                    if (column.ToString() != "")
                    {
                        num = Convert.ToDouble(column);
                    }
                }
                catch { valList = false; }

                // Only invalid rows with a non-empty X count as errors for the message; empty-X
                // rows vanish silently. valList is reset because it carries over to the next row.
                if (!valList)
                {
                    column = dr[1];
                    if (column.ToString() != "")
                    {
                        errors = true;
                    }
                    dr.Delete();
                    valList = true;
                }
                else
                {
                    // Only Y1 to Y4 are checked, so a row with X and X2 but no Y value is removed.
                    if (dr[2].ToString() == "" && dr[3].ToString() == "" && dr[4].ToString() == "" && dr[5].ToString() == "")
                    {
                        blank = true;
                        dr.Delete();
                        continue;
                    }
                    else
                    {
                        column = dr[1];
                        if (column.ToString() != "")
                        {
                            // formatE normalises the text, e.g. 3.14159265358979 becomes
                            // 3.14159265 and 1234567890 becomes 1.234568E+09 under a culture using
                            // "." as decimal separator.
                            dr[1] = formatE(column.ToString());
                        }

                        column = dr[2];
                        if (column.ToString() != "")
                        {
                            dr[2] = formatE(column.ToString());
                        }

                        column = dr[3];
                        if (column.ToString() != "")
                        {
                            dr[3] = formatE(column.ToString());
                        }

                        column = dr[4];
                        if (column.ToString() != "")
                        {
                            dr[4] = formatE(column.ToString());
                        }

                        column = dr[5];
                        if (column.ToString() != "")
                        {
                            dr[5] = formatE(column.ToString());
                        }

                        column = dr[6];
                        if (column.ToString() != "")
                        {
                            dr[6] = formatE(column.ToString());
                        }
                    }
                }
            }

            // graphCall selects a silent mode: the caller sets it before calling, and it is
            // cleared at the end, so the next call shows messages again.
            if (!graC.graphCall)
            {
                if (errors)
                {
                    MessageBox.Show("Bad data rows deleted.", "Data Entry Error!");
                }
                if (blank)
                {
                    MessageBox.Show("Missing both Y1 & Y2 values. Rows deleted.", "Data Entry Error!");
                }
            }
            else
            {
                if (errors | blank)
                {
                    graC.badData = true;
                }
            }
            graC.graphCall = false;
        }

        public static string formatE(string s)
        {
            double xx;
            int ind;
            xx = 0;
            xx = Convert.ToDouble(s);
            ind = 0;
            if ((Math.Abs(xx) > 100000000 | Math.Abs(xx) < 0.00000001) & xx != 0)
            {
                // The standard "E" format gives six decimals and a three-digit exponent, e.g.
                // 1.234568E+009 for 1234567890; removing the character right after the exponent
                // sign yields 1.234568E+09.
                s = xx.ToString("E");
                ind = s.IndexOf("E");
                s = s.Substring(0, ind + 2) +
                s.Substring(ind + 3, 2);
            }
            else
            {
                s = xx.ToString("G");
                int ind2 = s.IndexOf(".");
                int l = s.Length;
                // ind2 is the position of the decimal point, so rounding to 9 - ind2 decimals caps
                // the length: 12345.6789012 has ind2 5 and becomes 12345.6789. A leading minus
                // sign counts in ind2, and "G" text without a point is left as it is.
                if (ind2 != -1 && l > 8)
                {
                    xx = Math.Round(xx, 9 - ind2);
                    s = xx.ToString("G");
                }
            }
            return s;
        }

        /// <summary>
        /// Parses s, renders it in general form, then passes that text through formatE, so the
        /// result follows formatE's rules.
        /// </summary>
        public static string formatGE(string s)
        {
            double xx = 0;
            xx = Convert.ToDouble(s);
            string s2 = xx.ToString("G");
            s2 = formatE(s2);
            return s2;
        }

        /// <summary>
        /// Normalises a numeric string through general form while keeping the empty string as a
        /// missing value; non-numeric text throws.
        /// </summary>
        public static string formatGG(string s)
        {
            string s2 = "";
            double xx = 0;
            if (s != "")
            {
                xx = Convert.ToDouble(s);
                s2 = xx.ToString("G");
            }
            return s2;
        }

        public static void sortData()
        {
            DataRow dr1;
            DataRow dr2;
            bool valList;
            valList = false;

                xLen();
                while (!valList)
                {
                    valList = true;
                    for (int i = 0; i < graC.countX - 1; i++)
                    {
                        dr1 = dTable.Rows[i];
                        dr2 = dTable.Rows[i + 1];
                        // xLen already stops countX at the first empty X, so this break only
                        // guards that the pair's second row has an X.
                        if (dr2[1].ToString() == "")
                        {
                            break;
                        }
                        // dr3 is a scratch row that is never added to the table; it only holds the
                        // six values during the swap.
                        DataRow dr3 = dTable.NewRow();
                        if (Convert.ToDouble(dr1[1]) > Convert.ToDouble(dr2[1]))
                        {
                            //swap the rows
                            valList = false;
                            for (int m = 1; m <= 6; m++)
                            {
                                dr3[m] = dr1[m];
                            }
                            for (int m = 1; m <= 6; m++)
                            {
                                dr1[m] = dr2[m];
                            }
                            for (int m = 1; m <= 6; m++)
                            {
                                dr2[m] = dr3[m];
                            }
                        }
                    }
                }
        }

        public static void clearTable()
        {
            // Clear removes every row, so the removeXblanks call runs on an empty table, where its
            // loop does nothing but graC.graphCall is still reset to false.
            dTable.Clear();
            dTable.AcceptChanges();
            removeXblanks();
            dTable.AcceptChanges();
        }

        /// <summary>
        /// Writes the text format that loadDataVIN reads through its v4.0 branch: the header line,
        /// five lines per row (X, Y1, Y2, Y3, Y4) for the first countX rows, a line of eight
        /// asterisks, then the settings in the order loadDataVIN reads them. X2 and the ID columns
        /// are not written. Graph types go through convTypeP_D, so convTypeD_P restores them on
        /// load.
        /// </summary>
        public static void saveData(string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                sw.WriteLine("Dalrovik Graph v4.0");
                int i = 0;
                xLen();
                while (i < graC.countX)
                {
                    DataRow dr = dTable.Rows[i];
                    sw.WriteLine(dr[1].ToString());
                    sw.WriteLine(dr[2].ToString());
                    sw.WriteLine(dr[3].ToString());
                    sw.WriteLine(dr[4].ToString());
                    sw.WriteLine(dr[5].ToString());
                    i++;
                }
                sw.WriteLine("********");
                sw.WriteLine(graC.Yaxis);
                sw.WriteLine(graC.Xaxis);
                sw.WriteLine(graC.Title);
                sw.WriteLine(graC.YmaxS);
                sw.WriteLine(graC.YminS);
                sw.WriteLine(graC.XmaxS);
                sw.WriteLine(graC.XminS);
                for (int j = 0; j < 4; j++)
                {
                    sw.WriteLine(convTypeP_D(graC.graphType[j]));
                }
                sw.WriteLine(graC.Xgrid.ToString());
                sw.WriteLine(graC.Ygrid.ToString());
                sw.WriteLine(graC.selY.ToString());
                sw.WriteLine(graC.interpX.ToString());
                sw.Close();
            }
        }

        /// <summary>
        /// Maps internal graph types 1 to 8 to the codes written to files; convTypeD_P is the
        /// inverse for these eight values. Any other value gives "ERROR", which convTypeD_P reads
        /// back as 1.
        /// </summary>
        public static string convTypeP_D(int p)
        {
            switch (p)
            {
                case 1:
                    return "5";
                case 2:
                    return "6";
                case 3:
                    return "17";                    
                case 4:
                    return "8";
                case 5:
                    return "7";
                case 6:
                    return "18";
                case 7:
                    return "24";
                case 8:
                    return "22";
            }
            return "ERROR";
        }

        /// <summary>
        /// Writes the multi-graph layout that loadDataGRA reads: a graph count of 4, one block per
        /// series, then an axis and label footer. Each block lists countX + 5 points, the countX
        /// real "X Y" pairs followed by five pairs of the empty marker, then fifteen setting lines.
        /// setType splits the graph type into a type line and a fit code, so loadDataGRA can
        /// rebuild it.
        /// </summary>
        public static void saveGRA(string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                // Marks a missing value; loadDataGRA turns any value ending in E+4932 back into an
                // empty cell.
                string emptyCell = "1E+4932";
                string s = "";
                int Ttype = 0;
                int FitCode = 0;
                int FitEx = 1;
                int k = 0;
                sw.WriteLine("4");
                for (int i = 0; i < 4; i++)
                {
                    setType (ref Ttype, ref FitCode, ref FitEx, i);
                    int j = 0;
				    // countX is recomputed for each series, but the table doesn't change between
				    // iterations, so every block has the same point count.
				    xLen();
				    // The declared count includes the five padding pairs written after the data.
				    sw.WriteLine((graC.countX+5).ToString());
				    k = i + 1;
                    sw.WriteLine((k).ToString());
                    while (j < graC.countX)
                    {
                        DataRow dr = dTable.Rows[j];
                        if (dr[i + 2].ToString() == "")
                        {
                            s = emptyCell;
                        }
                        else
                        {
                            s = dr[i + 2].ToString();
                        }
                        // X is written even when the Y is empty, so every block has one line per
                        // row and loadDataGRA can merge the series back onto the same X values.
                        sw.WriteLine(dr[1].ToString() + " " + s);
                        j++;
                    }
                    j = 2;
                    while (j <= 6)
                    {
                        sw.WriteLine(emptyCell + " " + emptyCell);
                        j++;
                    }
                    // Fifteen setting lines follow the points: loadDataGRA skips two, reads the
                    // type, skips two, reads the fit code, then skips nine, so this count and
                    // order must stay in step with it.
                    sw.WriteLine("0");
                    sw.WriteLine("0");
                    sw.WriteLine(Ttype.ToString());
                    sw.WriteLine();
                    // loadDataGRA reads the Ttype line above as j, a graph type it uses only when
                    // the fit code is below 6. It skips the blank line and FitEx, and reads the fit
                    // code after them.
                    sw.WriteLine(FitEx.ToString());
                    sw.WriteLine(FitCode.ToString());
                    // Seven zeros here plus the 4 and 6 below make the nine lines loadDataGRA
                    // skips after the fit code.
                    j = 2;
                    while (j <= 8)
                    {
                        sw.WriteLine("0");
                        j++;
                    }
                    sw.WriteLine("4");
                    sw.WriteLine("6");
                }
                // Footer: the four range strings, then ten lines loadDataGRA skips (eight fixed
                // values, the point count and a 1), then ticks and grid counts.
                sw.WriteLine(graC.XmaxS);
                sw.WriteLine(graC.XminS);
                sw.WriteLine(graC.YmaxS);
                sw.WriteLine(graC.YminS);
                sw.WriteLine("0");
                sw.WriteLine("0");
                sw.WriteLine("1");
                sw.WriteLine("1");
                sw.WriteLine("0");
                sw.WriteLine("0");
                sw.WriteLine("1");
                sw.WriteLine("1");
                sw.WriteLine((graC.countX+5).ToString());
                sw.WriteLine("1");
                sw.WriteLine(graC.Xtick.ToString());
                // Grid lines are saved as a count per major tick using integer division, e.g.
                // Xgrid 10 with Xtick 2 writes 5, and loadDataGRA multiplies back to 10. Xtick and
                // Ytick must be non-zero, since integer division by zero throws.
                sw.WriteLine(System.Convert.ToString(graC.Xgrid/graC.Xtick));
                sw.WriteLine(graC.Ytick.ToString());
                sw.WriteLine(System.Convert.ToString(graC.Ygrid/graC.Ytick));
                // These two ticks and the next four lines are the six lines loadDataGRA skips
                // before the title; reaching their end makes it set graC.selY to 1.
                sw.WriteLine(graC.Xtick.ToString());
                sw.WriteLine(graC.Ytick.ToString());
                sw.WriteLine("1");
                sw.WriteLine("0");
                sw.WriteLine("0");
                sw.WriteLine("0");
                // Each label is followed by two empty lines, which loadDataGRA skips.
                sw.WriteLine(graC.Title);
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine(graC.Xaxis);
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine(graC.Yaxis);
                sw.WriteLine("");
                sw.WriteLine("");
                sw.Close();
            }
            // Invalidate only requests a repaint of the form; it doesn't paint immediately.
            graC.frm1.Invalidate();
        }

        /// <summary>
        /// Splits the graph type of series b into the file's type line and fit code. Types below 6
        /// are written as themselves and types 6 to 8 as 3, with FitEx 0 when the written type is
        /// 3. FitCode is 1, 2, 8 or 6 for types 3, 6, 7 and 8, and 0 otherwise. Example: type 7
        /// gives Ttype 3 and FitCode 8, and loadDataGRA maps fit code 8 back to 7.
        /// </summary>
        static void setType(ref int Ttype, ref int FitCode, ref int FitEx, int b)
        {
            int type = graC.graphType[b];
            if (type < 6) { Ttype = type; }
            else { Ttype = 3; }
            if (Ttype == 3) { FitEx = 0; } else { FitEx = 1; }
            if (type == 3) { FitCode = 1; return; }
            if (type == 6) { FitCode = 2; return; }
            if (type == 7) { FitCode = 8; return; }
            if (type == 8) { FitCode = 6; return; }            
            FitCode = 0;
        }

        /// <summary>
        /// Dispatches on the three characters after the last dot, compared case-insensitively: VIN
        /// goes to loadDataVIN, GRA to loadDataGRA, anything else does nothing. A shorter extension
        /// makes Substring throw, which the catch turns into a silent return.
        /// </summary>
        public static void loadData(string fileName)
        {
            try
            {
                if (fileName.Substring(fileName.LastIndexOf(".") + 1, 3).ToUpper() == "VIN") { loadDataVIN(fileName); }
                else if (fileName.Substring(fileName.LastIndexOf(".") + 1, 3).ToUpper() == "GRA") { loadDataGRA(fileName); }
                else { return; }
            }
            catch { return; }
        }

        /// <summary>
        /// Reads the line format written by saveData plus two older layouts. The first line selects
        /// the layout: the v4.0 header means four Y values per row, the v3.0 header two, and no
        /// header means that line is already the first X, with one Y per row. Rows run until end of
        /// file or a line of eight asterisks, then settings follow in a fixed order, each read only
        /// if the previous one was present. Any exception ends loading silently with what was read
        /// so far.
        /// </summary>
        public static void loadDataVIN(string fileName)
        {
            string ss;
            ss = " ";
            DataRow dr;
            int j = 1;
            try
            {
                // Resets graC settings and empties the table first, so a failed load leaves the
                // reset settings plus whatever rows were read.
                graC.resetgraC();
                clearTable();
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (true)
                    {
                        dr = dTable.NewRow();
                        ss = sr.ReadLine();
                        if (ss == null || ss == "********") { break; }
                        if (j == 1)
                        {
                            if (ss == "Dalrovik Graph v4.0")
                            {
                                graC.v16 = false;
                                graC.v30 = false;
                                ss = sr.ReadLine();
                                if (ss == null || ss == "********") { break; }
                            }
                            else if (ss == "Dalrovik Graph v3.0")
                            {
                                graC.v16 = false;
                                graC.v30 = true;
                                ss = sr.ReadLine();
                                if (ss == null || ss == "********") { break; }
                            }
                            else
                            {                                
                                graC.v16 = true;
                                graC.v30 = false;
                            }
                        }
                        // X2 keeps a copy of the X text as loaded.
                        dr["X"] = ss;
                        dr["X2"] = ss;
                        ss = sr.ReadLine();
                        if (ss == null || ss == "********") { break; }
                        dr["Y1"] = ss;
                        if (graC.v16 == true)
                        {
                            dr["Y2"] = ""; dr["Y3"] = ""; dr["Y4"] = "";
                        }
                        else if (graC.v30 == true)
                        {
                            ss = sr.ReadLine();
                            if (ss == null || ss == "********") { break; }
                            dr["Y2"] = ss; dr["Y3"] = ""; dr["Y4"] = "";
                        }
                        else
                        {
                            ss = sr.ReadLine();
                            if (ss == null || ss == "********") { break; }
                            dr["Y2"] = ss;
                            ss = sr.ReadLine();
                            if (ss == null || ss == "********") { break; }
                            dr["Y3"] = ss;
                            ss = sr.ReadLine();
                            if (ss == null || ss == "********") { break; }
                            dr["Y4"] = ss;
                        }
                        // IDs number rows from 1 in read order; the string is converted to the
                        // Int32 column type on assignment.
                        dr["ID"] = j.ToString();
                        dr["ID2"] = j.ToString();
                        dTable.Rows.Add(dr);
                        j = j + 1;
                    }

                    if ((ss = sr.ReadLine()) != null)
                    {
                        graC.Yaxis = ss;

                        if ((ss = sr.ReadLine()) != null)
                        {
                            graC.Xaxis = ss;

                            if ((ss = sr.ReadLine()) != null)
                            {
                                graC.Title = ss;

                                if ((ss = sr.ReadLine()) != null)
                                {
                                    graC.YmaxS = ss;

                                    if ((ss = sr.ReadLine()) != null)
                                    {
                                        graC.YminS = ss;

                                        if ((ss = sr.ReadLine()) != null)
                                        {
                                            graC.XmaxS = ss;

                                            if ((ss = sr.ReadLine()) != null)
                                            {
                                                graC.XminS = ss;

                                                if ((ss = sr.ReadLine()) != null)
                                                {
                                                    // Older layouts store the type as a plain number,
                                                    // while v4.0 stores the file code that convTypeD_P
                                                    // maps back; only v4.0 stores the types of series 2
                                                    // to 4 here.
                                                    if (graC.v16 || graC.v30) { graC.graphType[0] = Convert.ToInt32(ss); }
                                                    else { graC.graphType[0] = convTypeD_P(ss); }                                                    
                                                    if (graC.v16 == false && graC.v30 == false)
                                                    {
                                                        for (int i = 1; i < 4; i++)
                                                        {
                                                            if ((ss = sr.ReadLine()) == null) { break; }
                                                            graC.graphType[i] = convTypeD_P(ss);
                                                        }
                                                    }

                                                    if ((ss = sr.ReadLine()) != null)
                                                    {
                                                        graC.Xgrid = Convert.ToInt32(ss);

                                                        if ((ss = sr.ReadLine()) != null)
                                                        {
                                                            graC.Ygrid = Convert.ToInt32(ss);

                                                            // Older layouts keep the second series' type after
                                                            // the grid counts instead.
                                                            if (graC.v16 || graC.v30)
                                                            {
                                                                if ((ss = sr.ReadLine()) != null)
                                                                {
                                                                    graC.graphType[1] = Convert.ToInt32(ss);
                                                                }
                                                            }

                                                            if ((ss = sr.ReadLine()) != null)
                                                            {
                                                                graC.selY = Convert.ToInt32(ss);

                                                                if ((ss = sr.ReadLine()) != null)
                                                                {
                                                                    // Parsing uses the current culture; a value that
                                                                    // fails to parse throws and ends the load through
                                                                    // the catch below.
                                                                    graC.interpX = Convert.ToDouble(ss);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception)
            {
            }
            // Outside the try, so five blank rows are appended even after a failed read.
            addCells(5);
        }

        /// <summary>
        /// Inverse of convTypeP_D for its eight codes; any other text falls back to 1.
        /// </summary>
        public static int convTypeD_P(string D)
        {
            switch (D)
            {
                case "5":
                    return 1;
                case "6":
                    return 2;
                case "17":
                    return 3;
                case "8":
                    return 4;
                case "7":
                    return 5;
                case "18":
                    return 6;
                case "24":
                    return 7;
                case "22":
                    return 8;
            }
            return 1;
        }

        /// <summary>
        /// Reads the multi-graph layout written by saveGRA. Each of the first four graphs fills one
        /// Y column, and points are merged onto rows by X, so series sharing an X value share a
        /// row; later graphs are read past and ignored. Graph types are rebuilt from each block's
        /// type line and fit code, and the footer sets ranges, ticks, grid counts and labels. Parse
        /// errors end reading silently; afterwards blank rows are appended, IDs renumbered and the
        /// chart redrawn.
        /// </summary>
        public static void loadDataGRA(string fileName)
        {
            string s;
            string s2;
            s = " ";
            s2 = " ";
            DataRow dr;

            //reset everything to default
            graC.resetgraC();
            clearTable();
            dTable.AcceptChanges();
            try
            {
                using (StreamReader sr = new StreamReader(fileName))
                {

                    // Used only when the file is empty; then the first read in the loop returns
                    // null and the loop ends.
                    int numGraphs = 100;
                    int n;
                    int[] F = new int[4];
                    int i = 1;
                    int j = 1;
                    int FitCode = 0;
                    int k = 0;
                    bool rowFound = false;
                    // xN counts rows added in this load; the table was cleared, so rows 0 to xN -
                    // 1 are the only ones searched for a matching X.
                    int xN = 0;

                    if ((s = sr.ReadLine()) != null)
                    {
                        numGraphs = Convert.ToInt32(s);
                    }

                    while (i <= numGraphs)
                    {
                        if ((s = sr.ReadLine()) == null) { break; }
                        n = Convert.ToInt32(s);	//number of rows for graph i

                        if (i == 1 || i == 2 || i == 3 || i == 4)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            F[i - 1] = Convert.ToInt32(s);
                        }
                        else
                        {
                            // For graphs past the fourth, two lines are skipped here and n - 1
                            // below, the same n + 1 lines the first four read as series number
                            // plus n points.
                            for (int ii = 0; ii < 2; ii++)
                            {
                                if ((s = sr.ReadLine()) == null) { break; }
                                s = "";
                            }
                            if (s == null) { break; }
                        }

                        //get all the data rows

                        if (i <= 4)
                        {
                            for (int ii = 0; ii < n; ii++)
                            {
                                if ((s = sr.ReadLine()) == null) { break; }
                                // Each point line holds X and Y; X is the text before the first
                                // space after trimming. A line without a space makes Substring
                                // throw, which ends the load through the outer catch.
                                s = s.Trim();
                                k = s.IndexOf(" ");
                                s2 = s.Substring(0, k);
                                s = s.Substring(k, s.Length - k).Trim();
                                //remove data of 1e+4932
                                k = s2.IndexOf("E");
                                if (k != -1)
                                {
                                    if (s2.Substring(k, s2.Length - k) == "E+4932") { s2 = ""; }
                                }
                                k = s.IndexOf("E");
                                if (k != -1)
                                {
                                    if (s.Substring(k, s.Length - k) == "E+4932") { s = ""; }
                                }

                                // Looks for an existing row with the same X: numerically when both
                                // are non-empty, so 2 and 2.0 match, otherwise by exact text, so
                                // an empty X matches only an empty X. A match puts Y into column i
                                // + 1, Y1 for the first graph through Y4 for the fourth.
                                rowFound = false;
                                for (int jj = 0; jj < xN; jj++)
                                {
                                    dr = dTable.Rows[jj];
                                    if (s2 != "" && dr[1].ToString() != "")
                                    {
                                        if (Convert.ToDouble(dr[1].ToString()) != Convert.ToDouble(s2))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            dr[i + 1] = formatGG(s);
                                            rowFound = true;
                                            break;
                                        }
                                    }
                                    else if (dr[1].ToString() == s2)
                                    {
                                        dr[i + 1] = formatGG(s);
                                        rowFound = true;
                                        break;
                                    }
                                }

                                // No match starts a new row with X, its copy in X2, empty Y
                                // columns and this graph's Y. Example: graph 1 with points "1 5"
                                // and "2 6", then graph 2 with "2 7", gives rows (1, Y1 5) and (2,
                                // Y1 6, Y2 7).
                                if (!rowFound)
                                {
                                    dr = dTable.NewRow();
                                    dr[1] = formatGG(s2);
                                    dr[6] = dr[1];
                                    for (int jj = 2; jj <= 5; jj++) { dr[jj] = ""; }
                                    dr[i + 1] = formatGG(s);
                                    dTable.Rows.Add(dr);
                                    xN++;
                                }
                            }
                        }
                        else
                        {
                            for (int ii = 0; ii < n - 1; ii++)
                            {
                                if ((s = sr.ReadLine()) == null) { break; }
                            }
                            if (s == null) { break; }
                        }

                        // Per-block settings after the points: two skipped lines, the type line,
                        // two more skipped lines, the fit code, then nine skipped lines, matching
                        // the fifteen lines saveGRA writes.
                        for (int ii = 0; ii < 2; ii++)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            s = "";
                        }
                        if (s == null) { break; }

                        if (i == 1 || i == 2 || i == 3 || i == 4)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            j = Convert.ToInt32(s);
                        }
                        else
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            s = "";
                        }
                        //2 unused fields
                        for (int ii = 0; ii < 2; ii++)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                        }
                        if (s == null) { break; }

                        if (i == 1 || i == 2 || i == 3 || i == 4)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            FitCode = Convert.ToInt32(s);
                        }
                        else
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                            s = "";
                        }

                        for (int ii = 0; ii < 9; ii++)
                        {
                            if ((s = sr.ReadLine()) == null) { break; }
                        }
                        if (s == null) { break; }

                        if (i == 1 || i == 2 || i == 3 || i == 4)
                        {
                            if (FitCode < 6)
                            {
                                graC.graphType[i - 1] = j;
                            }
                            if (FitCode != 0)
                            {
                                if (FitCode == 2) { graC.graphType[i - 1] = 6; }
                                else if (FitCode == 8) { graC.graphType[i - 1] = 7; }
                                else if (FitCode == 6) { graC.graphType[i - 1] = 8; }
                                else { graC.graphType[i - 1] = 3; }
                            }
                        }
                        i++;
                    }


                    //remaining footer items
                    if ((s = sr.ReadLine()) != null)
                    {
                        // Ranges are normalised through formatGE, which throws on non-numeric
                        // text.
                        graC.XmaxS = formatGE(s);
                        if ((s = sr.ReadLine()) != null)
                        {
                            graC.XminS = formatGE(s);
                            if ((s = sr.ReadLine()) != null)
                            {
                                graC.YmaxS = formatGE(s);
                                if ((s = sr.ReadLine()) != null)
                                {
                                    graC.YminS = formatGE(s);
                                    // Skips the ten lines saveGRA writes between the ranges and
                                    // the tick values.
                                    for (int ii = 0; ii < 10; ii++)
                                    {
                                        if ((s = sr.ReadLine()) == null) { break; }
                                        s = "";
                                    }
                                    if ((s = sr.ReadLine()) != null)
                                    {
                                        graC.Xtick = Convert.ToInt32(s);
                                        if ((s = sr.ReadLine()) != null)
                                        {
                                            // The file stores grid lines per major tick, so the
                                            // grid count is count times tick, e.g. 5 times 2 gives
                                            // 10; a product above 40 falls back to one grid line
                                            // per tick.
                                            k = Convert.ToInt32(s) * graC.Xtick;
                                            if (k > 40) { k = graC.Xtick; }
                                            graC.Xgrid = k;
                                            if ((s = sr.ReadLine()) != null)
                                            {
                                                graC.Ytick = Convert.ToInt32(s);
                                                if ((s = sr.ReadLine()) != null)
                                                {
                                                    k = Convert.ToInt32(s) * graC.Ytick;
                                                    if (k > 40) { k = graC.Ytick; }
                                                    graC.Ygrid = k;
                                                    // Skips six lines; if all were present graC.selY
                                                    // becomes 1 and the title is read next.
                                                    for (int ii = 0; ii < 6; ii++)
                                                    {
                                                        if ((s = sr.ReadLine()) == null) { break; }
                                                        s = "";
                                                    }
                                                    if (s != null) { graC.selY = 1; }
                                                    if (s != null && (s = sr.ReadLine()) != null)
                                                    {
                                                        graC.Title = s;
                                                        for (int ii = 0; ii < 2; ii++)
                                                        {
                                                            if ((s = sr.ReadLine()) == null) { break; }
                                                            s = "";
                                                        }
                                                        if ((s = sr.ReadLine()) != null)
                                                        {
                                                            graC.Xaxis = s;
                                                            for (int ii = 0; ii < 2; ii++)
                                                            {
                                                                if ((s = sr.ReadLine()) == null) { break; }
                                                                s = "";
                                                            }
                                                            if ((s = sr.ReadLine()) != null)
                                                            {
                                                                graC.Yaxis = s;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    sr.Close();
                }
            }
            catch (Exception)
            {
            }
            // These run even when reading failed; setDrawGraph is outside the catch, so a range
            // string that doesn't parse throws out of this method.
            addCells(4);
            numIndex();
            setDrawGraph();
        }

        /// <summary>
        /// Renders xx with exactly d decimals by padding the default text with zeros or truncating
        /// it, rounding only when d is 0. Examples: 2.5 with d 3 gives 2.500, 7 with d 2 gives
        /// 7.00, 3.14159 with d 2 gives 3.14. The digit count k is taken from the text after a "."
        /// in the current culture's output.
        /// </summary>
        public static string setFormat(double xx, int d)
        {
            string s = xx.ToString();
            int i = s.IndexOf(".");
            int l = s.Length;
            int k = l - i - 1;
            if (i == -1)
            {
                k = 0;
            }
            if (d == 0)
            {
                xx = Math.Round(xx, 0);
                return xx.ToString();
            }
            else
            {
                if (k < d)
                {
                    string tempS = "";
                    if (k == 0)
                    {
                        tempS = ".";
                    }
                    for (int j = 1; j <= d - k; j++)
                    {
                        tempS = tempS + "0";
                    }
                    return s + tempS;
                }
                else
                {
                    if (d > 0)
                    {
                        return s.Substring(0, i + d + 1);
                    }
                    else { return s; }
                }
            }
        }

        /// <summary>
        /// Redraws the whole chart into bMap: parses the four range strings into Xmin, Xmax, Ymin
        /// and Ymax, paints labels, grid and major tick lines, then draws each of the four series'
        /// points, lines or fitted curve. It also sets graC.Xtick and graC.Ytick from the grid
        /// counts and can switch a failing log or power fit back to type 3, setting graC.rePaint.
        /// </summary>
        public static void setDrawGraph()
        {
            int i;
            int j;
            int k;
            int l;
            bool Yexp;
            bool Xexp;
            bool yAxis;
            j = 0;
            k = 0;
            l = 0;
            i = 0;
            Yexp = false;
            Xexp = false;
            yAxis = false;
            // A range string that doesn't parse throws here, before the bitmap is touched.
            Xmax = Convert.ToDouble(graC.XmaxS);
            Xmin = Convert.ToDouble(graC.XminS);
            Ymax = Convert.ToDouble(graC.YmaxS);
            Ymin = Convert.ToDouble(graC.YminS);
            // A bound written with an exponent switches that axis's tick labels to scaleV's short
            // exponent form.
            l = graC.XmaxS.IndexOf("E");
            k = graC.XmaxS.IndexOf("e");
            if (l != -1 || k != -1) { Xexp = true; }
            else
            {
                l = graC.XminS.IndexOf("E");
                k = graC.XminS.IndexOf("e");
                if (l != -1 || k != -1) { Xexp = true; }
            }
            l = graC.YmaxS.IndexOf("E");
            k = graC.YmaxS.IndexOf("e");
            if (l != -1 || k != -1) { Yexp = true; }
            else
            {
                l = graC.YminS.IndexOf("E");
                k = graC.YminS.IndexOf("e");
                if (l != -1 || k != -1) { Yexp = true; }
            }
            string ss;
            double d;
            Graphics g = Graphics.FromImage(bMap);
            SolidBrush br = new SolidBrush(Color.White);
            // The white fill erases the previous chart, since the same bitmap is reused for every
            // draw.
            g.FillRectangle(br, 0, 0, 240, 268);
            br.Dispose();
            //font
            Font FontT = new Font("Arial", 8, FontStyle.Bold);
            Font FontR = new Font("Arial", 8, FontStyle.Regular);
            SolidBrush b = new SolidBrush(Color.Black);
            //Title
            g.DrawString(graC.Title, FontT, b, 135 - (12 * graC.Title.Length) / 4, 2);
            //Yaxis
            if (graC.Yaxis.Length < 13) { j = 40 - (3 * graC.Yaxis.Length); }
            else { j = 4; }
            // j from the lines above: a Y label under 13 characters starts at 40 minus 3 pixels
            // per character, e.g. 5 characters start at 25; longer labels start at 4.
            g.DrawString(graC.Yaxis, FontT, b, j, 18);
            //Xaxis		
            g.DrawString(graC.Xaxis, FontT, b, 135 - (11 * graC.Xaxis.Length) / 4, 251);
            Pen p = new Pen(Color.Black);
            Pen p2 = new Pen(Color.Aqua);
            // Decimal places for X tick labels come from the longer bound string, as the digits
            // after its point: XmaxS 10.25 and XminS 0 give 2; no point gives 0.
            k = graC.XmaxS.Length;
            j = graC.XminS.Length;
            if (k < j)
            {
                k = j;
                l = graC.XminS.IndexOf(".");
            }
            else
            {
                l = graC.XmaxS.IndexOf(".");
            }
            if (l != -1)
            {
                i = k - l - 1;
            }
            else
            {
                i = 0;
            }
            j = graC.Ygrid;
            // Ygrid - 1 horizontal and Xgrid - 1 vertical light lines split the 200-pixel height
            // and 190-pixel width with integer division; a count of 0 or 1 draws none.
            for (int tT = 1; tT < j; tT++) { g.DrawLine(p2, 40, 34 + (tT * 200) / j, 230, 34 + (tT * 200) / j); }
            j = graC.Xgrid;
            for (int tT = 1; tT < j; tT++) { g.DrawLine(p2, 40 + (tT * 190) / j, 34, 40 + (tT * 190) / j, 234); }
            // The X grid count picks the number of major divisions with black tick lines and
            // labels: 2 for the counts listed here, 3 and 4 for the next two lists, each dividing
            // the grid evenly. Other counts draw no interior ticks and leave graC.Xtick unchanged.
            // Example: Xgrid 10 gives one tick at x 135 labelled with the range midpoint.
            if (j == 2 || j == 10 || j == 14 || j == 22 || j == 26 || j == 34 || j == 38)
            {
                graC.Xtick = 2;
                g.DrawLine(p, 135, 34, 135, 237);
                d = Xmin + (Xmax - Xmin) / 2;
                if (Xexp) { ss = scaleV(d, yAxis); }
                else if (d != 0) { ss = setFormat(d, i); }
                else { ss = "0"; }
                // Label positions subtract an estimated half width from the tick position, about
                // 3.5 pixels per character here.
                g.DrawString(ss, FontR, b, 138 - 7 * ss.Length / 2, 238);
            }
            else if (j == 3 || j == 6 || j == 9 || j == 12 || j == 15 || j == 18 || j == 21 || j == 27 || j == 30 || j == 33 || j == 36)
            {
                for (int tT = 1; tT < 3; tT++)
                {
                    graC.Xtick = 3;
                    g.DrawLine(p, 40 + (tT * 190) / 3, 34, 40 + (tT * 190) / 3, 237);
                    d = Xmin + tT * (Xmax - Xmin) / 3;
                    if (Xexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 40 + (tT * 190) / 3 - 11 * ss.Length / 5, 238);
                }
            }
            else if (j == 4 || j == 8 || j == 16 || j == 20 || j == 24 || j == 28 || j == 32 || j == 40)
            {
                for (int tT = 1; tT < 4; tT++)
                {
                    graC.Xtick = 4;
                    g.DrawLine(p, 40 + (tT * 190) / 4, 34, 40 + (tT * 190) / 4, 237);
                    d = Xmin + tT * (Xmax - Xmin) / 4;
                    if (Xexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 40 + (tT * 190) / 4 - 12 * ss.Length / 5, 238);
                }
            }

            //Ygrid
            yAxis = true;
            // Same decimal-count rule as for X, from the Y bound strings.
            k = graC.YmaxS.Length;
            j = graC.YminS.Length;
            if (k < j)
            {
                k = j;
                l = graC.YminS.IndexOf(".");
            }
            else
            {
                l = graC.YmaxS.IndexOf(".");
            }
            if (l != -1)
            {
                i = k - l - 1;
            }
            else
            {
                i = 0;
            }
            // Y divisions follow the Y grid count in the order tested: 2, 3, 5, 6, 7, 8, 9 or 10,
            // so 3 and 6 both give six divisions because 3 is not in the earlier lists. Unlisted
            // counts draw no interior ticks and leave graC.Ytick as it was. Labels run from Ymax
            // at the top down toward Ymin.
            j = graC.Ygrid;
            if (j == 2 || j == 22 || j == 26 || j == 34 || j == 38)
            {
                graC.Ytick = 2;
                g.DrawLine(p, 37, 134, 230, 134);
                d = Ymax - (Ymax - Ymin) / 2;
                if (Yexp) { ss = scaleV(d, yAxis); }
                else if (d != 0) { ss = setFormat(d, i); }
                else { ss = "0"; }
                g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 128);
            }
            else if (j == 15 || j == 33)
            {
                graC.Ytick = 3;
                for (int tT = 1; tT < 3; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 3, 230, 34 + (tT * 200) / 3);
                    d = Ymax - (tT * (Ymax - Ymin)) / 3;
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 3);
                }
            }
            else if (j == 5 || j == 10 || j == 25 || j == 35)
            {
                graC.Ytick = 5;
                for (int tT = 1; tT < 5; tT++)
                {
                    // 40 pixels is 200 / 5, the same spacing the other branches compute.
                    g.DrawLine(p, 37, 34 + (tT * 40), 230, 34 + (tT * 40));
                    d = Ymax - (tT * (Ymax - Ymin) / 5);
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 5);
                }
            }
            else if (j == 3 || j == 6 || j == 12 || j == 30 || j == 36)
            {
                graC.Ytick = 6;
                for (int tT = 1; tT < 6; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 6, 230, 34 + (tT * 200) / 6);
                    d = Ymax - (tT * (Ymax - Ymin)) / 6;
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 6);
                }
            }
            else if (j == 7 || j == 14 || j == 21 || j == 28)
            {
                graC.Ytick = 7;
                for (int tT = 1; tT < 7; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 7, 230, 34 + (tT * 200) / 7);
                    d = (Ymax - (tT * (Ymax - Ymin)) / 7);
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 7);
                }
            }
            else if (j == 4 || j == 8 || j == 16 || j == 24 || j == 32)
            {
                graC.Ytick = 8;
                for (int tT = 1; tT < 8; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 8, 230, 34 + (tT * 200) / 8);
                    d = Ymax - (tT * (Ymax - Ymin)) / 8;
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 8);
                }
            }
            else if (j == 9 || j == 18 || j == 27)
            {
                graC.Ytick = 9;
                for (int tT = 1; tT < 9; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 9, 230, 34 + (tT * 200) / 9);
                    d = Ymax - (tT * (Ymax - Ymin)) / 9;
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 9);
                }
            }
            else if (j == 20 || j == 40)
            {
                graC.Ytick = 10;
                for (int tT = 1; tT < 10; tT++)
                {
                    g.DrawLine(p, 37, 34 + (tT * 200) / 10, 230, 34 + (tT * 200) / 10);
                    d = Ymax - (tT * (Ymax - Ymin) / 10);
                    if (Yexp) { ss = scaleV(d, yAxis); }
                    else if (d != 0) { ss = setFormat(d, i); }
                    else { ss = "0"; }
                    g.DrawString(ss, FontR, b, 29 - 4 * ss.Length, 28 + (tT * 200) / 10);
                }
            }
            //add extra numbers to axis			
            g.DrawString(graC.XminS, FontR, b, 40 - 7 * graC.XminS.Length / 2, 238);
            // The four bound labels use the range strings as stored, not setFormat or scaleV, at
            // the corners of the plot area.
            g.DrawString(graC.XmaxS, FontR, b, 232 - 20 * graC.XmaxS.Length / 5, 238);
            g.DrawString(graC.YmaxS, FontR, b, 29 - 4 * graC.YmaxS.Length, 28);
            g.DrawString(graC.YminS, FontR, b, 29 - 4 * graC.YminS.Length, 228);

            //axis
            g.DrawLine(p, 40, 34, 40, 237);
            // Paired lines one pixel apart make the left and bottom axes two pixels thick; the
            // last two lines close the frame at the top and right.
            g.DrawLine(p, 39, 34, 39, 237);
            g.DrawLine(p, 37, 234, 230, 234);
            g.DrawLine(p, 37, 235, 230, 235);
            g.DrawLine(p, 37, 34, 230, 34);
            g.DrawLine(p, 230, 34, 230, 237);
            // Recounted here because only rows before the first empty X are plotted.
            xLen();
            for (int series = 0; series < 4; series++)
            {
                double vx1, vy1, vx2, vy2;
                // 1e300 marks that no point has been seen yet in this series.
                vx1 = 1e300;
                vy1 = 1e300;
                vx2 = 1e300;
                vy2 = 1e300;
                int type = graC.graphType[series];
                for (i = 0; i < graC.countX; i++)
                {
                    DataRow dr = dTable.Rows[i];

                    // Rows missing this series' Y are skipped, and vx1 and vy1 keep the previous
                    // point, so no segment is drawn for them and the next real point joins the
                    // last one.
                    if (dr[1].ToString() != "" && dr[series + 2].ToString() != "")
                    {
                        vx1 = Convert.ToDouble(dr[1]);
                        vy1 = Convert.ToDouble(dr[series + 2]);
                        // Types 2 and 5 draw bars and the others circles; types 1 and 5 also join
                        // consecutive points with lines.
                        if (type == 2 || type == 5)
                        {
                            DBar(vx1, vy1, series, g);
                        }
                        else
                        {
                            DCircle(vx1, vy1, series, g);
                        }
                    }
                    // Either sentinel resets the previous point to the current one, so the first
                    // real point is never joined to the placeholder.
                    if (vx2 > 1e299 | vx1 > 1e299) { vx2 = vx1; vy2 = vy1; }
                    if ((vx2 != vx1 | vy2 != vy1) && (type == 1 | type == 5))
                    {
                        DLine(vx1, vy1, vx2, vy2, series, g);
                    }
                    vx2 = vx1; vy2 = vy1;
                }
                // Types 3, 6, 7 and 8 add a fitted straight line, quadratic, logarithmic or power
                // curve. A failed log or power fit, from non-positive values or too few points,
                // switches the series to type 3 and sets graC.rePaint.
                if (type == 3) { DFitLin(series, g); }
                else if (type == 6) { DFit2nd(series, g); }
                else if (type == 7)
                {
                    if (!DFitLog(series, g))
                    {
                        graC.graphType[series] = 3;
                        graC.rePaint = true;
                    }
                }
                else if (type == 8)
                {
                    if (!DFitPower(series, g))
                    {
                        graC.graphType[series] = 3;
                        graC.rePaint = true;
                    }
                }
            }
            // The pens and brushes in penA and brushA are shared statics and are not disposed
            // here.
            b.Dispose();
            p2.Dispose();
            p.Dispose();
            FontT.Dispose();
            FontR.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Fits y = a0 + a1 x + a2 x² to column b + 2 by least squares over rows with both X and Y,
        /// solving the 3 by 3 normal equations with Cramer's rule. dt1 to dt3 are 2 by 2 minors;
        /// det is the determinant of [[n, Sx, Sx2], [Sx, Sx2, Sx3], [Sx2, Sx3, Sx4]], and each
        /// numerator replaces one column with [Sy, Sxy, Sx2y]. Results go to graC.coA[b, 0..2],
        /// with the coefficient of determination in coA[b, 3].
        /// </summary>
        public static bool Fit2nd(int b)
        {
            xLen();
            double Sx, Sxy, Sy, Syy, Sx2, Sx3, Sx4, Sx2y;
            Sx = 0;
            Sxy = 0;
            Sy = 0;
            Syy = 0;
            Sx2 = 0;
            Sx3 = 0;
            Sx4 = 0;
            Sx2y = 0;
            double dt1, dt2, dt3, det;
            dt1 = 0;
            dt2 = 0;
            dt3 = 0;
            int kk = 0;
            for (int i = 0; i < graC.countX; i++)
            {
                DataRow dr = dTable.Rows[i];
                if (dr[1].ToString() != "" && dr[b + 2].ToString() != "")
                {
                    kk++;
                    double xi, yi;
                    xi = Convert.ToDouble(dr[1]);
                    yi = Convert.ToDouble(dr[b + 2]);

                    Sx += xi;
                    Sxy += xi * yi;
                    Syy += yi * yi;
                    Sx2 += xi * xi;
                    Sx3 += xi * xi * xi;
                    Sx4 += xi * xi * xi * xi;
                    Sy += yi;
                    Sx2y += xi * xi * yi;
                }
            }
            // At least three points are needed; with fewer the series is set to type 4 and false
            // is returned.
            if (kk > 2)
            {
                dt1 = Sx2 * Sx4 - Sx3 * Sx3;
                dt2 = Sx * Sx4 - Sx2 * Sx3;
                dt3 = Sx * Sx3 - Sx2 * Sx2;
                graC.coA[b, 0] = Sy * dt1 - Sxy * dt2 + Sx2y * dt3;
                det = kk * dt1 - Sx * dt2 + Sx2 * dt3;
                dt1 = Sxy * Sx4 - Sx3 * Sx2y;
                dt2 = Sy * Sx4 - Sx2 * Sx2y;
                dt3 = Sy * Sx3 - Sx2 * Sxy;
                graC.coA[b, 1] = kk * dt1 - Sx * dt2 + Sx2 * dt3;
                dt1 = Sx2 * Sx2y - Sxy * Sx3;
                dt2 = Sx * Sx2y - Sy * Sx3;
                dt3 = Sx * Sxy - Sy * Sx2;
                graC.coA[b, 2] = kk * dt1 - Sx * dt2 + Sx2 * dt3;
                // A zero determinant, e.g. every X equal, returns false and leaves coA holding the
                // undivided numerators.
                if (det != 0)
                {
                    graC.coA[b, 0] = graC.coA[b, 0] / det;
                    graC.coA[b, 1] = graC.coA[b, 1] / det;
                    graC.coA[b, 2] = graC.coA[b, 2] / det;
                    // (a0·Sy + a1·Sxy + a2·Sx2y - Sy²/n) / (Syy - Sy²/n); when every Y is equal
                    // the denominator is 0, giving infinity or NaN rather than an exception.
                    graC.coA[b, 3] = (graC.coA[b, 0] * Sy + graC.coA[b, 1] * Sxy + graC.coA[b, 2] * Sx2y - (Sy * Sy / kk)) / (Syy - Sy * Sy / kk);
                }
                if (det == 0)
                {
                    return false;
                }
                return true;
            }
            else
            {
                graC.graphType[b] = 4;
                return false;
            }
        }

        /// <summary>
        /// Draws the power curve y = e^a0 · x^a1 for series b as 96 segments across the X range.
        /// drawPowLog is set during the fit so FitPowerLog can flag graC.PowLogNeg on non-positive
        /// data, and it is cleared either way. X at or below 1e-12 is skipped because the logarithm
        /// needs x &gt; 0, and segments with an end outside the range are not drawn.
        /// </summary>
        public static bool DFitPower(int b, Graphics g)
        {
            graC.drawPowLog = true;
            if (FitPowerLog(b))
            {
                graC.drawPowLog = false;
                double x1 = 0;
                double y1 = 0;
                double x2 = 0;
                double y2 = 0;
                double temp = Xmin;
                // Each step spans 2 of the 190 horizontal pixels, e.g. a range of 0 to 95 gives
                // inc 1.
                double inc = (Xmax - Xmin) * 2 / 190;
                for (int ii = 0; ii <= 190; ii += 2)
                {
                    if (temp > 1e-12)
                    {
                        x1 = temp;
                        y1 = CalPower(b, x1);
                        x2 = temp + inc;
                        y2 = CalPower(b, x2);
                        if (inside(x1, y1) && inside(x2, y2))
                        {
                            g.DrawLine(penA[b], convX(x1), convY(y1), convX(x2), convY(y2));
                        }
                    }
                    temp += inc;
                }
                return true;
            }
            else
            {
                graC.drawPowLog = false;
                return false;
            }
        }

        /// <summary>
        /// exp(a0 + a1 ln X) equals e^a0 · X^a1; X must be positive.
        /// </summary>
        public static double CalPower(int b, double X)
        {
            return Math.Exp(graC.coA[b, 0] + graC.coA[b, 1] * Math.Log(X));
        }

        /// <summary>
        /// Same drawing loop as DFitPower, using CalLog's y = a0 + a1 ln x.
        /// </summary>
        public static bool DFitLog(int b, Graphics g)
        {
            graC.drawPowLog = true;
            if (FitPowerLog(b))
            {
                graC.drawPowLog = false;
                double x1 = 0;
                double y1 = 0;
                double x2 = 0;
                double y2 = 0;
                double temp = Xmin;
                double inc = (Xmax - Xmin) * 2 / 190;
                for (int ii = 0; ii <= 190; ii += 2)
                {
                    if (temp > 1e-12)
                    {
                        x1 = temp;
                        y1 = CalLog(b, x1);
                        x2 = temp + inc;
                        y2 = CalLog(b, x2);
                        if (inside(x1, y1) && inside(x2, y2))
                        {
                            g.DrawLine(penA[b], convX(x1), convY(y1), convX(x2), convY(y2));
                        }
                    }
                    temp += inc;
                }
                return true;
            }
            else
            {
                graC.drawPowLog = false;
                return false;
            }
        }

        /// <summary>
        /// Straight-line value from coA[b, 0] and coA[b, 1] as set by FitLin.
        /// </summary>
        public static double CalLin(int b, double X)
        {
            return graC.coA[b, 0] + graC.coA[b, 1] * X;
        }

        public static double CalLog(int b, double X)
        {
            return graC.coA[b, 0] + graC.coA[b, 1] * Math.Log(X);
        }

        /// <summary>
        /// Fits y against ln x (type 7) or ln y against ln x (type 8) for series b by least squares
        /// on the transformed values, storing intercept, slope and coefficient of determination in
        /// coA[b, 0], [b, 1] and [b, 3]. A used row with X ≤ 0, or for type 8 with Y ≤ 0, returns
        /// false without fitting and moves a set graC.drawPowLog to graC.PowLogNeg. Fewer than two
        /// points set the series to type 4.
        /// </summary>
        public static bool FitPowerLog(int b)
        {
            xLen();
            double Sxy, Sx, Sy, Sx2, Sy2;
            Sxy = 0;
            Sx = 0;
            Sy = 0;
            Sx2 = 0;
            Sy2 = 0;
            int kk = 0;
            bool neg = false;
            bool logLog = false;
            if (graC.graphType[b] == 8)
            {
                logLog = true;
                for (int i = 0; i < graC.countX; i++)
                {
                    DataRow dr = dTable.Rows[i];
                    if (dr[1].ToString() != "" && dr[b + 2].ToString() != "")
                    {
                        if (Convert.ToDouble(dr[1]) <= 0 | Convert.ToDouble(dr[b + 2]) <= 0)
                        {
                            neg = true;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < graC.countX; i++)
                {
                    DataRow dr = dTable.Rows[i];
                    if (dr[1].ToString() != "" && dr[b + 2].ToString() != "")
                    {
                        if (Convert.ToDouble(dr[1]) <= 0)
                        {
                            neg = true;
                        }
                    }
                }
            }
            if (neg)
            {
                if (graC.drawPowLog)
                {
                    graC.drawPowLog = false;
                    graC.PowLogNeg = true;
                }
                return false;
            }
            for (int i = 0; i < graC.countX; i++)
            {
                DataRow dr = dTable.Rows[i];
                if (dr[1].ToString() != "" && dr[b + 2].ToString() != "")
                {
                    kk++;
                    double yy, xx;
                    yy = 0.0;
                    // Math.Log is the natural logarithm; X is positive here because of the check
                    // above.
                    xx = Math.Log(Convert.ToDouble(dr[1]));
                    if (logLog)
                    {
                        yy = Math.Log(Convert.ToDouble(dr[b + 2]));
                    }
                    else
                    {
                        yy = Convert.ToDouble(dr[b + 2]);
                    }
                    Sxy += xx * yy;
                    Sx += xx;
                    Sy += yy;
                    Sx2 += xx * xx;
                    Sy2 += yy * yy;
                }
            }
            if (kk > 1)
            {
                graC.coA[b, 1] = (Sxy - Sx * Sy / kk) / (Sx2 - Sx * Sx / kk);
                graC.coA[b, 0] = (Sy / kk) - graC.coA[b, 1] * (Sx / kk);
                // The coefficient of determination is measured on the transformed values, so for
                // type 8 it describes the fit of ln y.
                graC.coA[b, 3] = (graC.coA[b, 0] * Sy + graC.coA[b, 1] * Sxy - (Sy * Sy / kk)) / (Sy2 - Sy * Sy / kk);
                return true;
            }
            else
            {
                graC.graphType[b] = 4;
                return false;
            }
        }

        /// <summary>
        /// Ordinary least squares for y = a0 + a1 x over rows with both X and Y. Example: points
        /// (1, 2), (2, 4), (3, 6) give Sx 6, Sy 12, Sxy 28, Sx2 14, Sy2 56, so slope (28 - 24) /
        /// (14 - 12) = 2, intercept 4 - 2·2 = 0, and coA[b, 3] = (0·12 + 2·28 - 48) / (56 - 48) =
        /// 1.
        /// </summary>
        public static bool FitLin(int b)
        {
            xLen();
            double Sxy, Sx, Sy, Sx2, Sy2;
            Sxy = 0;
            Sx = 0;
            Sy = 0;
            Sx2 = 0;
            Sy2 = 0;
            int kk = 0;
            for (int i = 0; i < graC.countX; i++)
            {
                DataRow dr = dTable.Rows[i];
                if (dr[1].ToString() != "" && dr[b + 2].ToString() != "")
                {
                    kk++;
                    double xx, yy;
                    xx = Convert.ToDouble(dr[1]);
                    yy = Convert.ToDouble(dr[b + 2]);
                    Sxy += xx * yy;
                    Sx += xx;
                    Sy += yy;
                    Sx2 += xx * xx;
                    Sy2 += yy * yy;
                }
            }
            // With every X equal the slope denominator is 0, and double division gives infinity or
            // NaN instead of throwing.
            if (kk > 1)
            {
                graC.coA[b, 1] = (Sxy - Sx * Sy / kk) / (Sx2 - Sx * Sx / kk);
                graC.coA[b, 0] = Sy / kk - graC.coA[b, 1] * Sx / kk;
                graC.coA[b, 3] = (graC.coA[b, 0] * Sy + graC.coA[b, 1] * Sxy - (Sy * Sy / kk)) / (Sy2 - Sy * Sy / kk);
                return true;
            }
            else
            {
                graC.graphType[b] = 4;
                return false;
            }
        }

        /// <summary>
        /// Draws the fitted quadratic as 96 segments across the X range, only where both ends fall
        /// inside the plot; nothing is drawn when Fit2nd returns false.
        /// </summary>
        public static void DFit2nd(int b, Graphics g)
        {
            double vx1, vy1, vx2, vy2;
            if (Fit2nd(b))
            {
                vx1 = 0;
                vy1 = 0;
                vx2 = 0;
                vy2 = 0;
                double temp = Xmin;
                double inc = (Xmax - Xmin) * 2 / 190;
                for (int i = 0; i <= 190; i += 2)
                {
                    vx1 = temp;
                    vy1 = Cal2nd(b, vx1);
                    vx2 = temp + inc;
                    vy2 = Cal2nd(b, vx2);
                    if (inside(vx1, vy1) && inside(vx2, vy2))
                    {
                        g.DrawLine(penA[b], convX(vx1), convY(vy1), convX(vx2), convY(vy2));
                    }
                    temp += inc;
                }
            }
        }

        public static double Cal2nd(int b, double X)
        {
            return graC.coA[b, 0] + graC.coA[b, 1] * X + graC.coA[b, 2] * X * X;
        }

        /// <summary>
        /// Draws the fitted line between its crossings with the plot edges. Candidates are its
        /// points at Xmin and Xmax and where it reaches Ymax and Ymin; the first inside point among
        /// the first three and the next inside point after it become the ends. A flat line gets X
        /// 1e300 for the Y crossings, so inside rejects them and the X-edge points are used.
        /// </summary>
        public static void DFitLin(int b, Graphics g)
        {
            int i, j;
            double[,] coord = new double[2, 4];
            if (FitLin(b))
            {
                coord[0, 0] = Xmin;
                coord[1, 0] = graC.coA[b, 0] + graC.coA[b, 1] * Xmin;
                coord[0, 1] = Xmax;
                coord[1, 1] = graC.coA[b, 0] + graC.coA[b, 1] * Xmax;
                if (graC.coA[b, 1] != 0) { coord[0, 2] = (Ymax - graC.coA[b, 0]) / graC.coA[b, 1]; }
                else { coord[0, 2] = 1e300; }
                coord[1, 2] = Ymax;
                if (graC.coA[b, 1] != 0) { coord[0, 3] = (Ymin - graC.coA[b, 0]) / graC.coA[b, 1]; }
                else { coord[0, 3] = 1e300; }
                coord[1, 3] = Ymin;
                i = -1;
                for (int ii = 0; ii < 3; ii++)
                {
                    if (inside(coord[0, ii], coord[1, ii])) { i = ii; break; }
                }
                j = -1;
                for (int jj = (i + 1); jj < 4; jj++)
                {
                    if (inside(coord[0, jj], coord[1, jj])) { j = jj; break; }
                }
                if (j != -1)
                {
                    g.DrawLine(penA[b], convX(coord[0, i]), convY(coord[1, i]), convX(coord[0, j]), convY(coord[1, j]));
                }
            }
        }

        /// <summary>
        /// A 3 by 3 circle at the point's pixel, drawn only when the point is inside the range.
        /// </summary>
        public static void DCircle(double vx1, double vy1, int b, Graphics g)
        {
            if (inside(vx1, vy1))
            {
                g.DrawEllipse(penA[b], convX(vx1) - 1, convY(vy1) - 1, 3, 3);
            }
        }

        /// <summary>
        /// A 5-pixel-wide bar from the point down to the bottom axis at y 234.
        /// </summary>
        public static void DBar(double vx1, double vy1, int b, Graphics g)
        {
            if (inside(vx1, vy1))
            {
                g.FillRectangle(brushA[b], convX(vx1) - 2, convY(vy1), 5, 234 - convY(vy1));
            }
        }

        public static void DLine(double vx1, double vy1, double vx2, double vy2, int b, Graphics g)
        {
            if (inside(vx1, vy1) && inside(vx2, vy2))
            {
                g.DrawLine(penA[b], convX(vx1), convY(vy1), convX(vx2), convY(vy2));
            }
        }

        /// <summary>
        /// True when the point lies in the closed range between the bounds in either order, so
        /// reversed axes work. Equal X bounds or equal Y bounds put every point outside, which also
        /// keeps convX and convY from dividing by a zero range for drawn points.
        /// </summary>
        public static bool inside(double vx1, double vy1)
        {
            if (Xmax > Xmin)
            {
                if (Ymax > Ymin)
                {
                    if (vx1 >= Xmin && vx1 <= Xmax && vy1 >= Ymin && vy1 <= Ymax) { return true; }
                    else { return false; }
                }
                else if (Ymin > Ymax)
                {
                    if (vx1 >= Xmin && vx1 <= Xmax && vy1 <= Ymin && vy1 >= Ymax) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            else if (Xmin > Xmax)
            {
                if (Ymax > Ymin)
                {
                    if (vx1 <= Xmin && vx1 >= Xmax && vy1 >= Ymin && vy1 <= Ymax) { return true; }
                    else { return false; }
                }
                else if (Ymin > Ymax)
                {
                    if (vx1 <= Xmin && vx1 >= Xmax && vy1 <= Ymin && vy1 >= Ymax) { return true; }
                    else { return false; }
                }
                else { return false; }
            }
            return false;
        }

        /// <summary>
        /// Maps Xmin to pixel 40 and Xmax to 230, e.g. range 0 to 10 puts 5 at 135. Convert.ToInt32
        /// rounds to the nearest integer, ties to even.
        /// </summary>
        public static int convX(double vx1)
        {
            return Convert.ToInt32(40 + (vx1 - Xmin) * (190) / (Xmax - Xmin));
        }

        /// <summary>
        /// Maps Ymin to pixel 234 and Ymax to 34, so larger values draw higher; range 0 to 100 puts
        /// 50 at 134.
        /// </summary>
        public static int convY(double vy1)
        {
            return Convert.ToInt32(234 - (vy1 - Ymin) * (200) / (Ymax - Ymin));
        }

        /// <summary>
        /// Shortens dd to a tick label from the standard "E" format. Example: 1234.5 gives
        /// 1.234500E+003 and returns 1.2E+03; -1234.5 returns -1.2E03, as the plus sign is dropped
        /// for negative values. A negative value on the Y axis with a negative exponent keeps two
        /// mantissa characters, e.g. -0.0000123 gives -1E-05; 0 gives "0".
        /// </summary>
        public static string scaleV(double dd, bool yAxis)
        {
            int j;
            int k = 3;
            string s;
            string t;
            s = dd.ToString("E");
            j = s.IndexOf("E");
            t = s.Substring(j + 1, 1);
            if (dd < 0) { k = 4; if (yAxis == true && t == "-") { k = 2; } }
            if (dd == 0) { s = "0"; return s; }
            if (t == "+" && dd < 0)
            {
                return s.Substring(0, k) + "E" +
                    s.Substring(j + 3, 2);
            }
            else
            {
                return s.Substring(0, k) + "E" +
                    s.Substring(j + 1, 1) +
                    s.Substring(j + 3, 2);
            }
        }

        /// <summary>
        /// Deletes bad and empty rows, appends five blank rows, sorts by X and renumbers IDs. Each
        /// AcceptChanges removes rows marked deleted, so the next step's row indexes see only live
        /// rows.
        /// </summary>
        public static void packSort()
        {
            dTable.AcceptChanges();
            removeXblanks();
            dTable.AcceptChanges();
            addCells(5);
            dTable.AcceptChanges();
            sortData();
            dTable.AcceptChanges();
            numIndex();
            dTable.AcceptChanges();
        }

        /// <summary>
        /// Tidies the data with packSort, then creates Form4 on first use and calls its setAuto and
        /// setgraScale in that order.
        /// </summary>
        public static void runAuto()
        {
            packSort();
            if (graC.frm4 == null) { graC.frm4 = new Form4(); }
            graC.frm4.setAuto();
            graC.frm4.setgraScale();
        }
    }
}
