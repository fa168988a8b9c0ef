/*
 * Reads X from the page, stores it and the picked data set in graC, then fits that set twice
 * through dataC: first a straight line, then the picked curve fit. Each fit leaves its
 * coefficients and r2 in graC.coA for the set's row. Each result is formatted before the next fit
 * is run. Picking a fit also writes it into graC.graphType, which is how the pick carries over to
 * the chart and back to this page. The Window menu creates each other page once, keeps it in graC,
 * and shows it.
 */
namespace Graph
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Interpolate page: estimates Y at a given X for the data set picked, by a straight line and
    /// by the curve fit picked, with each fit's coefficients and coefficient of determination,
    /// plus a menu that opens the program's other pages through graC.
    /// </summary>
    public class Form5 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// menuItem1 is the "Window" parent holding menuItem2 to menuItem6.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        /// <summary>
        /// panel1 holds the data set buttons Y1 to Y4 (graC.selY), panel2 the curve fits: 2nd
        /// order (type 6), log (type 7) and power (type 8).
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// textBox1 takes X (graC.interpX); textBox2 shows the straight-line estimate and
        /// textBox3 the curve-fit estimate.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// A button's index in each array gives its number: setButtons index + 1 is graC.selY, and
        /// fitButtons index + 6 is the graph type.
        /// </summary>
        private RadioButton[] setButtons;
        private RadioButton[] fitButtons;
        /// <summary>
        /// The graph type of the curve fit picked: 6, 7 or 8.
        /// </summary>
        private int fitType = 6;
        //--------------------------------------------------------
        //Constructor
        public Form5()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This runs after InitializeComponent, because the radio button fields are null until
            // then.
            setButtons = new RadioButton[] { radioButton1, radioButton2, radioButton3, radioButton4 };
            fitButtons = new RadioButton[] { radioButton5, radioButton6, radioButton7 };
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.MenuItems.Add(this.menuItem5);
            this.menuItem1.MenuItems.Add(this.menuItem6);
            this.menuItem1.Text = "Window";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Exit";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Help";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Settings";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Data";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Graph";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton3);
            this.panel1.Controls.Add(this.radioButton4);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Size = new System.Drawing.Size(236, 22);
            // 
            // radioButton1
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(0, 2);
            this.radioButton1.Size = new System.Drawing.Size(56, 18);
            this.radioButton1.Text = "Y1";
            this.radioButton1.Click += new System.EventHandler(this.setButton_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(58, 2);
            this.radioButton2.Size = new System.Drawing.Size(56, 18);
            this.radioButton2.Text = "Y2";
            this.radioButton2.Click += new System.EventHandler(this.setButton_Click);
            // 
            // radioButton3
            // 
            this.radioButton3.Location = new System.Drawing.Point(116, 2);
            this.radioButton3.Size = new System.Drawing.Size(56, 18);
            this.radioButton3.Text = "Y3";
            this.radioButton3.Click += new System.EventHandler(this.setButton_Click);
            // 
            // radioButton4
            // 
            this.radioButton4.Location = new System.Drawing.Point(174, 2);
            this.radioButton4.Size = new System.Drawing.Size(56, 18);
            this.radioButton4.Text = "Y4";
            this.radioButton4.Click += new System.EventHandler(this.setButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 30);
            this.label1.Size = new System.Drawing.Size(20, 16);
            this.label1.Text = "X";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(22, 28);
            this.textBox1.Size = new System.Drawing.Size(110, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(138, 26);
            this.button1.Size = new System.Drawing.Size(98, 24);
            this.button1.Text = "Interpolate";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(2, 56);
            this.label2.Size = new System.Drawing.Size(236, 16);
            this.label2.Text = "Straight line  y = a + b x";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(2, 72);
            this.textBox2.Multiline = true;
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(236, 62);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(2, 140);
            this.label3.Size = new System.Drawing.Size(236, 16);
            this.label3.Text = "Curve fit";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton5);
            this.panel2.Controls.Add(this.radioButton6);
            this.panel2.Controls.Add(this.radioButton7);
            this.panel2.Location = new System.Drawing.Point(2, 156);
            this.panel2.Size = new System.Drawing.Size(236, 22);
            // 
            // radioButton5
            // 
            this.radioButton5.Checked = true;
            this.radioButton5.Location = new System.Drawing.Point(0, 2);
            this.radioButton5.Size = new System.Drawing.Size(80, 18);
            this.radioButton5.Text = "2nd order";
            this.radioButton5.Click += new System.EventHandler(this.fitButton_Click);
            // 
            // radioButton6
            // 
            this.radioButton6.Location = new System.Drawing.Point(84, 2);
            this.radioButton6.Size = new System.Drawing.Size(70, 18);
            this.radioButton6.Text = "Log";
            this.radioButton6.Click += new System.EventHandler(this.fitButton_Click);
            // 
            // radioButton7
            // 
            this.radioButton7.Location = new System.Drawing.Point(158, 2);
            this.radioButton7.Size = new System.Drawing.Size(76, 18);
            this.radioButton7.Text = "Power";
            this.radioButton7.Click += new System.EventHandler(this.fitButton_Click);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(2, 180);
            this.textBox3.Multiline = true;
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(236, 84);
            // 
            // Form5
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.textBox3);
            this.Menu = this.mainMenu1;
            this.Text = "Interpolate v4.0";
            this.VisibleChanged += new System.EventHandler(this.Form5_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(graC.hidePage);

        }
        #endregion
        //------------------------------------------------------------------------
        //each time the page comes up it shows graC's current data set and X
        private void Form5_VisibleChanged(object sender, System.EventArgs e)
        {
            // VisibleChanged also fires when the page is hidden, and only the showing side
            // refreshes.
            if (this.Visible)
            {
                textBox1.Text = graC.interpX.ToString();
                // The handler is reused with the matching button as sender. For example, selY 3
                // gives setButtons[2], which is radioButton3. selY must be 1 to 4, or the array
                // index throws.
                setButton_Click(setButtons[graC.selY - 1], e);
            }
        }
        //------------------------------------------------------------------------
        //pick the data set; a set drawn as a curve fit shows that fit
        private void setButton_Click(object sender, System.EventArgs e)
        {
            // Array.IndexOf is -1 for a sender outside the array, but all four set buttons are
            // wired here, so selY becomes 1 to 4.
            graC.selY = Array.IndexOf(setButtons, sender) + 1;
            ((RadioButton)sender).Checked = true;
            int type = graC.graphType[graC.selY - 1];
            // Types outside 6 to 8 leave fitType and the fit buttons as they were. For example,
            // type 7 checks fitButtons[1], the Log button.
            if (type >= 6 && type <= 8)
            {
                fitType = type;
                fitButtons[type - 6].Checked = true;
            }
        }
        //pick the curve fit; the chart draws the data set with it
        private void fitButton_Click(object sender, System.EventArgs e)
        {
            // For example, radioButton6 is at index 1, which gives type 7.
            fitType = Array.IndexOf(fitButtons, sender) + 6;
            graC.graphType[graC.selY - 1] = fitType;
        }
        //------------------------------------------------------------------------
        //estimate Y at X by the straight line and by the curve fit
        private void button1_Click(object sender, System.EventArgs e)
        {
            double x;
            // If X fails to parse, graC.interpX and both result boxes keep their old contents.
            if (!double.TryParse(textBox1.Text, out x))
            {
                MessageBox.Show("Enter a number for X.", "Data Entry Error!");
                return;
            }
            // The page shows this value again the next time it appears.
            graC.interpX = x;
            // b is the zero-based row of the set in graC.graphType and graC.coA.
            int b = graC.selY - 1;
            // Both boxes are cleared before fitting, so an early return leaves no stale estimates.
            textBox2.Text = "";
            textBox3.Text = "";
            dataC.packSort();

            // The fits share graC.coA[b, *], so each is shown before the next one is called.
            if (!dataC.FitLin(b))
            {
                // Without a straight line the curve fit is not tried either.
                MessageBox.Show("Too few points to fit.", "Interpolate");
                return;
            }
            // n = 2 shows a and b of the line.
            textBox2.Text = showFit(dataC.CalLin(b, x), b, 2);

            // FitPowerLog fits log-log only for type 8, so the type is the one picked.
            graC.graphType[b] = fitType;
            // Types 7 and 8 both go through FitPowerLog, so the type stored just above is what
            // separates log from power.
            bool fitted = (fitType == 6) ? dataC.Fit2nd(b) : dataC.FitPowerLog(b);
            if (!fitted)
            {
                // The fits set type 4 (points) when there are too few points.
                if (graC.graphType[b] == 4)
                    MessageBox.Show("Too few points to fit.", "Interpolate");
                else if (fitType == 6)
                    MessageBox.Show("No 2nd order fit for these points.", "Interpolate");
                else
                    MessageBox.Show("Can not take log of zero or negative numbers.", "Zero or negative data values!");
                // The straight-line result in textBox2 stays shown, and textBox3 stays empty.
                return;
            }
            // The 2nd order fit shows three coefficients (a, b, c); log and power show two.
            if (fitType == 6)
                textBox3.Text = showFit(dataC.Cal2nd(b, x), b, 3);
            else if (fitType == 7)
                textBox3.Text = showFit(dataC.CalLog(b, x), b, 2);
            else
                textBox3.Text = showFit(dataC.CalPower(b, x), b, 2);
        }

        /// <summary>
        /// The estimate, the fit's first n coefficients from graC.coA and, at [b, 3], its
        /// coefficient of determination.
        /// </summary>
        static string showFit(double y, int b, int n)
        {
            // G6 keeps six significant digits, so 1234567.8 shows as 1.23457E+06.
            string s = "Y = " + y.ToString("G6");
            for (int i = 0; i < n; i++)
            {
                // The "abc" lookup and coA column 3 holding r2 together limit n to 3.
                s += "\r\n" + "abc"[i] + " = " + graC.coA[b, i].ToString("G6");
            }
            // r2 is always read from column 3, whatever n is.
            return s + "\r\nr2 = " + graC.coA[b, 3].ToString("G6");
        }
        //------------------------------------------------------------------------
        //close all windows and exit
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            graC.frm1.closeAll();
        }
        //change to the help page
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            // The page is built on the first click and reused after that.
            if (graC.frm3 == null){ graC.frm3 = new Form3(); }
            graC.showPage(graC.frm3);
        }
        //change to the settings page
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            if (graC.frm4 == null){ graC.frm4 = new Form4(); }
            graC.showPage(graC.frm4);
        }
        //change to the data page
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            if (graC.frm2 == null){ graC.frm2 = new Form2(); }
            graC.showPage(graC.frm2);
        }
        //change to the graph page
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            graC.graphCall = true;
            graC.gotoGraph();
        }
    }
}
