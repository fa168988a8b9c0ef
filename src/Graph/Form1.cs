/*
 * Main window and entry point of a Windows CE graphing program that keeps its state in the static
 * graC and dataC classes. Main gathers a command-line file path and creates the form and its
 * InputPanel, then hands control to the form. Form1_Load reads the Range1–Range4 values and the
 * last file from the registry, sets graC.TrialOver and graC.GoToReg, loads a data file and then
 * shows either Form6 or the graph. Menu handlers create secondary forms lazily, cache them in graC
 * fields and show them through graC.showPage. Form1_Closed writes FileName and PathName back to
 * the registry so the next Form1_Load can reopen the same file.
 */
namespace Graph
{
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using OpenNETCF.WinAPI;
	using System;
	using OpenNETCF.WinAPI.Registry;
	using OpenNETCF.WinAPI.Core;
    using System.IO;
    using Microsoft.WindowsCE.Forms;

    /// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// Static reference to the single form instance created in Main; graC.frm1 gets the same
        /// reference.
        /// </summary>
        private static Form1 frm1;
        /// <summary>
        /// Created in Main before Application.Run, because Form1_GotFocus uses it as soon as the
        /// form takes focus.
        /// </summary>
        public Microsoft.WindowsCE.Forms.InputPanel inputPanel;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem11;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private MenuItem menuItem3;
        private MenuItem menuItem12;
        private MenuItem menuItem13;
        private SaveFileDialog saveFileDialog2;
        private MenuItem menuItem10;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem11);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem5);
            this.menuItem1.MenuItems.Add(this.menuItem13);
            this.menuItem1.MenuItems.Add(this.menuItem6);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            
            this.menuItem1.Text = "File";
            
            this.menuItem3.Text = "Exit";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            
            this.menuItem5.Text = "Save VIN";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            
            this.menuItem13.Text = "Save GRA";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            
            this.menuItem6.Text = "Open";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            this.menuItem4.Text = "New";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            this.menuItem11.Text = "Auto";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            
            this.menuItem2.MenuItems.Add(this.menuItem12);
            this.menuItem2.MenuItems.Add(this.menuItem7);
            this.menuItem2.MenuItems.Add(this.menuItem8);
            this.menuItem2.MenuItems.Add(this.menuItem9);
            this.menuItem2.MenuItems.Add(this.menuItem10);
            this.menuItem2.Text = "Window";

            this.menuItem12.Text = "Exit";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            this.menuItem7.Text = "Help";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            this.menuItem8.Text = "Interpolate";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            this.menuItem9.Text = "Settings";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            this.menuItem10.Text = "Data";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);

            this.saveFileDialog1.FileName = "doc1";
            this.saveFileDialog2.FileName = "doc1";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Dalrovik Graph v4.0";
            this.GotFocus += new System.EventHandler(this.Form1_GotFocus);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Closed += new System.EventHandler(this.Form1_Closed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args) 
		{
            // A path containing spaces arrives split across several arguments, so all of them are
            // joined back with single spaces.
            if (args.Length != 0)
            {
                string lastArg = "";
                foreach (string ar in args)
                {
                    lastArg = lastArg + ar + " ";
                }

                // Drops the trailing space added after the last piece, so "a b" stays "a b" rather
                // than "a b ".
                lastArg = lastArg.Substring(0, lastArg.Length - 1);
                graC.CLFile = lastArg;
            }

             frm1=new Form1();
            graC.frm1=frm1;
            frm1.inputPanel= new Microsoft.WindowsCE.Forms.InputPanel();
            Application.Run(frm1);
		}

        private void Form1_Load(object sender, System.EventArgs e)
        {
            string data = "";
            string data1 = "";
            string data2 = "";
            string data3 = "";
            double range1 = 1;
            double range2 = 1;
            double range3 = 1;
            double range4 = 1;
            double difrange = 1;
            int core = 100;
            int core1 = 100;
            int core2 = 100;
            int core3 = 100;
            int core4 = 300;
            int core5 = 100;
            string data5 = "";
            bool dirBool = false;
            // dirBool records whether the folder already existed before this run; the Range2 check
            // further down uses it.
            DirectoryInfo dirLoad = new DirectoryInfo("\\My Documents\\Graph");
            if (dirLoad.Exists)
            {
                dirBool = true;
            }
            else
            {
                dirLoad.Create();
            }

            RegKey reg= new RegKey();
            OpenNETCF.WinAPI.Core.KeyDisposition keydis = new OpenNETCF.WinAPI.Core.KeyDisposition();

            // Opens the key, or creates it if absent, and this handle serves every read and write
            // until it is disposed after the FileName read.
            reg.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CURRENT_USER,"Software\\Dalrovik\\DalrovikGraph","REG_SZ",out keydis);
             // A failed read leaves the matching range at 0, and 0 then stands for a missing value
             // in the later tests; a stored value of 0 is treated the same way.
             try
            {
                reg.QueryValue(out data, "Range1", ref core);
            }
            catch
            {
                range1 = 0;
            }
            try
            {
                reg.QueryValue(out data1, "Range2", ref core1);
            }
            catch
            {
                range2 = 0;
            }
            try
            {
                reg.QueryValue(out data2, "Range3", ref core2);
            }
            catch
            {
                range3 = 0;
            }
            try
            {
                reg.QueryValue(out data3, "Range4", ref core3);
            }
            catch
            {
                range4 = 0;
            }


            if (range1 != 0)
            {
                range1 = Convert.ToDouble(data);
            }
            if (range2 != 0)
            {
                range2 = Convert.ToDouble(data1);
            }
            if (range3 != 0)
            {
                range3 = Convert.ToDouble(data2);
            }
            if (range4 != 0)
            {
                range4 = Convert.ToDouble(data3);
            }

            graC.drange3 = range3;
            graC.drange4 = range4;

            System.DateTime today = System.DateTime.Now;

            // Runs when Range3 is missing or zero. It stores a random value in [10000000,
            // 100000000), since NextDouble is in [0,1), and registers the .vin association whose
            // open command passes the file as %1, the argument that Main joins.
            if (range3 == 0)
            {
                Random rands = new System.Random();
                double randV = rands.NextDouble();
                range3 = Convert.ToDouble(90000000 * randV + 10000000);
                graC.drange3 = range3;
                reg.SetValue(range3.ToString(), "Range3");
                RegKey reg1 = new RegKey();

                // Each HKEY_CLASSES_ROOT key is created, written and disposed in turn: vinfile,
                // its open command, its icon and then the .vin extension that points to vinfile.
                reg1.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, "vinfile", "REG_SZ", out keydis);
                                
                reg1.SetValue("VIN File", "Default");
                reg1.Dispose();
                RegKey reg2 = new RegKey();
                reg2.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, "vinfile\\Shell\\Open\\Command", "REG_SZ", out keydis);
                reg2.SetValue("\"\\Program Files\\Graph\\Graph.exe\" %1", "Default");
                reg2.Dispose();

                RegKey reg3 = new RegKey();
                reg3.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, "vinfile\\DefaultIcon", "REG_SZ", out keydis);
                reg3.SetValue("\\Program Files\\Graph\\Graph.exe,", "Default");
                reg3.Dispose();

                RegKey reg4 = new RegKey();
                reg4.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, ".vin", "REG_SZ", out keydis);
                reg4.SetValue("vinfile", "Default");
                reg4.SetValue("VIN File", "Content Type");
                reg4.Dispose();

            }

            // With Range4 absent, Range1 and Range2 are judged against today's day count from
            // date(); with Range4 present, only Range3 and Range4 are compared.
            if (range4 == 0)
            {

                // Single | evaluates both sides. Stored values are tested when Range2 exists or
                // the folder was already there; otherwise they are written fresh in the else
                // branch.
                if ((range2 != 0) | dirBool)
                {
                    // These formulas invert the ones in the else branch. Values written on day D
                    // give a difference of exactly the elapsed days, because the 32961.761 terms
                    // cancel. So if both were stored on day D and today is D+6, each difference is
                    // 6 and the sum of 12 exceeds 10.
                    double range1Diff = date(today) - ((7 * range1 / 4000) - 32961.761);
                    double range2Diff = date(today) - ((7 * range2 / 3000) - 32961.761);
                    if ((range1Diff + range2Diff > 10) | (range1Diff + range2Diff < -2))
                    {
                        graC.TrialOver = true;
                        graC.GoToReg = true;
                        range1 = 40273193.262260005;
                        range2 = 30174613.879830003;
                        reg.SetValue(range1.ToString(), "Range1");
                        reg.SetValue(range2.ToString(), "Range2");
                    }
                }
                else
                {
                    // Stores today's day count in scaled form (4000/7 and 3000/7 of
                    // date+32961.761), which the branch above later unscales.
                    range1 = ((double)4 * ((double)1000 * (date(today) + (double)32961.761))) / (double)7;
                    range2 = ((double)3 * (double)(1000 * (date(today) + (double)32961.761))) / (double)7;
                    reg.SetValue(range1.ToString(), "Range1");
                    reg.SetValue(range2.ToString(), "Range2");
                }

            }
            else
            {
                // The difference must lie in [0,100]. Any value outside it, including one from a
                // random Range3 that does not match Range4, sets both flags.
                difrange = range3 - ((double)9317985 + Math.Exp(range4 / (double)1000000));
                if ((difrange > 100) | (difrange < 0))
                {
                    graC.TrialOver = true;
                    graC.GoToReg = true;
                }
            }

            try
            {
                reg.QueryValue(out data5, "PathName", ref core4);
            }
            catch
            {
                data5 = "";
            }
            // Strings read from the registry can carry trailing NUL characters; these are trimmed
            // so comparisons and path use see the plain text.
            graC.PathName = data5.TrimEnd('\0');
            try
            {
                // The finally disposes reg after the last read, so every SetValue on reg must come
                // before this point.
                try
                {
                    reg.QueryValue(out data5, "FileName", ref core5);
                }
                catch
                {
                    data5 = "NoName.vin";
                }
            }
            finally
            {
                reg.Dispose();
            }
            graC.FileName = data5.TrimEnd('\0');

            // The data table has to exist before loadData or addCells fill it.
            dataC.MakeDataTable();
            // Priority: a file given on the command line, then the remembered file unless the name
            // is "NoName.vin" or four characters or fewer, then an empty sheet of 5 cells. Any
            // exception falls back to 5 cells without redrawing.
            try
            {
                if (graC.CLFile != "")
                {
                    graC.PathName = graC.CLFile;
                    graC.FileName = System.IO.Path.GetFileName(graC.CLFile);
                    dataC.loadData(graC.CLFile);
                }
                else if (graC.FileName.Length > 4 && (!(graC.FileName.CompareTo("NoName.vin") == 0)))
                {
                    // PathName holds the full path; FileName holds only the name shown in dialogs.
                    dataC.loadData(graC.PathName);//open main data file
                }
                else
                {
                    dataC.addCells(5);
                    dataC.setDrawGraph();
                }
            }
            catch
            {
                dataC.addCells(5);
            }
            

            // With TrialOver set, Form6 is shown instead of the graph, and it is created only if
            // graC does not already hold one.
            if (graC.TrialOver)
            {

                if (graC.frm6 == null)
                {
                    Form6 frmA = new Form6();
                    graC.frm6 = frmA;
                }
                graC.showPage(graC.frm6);
            }
            else
            {
                graC.graphCall = true;
                graC.gotoGraph();
            }
        }

        /// <summary>
        /// Returns an approximate day count since 1900: 365 per year, 31 per month, less a
        /// month-dependent correction, plus the day. For example, 15 March 2000 gives 36500 + (62 −
        /// 3) + 15 = 36574. Leap days are not counted.
        /// </summary>
        public double date(System.DateTime dT)
        {
            int dateNum = 0;
            int month = dT.Month;
            if ((month == 3) | (month == 4))
                dateNum = 3;
            else if ((month == 5) | (month == 6))
                dateNum = 4;
            else if ((month == 7) | (month == 8) | (month == 9))
                dateNum = 5;
            else if ((month == 10) | (month == 11))
                dateNum = 6;
            else
                dateNum = 7;
            return (365 * (dT.Year - 1900) + ((31 * (month - 1) - dateNum) + dT.Day));
        }

        /// <summary>
        /// Each Window item creates its form only on first use and keeps it in graC, so later
        /// clicks reuse the same instance.
        /// </summary>
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            if (graC.frm3 == null)
            {
                graC.frm3 = new Form3();
            }
            graC.showPage(graC.frm3);
        }

        private void menuItem8_Click(object sender, System.EventArgs e)
        {
            if (graC.frm5 == null)
            {
                graC.frm5 = new Form5();
            }
            graC.showPage(graC.frm5);
        }

        private void menuItem9_Click(object sender, System.EventArgs e)
        {
            if (graC.frm4 == null)
            {
                graC.frm4 = new Form4();
            }
            graC.showPage(graC.frm4);

        }

        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            if (graC.frm2 == null)
            {
                graC.frm2 = new Form2();
            }
            graC.showPage(graC.frm2);
        }

        /// <summary>
        /// Form4 must exist because setAuto is called on that instance before the graph is rebuilt
        /// and the window repainted.
        /// </summary>
        private void menuItem11_Click(object sender, System.EventArgs e)
        {
            if (graC.frm4 == null)
            {
                graC.frm4 = new Form4();
            }
            graC.frm4.setAuto();
            graC.gotoGraph();
            this.Invalidate();
        }

        /// <summary>
        /// Runs on every focus change. While GoToReg is set, Form6 is brought back each time the
        /// main window regains focus.
        /// </summary>
        private void Form1_GotFocus(object sender, System.EventArgs e)
        {
            inputPanel.Enabled = false;
            if (graC.GoToReg)
            {
                if (graC.frm6 == null)
                {
                    Form6 frmA = new Form6();
                    graC.frm6 = frmA;
                }
                graC.showPage(graC.frm6);
            }
        }

        /// <summary>
        /// Stops if the user cancels the save prompt; otherwise clears graph state and returns to
        /// the unnamed "NoName.vin" document with an empty path.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            if(!this.saveCurrentFast())
                return;
            graC.resetgraC();
            dataC.setDrawGraph();
            graC.PathName = "";
            graC.FileName = "NoName.vin";
            this.Invalidate();
        }

        /// <summary>
        /// Both names are updated before saving: PathName gets the full chosen path and FileName
        /// only its last part.
        /// </summary>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.FileName = graC.FileName;
            saveFileDialog1.Filter = "VIN Files|*.vin";
            saveFileDialog1.InitialDirectory = "\\My Documents\\Personal\\";
            if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && saveFileDialog1.FileName != "")
            {
                graC.PathName = saveFileDialog1.FileName;
                graC.FileName = System.IO.Path.GetFileName(saveFileDialog1.FileName);
                dataC.saveData(saveFileDialog1.FileName);//saving the VIN file.
            }
        }

        /// <summary>
        /// The table is cleared before loading so rows from the previous file are not mixed in,
        /// then sorted and redrawn.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            if (!this.saveCurrentFast())
                return;

            openFileDialog1.FileName = graC.FileName;
            openFileDialog1.Filter = "VIN Files|*.vin|GRA Files v2.02|*.gra";
            openFileDialog1.InitialDirectory = "\\My Documents\\Personal\\";
            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && openFileDialog1.FileName != "")
            {
                dataC.dTable.Clear();
                graC.PathName = openFileDialog1.FileName;
                graC.FileName = System.IO.Path.GetFileName(openFileDialog1.FileName);
                dataC.loadData(openFileDialog1.FileName);//open main data file
                dataC.packSort();
                dataC.setDrawGraph();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns false only when the user presses Cancel. Yes returns true even if the save
        /// dialog is then cancelled, and No returns true without saving, so callers continue in
        /// both cases.
        /// </summary>
        public bool saveCurrentFast()
        {
            DialogResult message1=MessageBox.Show("Do you first want to save current graph?", "Save " + graC.FileName + "?", MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (message1 == DialogResult.Yes)
            {
                saveFileDialog1.FileName = graC.FileName;
                saveFileDialog1.Filter = "VIN Files|*.vin";
                saveFileDialog1.InitialDirectory = "\\My Documents\\Personal\\";
                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && saveFileDialog1.FileName != "")
                {
                    graC.PathName = saveFileDialog1.FileName;
                    graC.FileName = System.IO.Path.GetFileName(saveFileDialog1.FileName);
                    dataC.saveData(saveFileDialog1.FileName);//saving the VIN file.
                }
                return (true);
            }
            else if (message1 == DialogResult.Cancel)
            {
                return (false);
            }
            else
            {
                return (true);
            }

        }

        /// <summary>
        /// Saves the current names so the next Form1_Load reopens this file; the unnamed case is
        /// stored as "NoName.vin", which Load skips.
        /// </summary>
        private void Form1_Closed(object sender, System.EventArgs e)
        {
            RegKey reg = new RegKey();
            OpenNETCF.WinAPI.Core.KeyDisposition keydis = new OpenNETCF.WinAPI.Core.KeyDisposition();

            reg.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CURRENT_USER, "Software\\Dalrovik\\DalrovikGraph", "REG_SZ", out keydis);
            reg.SetValue(graC.FileName, "FileName");
            reg.SetValue(graC.PathName, "PathName");
            reg.Dispose();

        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            this.closeAll();
        }

        /// <summary>
        /// Nothing closes if the save prompt is cancelled. Otherwise every secondary form that has
        /// been created is closed before the main window.
        /// </summary>
        public void closeAll()
        {
            if (this.saveCurrentFast())
            {
                if (graC.frm2 != null)
                {
                    graC.frm2.Close();
                }
                if (graC.frm3 != null)
                {
                    graC.frm3.Close();
                }
                if (graC.frm4 != null)
                {
                    graC.frm4.Close();
                }
                if (graC.frm5 != null)
                {
                    graC.frm5.Close();
                }
                if (graC.frm6 != null)
                {
                    graC.frm6.Close();
                }
                this.Close();
            }
        }

        /// <summary>
        /// The window shows dataC.bMap drawn at the origin rather than drawing the graph directly.
        /// </summary>
        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawImage(dataC.bMap, 0, 0);          
            // rePaint is cleared before the bitmap is rebuilt, so the nested call repaints once
            // more and repeats only if something sets the flag again.
            if (graC.rePaint)
            {
                graC.rePaint = false;
                dataC.setDrawGraph();
                this.Form1_Paint(sender, e);
            }
            if (graC.badData)
            {
                MessageBox.Show("Bad or missing data rows deleted.", "Data Entry Error!");
                graC.badData = false;

            }
        }

        private void menuItem12_Click(object sender, System.EventArgs e)
        {
            this.closeAll();
        }

        /// <summary>
        /// Builds the default name by replacing the last four characters of FileName, so "trip.vin"
        /// becomes "trip.gra". The GRA file is written only when the chosen name ends in "gra" in
        /// any letter case.
        /// </summary>
        private void menuItem13_Click(object sender, System.EventArgs e)
        {
            string name = graC.FileName;
            int nameLength = name.Length;

            saveFileDialog2.FileName = name.Substring(0, nameLength - 4) + ".gra";
            saveFileDialog2.Filter = "GRA Files v2.02|*.gra";
            saveFileDialog2.InitialDirectory = "\\My Documents\\Personal\\";
            if (saveFileDialog2.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && saveFileDialog2.FileName != "")
            {
                name = saveFileDialog2.FileName;
                nameLength = name.Length;
                if (name.Substring(nameLength - 3, 3).ToUpper() == "GRA")
                {
                    dataC.saveGRA(saveFileDialog2.FileName);
                }
            }

        }
	}
}
