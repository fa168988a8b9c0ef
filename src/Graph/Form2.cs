namespace Graph
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Data page: a small spreadsheet bound to dataC.dTable, where the user picks a cell and types
    /// a value, plus a menu that opens the program's other pages through graC.
    /// </summary>
    public class Form2 : System.Windows.Forms.Form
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
        /// Bound to dataC.dTable, so what the user types goes straight into the table.
        /// </summary>
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        //--------------------------------------------------------
        //Constructor
        public Form2()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            dataC.dTable.ColumnChanged += new DataColumnChangeEventHandler(this.dTable_ColumnChanged);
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
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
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
            this.menuItem4.Text = "Interpolate";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Settings";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Graph";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.DataSource = dataC.dTable;
            this.dataGrid1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular);
            this.dataGrid1.Size = new System.Drawing.Size(240, 268);
            this.dataGrid1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.MappingName = "dTable";
            this.dataGridTableStyle1.PreferredColumnWidth = 50;
            this.dataGridTableStyle1.RowHeaderWidth = 12;
            // 
            // Form2
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.dataGrid1);
            this.Menu = this.mainMenu1;
            this.Text = "Data v4.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(graC.hidePage);

        }
        #endregion
        //------------------------------------------------------------------------
        //X2 follows X, as both loaders set X2 = X
        private void dTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "X")
            {
                e.Row["X2"] = e.ProposedValue;
            }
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
            if (graC.frm3 == null){ graC.frm3 = new Form3(); }
            graC.showPage(graC.frm3);
        }
        //change to the interpolate page
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            if (graC.frm5 == null){ graC.frm5 = new Form5(); }
            graC.showPage(graC.frm5);
        }
        //change to the settings page
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            if (graC.frm4 == null){ graC.frm4 = new Form4(); }
            graC.showPage(graC.frm4);
        }
        //change to the graph page
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // The cell being edited is committed first, so the chart sees what was typed.
            DataGridCell cell = dataGrid1.CurrentCell;
            dataGrid1.EndEdit(dataGridTableStyle1.GridColumnStyles[cell.ColumnNumber], cell.RowNumber, false);
            this.BindingContext[dataC.dTable].EndCurrentEdit();
            graC.graphCall = true;
            graC.gotoGraph();
        }
    }
}
