/*
 * Shows a read-only help page and works as one of the application's menu-driven pages. The
 * constructor builds a menu with a top-level Register item and a Window submenu of Exit,
 * Interpolate, Settings, Data and Graph. It also builds a scrolling text box, whose help text is
 * filled in when the form loads. Each page item works through shared static state in graC: it
 * creates its target form on first use, stores it in the matching graC field so later taps reuse
 * it, and hands it to graC.showPage. Graph instead sets graC.graphCall before calling
 * graC.gotoGraph, and closing this form is routed to graC.hidePage.
 */
namespace Graph
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class Form3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned to this.Menu, it holds menuItem7 (Register) and then menuItem1 (Window), in
        /// that order, so Register is the first top-level entry.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// The Window submenu has no Click handler of its own and only opens its five children.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        /// <summary>
        /// The box is read-only, multiline and scrolls vertically at 240 by 270, so the long help
        /// text set in Form3_Load can be scrolled but not edited.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.MenuItem menuItem7;
        //--------------------------------------------------------
        //Constructor
        public Form3()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        //--------------------------------------------------------
        protected override void Dispose( bool disposing )
        {
            // Only the base disposal runs here; the text box is in Controls, which the base Form
            // disposes along with the form.
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.textBox1 = new System.Windows.Forms.TextBox();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem7);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Register";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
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
            this.menuItem3.Text = "Interpolate";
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
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(240, 270);
            this.textBox1.Text = "";
            // 
            // Form3
            // 
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.Text = "Help v4.0";
            this.Load += new System.EventHandler(this.Form3_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(graC.hidePage);

        }
        #endregion
        //------------------------------------------------------------------------
        //close all windows and exit
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Exit goes to the form stored in graC.frm1 instead of closing just this one, so
            // shutting down uses that form's closeAll path. This assumes graC.frm1 is already set
            // when the menu is used.
            graC.frm1.closeAll();
        }
        //------------------------------------------------------------------------
        //change to the interpolate page */
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            // The null check makes the page lazy: the first tap builds Form5 and stores it in
            // graC.frm5, and later taps reuse that same instance rather than building another.
            if(graC.frm5==null)
            {
                graC.frm5=new Form5();
            }
            // This runs on every tap, whether the form was just created or reused.
            graC.showPage(graC.frm5);    
        }
        //---------------------------------------------------------------------------
        //change to the settings page */
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // This follows the same create-once pattern as Interpolate, for the settings page kept
            // in graC.frm4.
            if(graC.frm4==null)
            {
                graC.frm4=new Form4();
            }
            graC.showPage(graC.frm4); 
        }

        //---------------------------------------------------------------------------
        //change to the data page */
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            // This follows the same create-once pattern for the data page kept in graC.frm2.
            if(graC.frm2==null)
            {
                graC.frm2=new Form2();
            }
            graC.showPage(graC.frm2);
        }
        //---------------------------------------------------------------------------
        //change to the graph page */
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // The flag is set before gotoGraph is called, so it is already true when gotoGraph
            // runs; swapping these two lines would let gotoGraph see the old value. Unlike the
            // other page items, this one creates no form here.
            graC.graphCall=true;
            graC.gotoGraph();
        }
        //change to the register page
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            // This follows the same create-once pattern for the register page kept in graC.frm6.
            if(graC.frm6==null)
            {
                graC.frm6=new Form6();
            }
            graC.showPage(graC.frm6);
        }

        /// <summary>
        /// Load fires when the form is first shown, so the help text is filled in then rather than
        /// in the constructor or InitializeComponent.
        /// </summary>
        private void Form3_Load(object sender, System.EventArgs e)
        {
            // The text is one concatenated string: a numbered contents list, then one section per
            // entry with the same number and title. CRLF pairs break lines in the multiline box,
            // and a doubled pair leaves a blank line between sections. Adding or renaming a
            // section means changing both the contents list and the body so the numbers still
            // match.
            textBox1.Text = 
            "CONTENTS"
            +"\r\n\r\n1-DATA ENTRY"
            +"\r\n2-EDIT COPY and PASTE"
            +"\r\n3-VIEWING GRAPH and AUTO"
            +"\r\n4-SAVE and OPEN VIN FILES"
            +"\r\n5-SAVE and OPEN GRA FILES"
            +"\r\n6-SETTINGS"
            +"\r\n\r\nADVANCED OPTIONS"
            +"\r\n\r\n7-INTERPOLATE and REGRESSION"
            +"\r\n8-SCIENTIFIC NOTATION"
            +"\r\n9-MATH OPERATIONS"

            +"\r\n\r\n1-DATA ENTRY"
            +"\r\nUse [Window|Data] to switch to the data page. Navigate data cells by tapping or by using the cursor arrows on the soft input panel (SIP). Tap digits on the SIP to enter values into the highlighted cell. The backspace removes one digit at a time and the delete removes the entire cell contents. If more data cells are needed tap [Edit|Add Cells]. This adds 10 rows each time it is tapped. The ID and X columns are automatically duplicated on the right side of the spreadsheet to facilitate Y3 and Y4 data entry and review. Use the horizontal scrool bar to display Y3 and Y4 columns and the vertical scrool bar to display additional rows."

            +"\r\n\r\n2-EDIT COPY and PASTE"
            +"\r\nThe [Edit] menu item on the data page provides for copying and pasting. The [Edit|Copy Cell] copies just the selected cell. The [Edit|Copy Column] copies the data in the selected column starting at the selected row and moving to the end of the column. The [Edit|Copy All] copies all the X,Y1,Y2,Y3 and Y4 data values to the Windows clipboard. The [Edit|Paste] pastes single values or blocks of data" 
            +" into the mini spreadsheet. The data is pasted into the cells starting at the position of the selected cell. Blocks can be transferred to the cells from other programs such as Microsoft Excel. The [Del] key on the SIP and the [Edit|Delete] menu item both perform the same function. If the selected cell is not in an ID column it is deleted. If it is in an ID column the entire row is deleted. [EDIT|DELETE COLUMN] deletes the selected column starting at the selected row and moving to the end of the column."

            + "\r\n\r\n3-VIEWING GRAPH and AUTO"
            +"\r\nAfter entering or loading data use [Windows|Graph] to view the graph or use [Windows|Settings] to manually set graph scales and grids. If you go directly to [Windows|Graph] tap [Auto] to automatically set scales and grids. If you can not see your data on the graph tap [Auto]. [Auto] sets the scales so that all data points fall into the range of the graph. After using [Auto] you may manually fine tune the values of the scales and grids using the settings page."

            +"\r\n\r\n4-SAVE and OPEN VIN FILES"
            +"\r\nIn addition to manual entry and windows clipboard copying, data can be loaded directly from VIN files. Both graph data and graph settings are saved using [File|Save VIN] and retrieved using [File|Open]. The type VIN files generated on your pocket PC use .vin extensions. VIN files can be synchronized with Dalrovik DeskGraph as explained in the DeskGraph help file. Dalrovik DeskGraph can be used to print graphs or to save graph images as [.bmp] files. Use [File|New] to clear all data and to set graph settings to their default values. " 
            
            + "\r\n\r\n5-SAVE and OPEN GRA FILES"
            +"\r\nBoth Dalrovik Pocket PC and DeskGraph versions can read and write GRA files used by the desktop program Dalrovik Graphics version 2.02 for scientists and engineers. However,  data reading is automatically truncated to aline with the Pocket PC version capabilities. In Dalrovik Graph use [File|Save GRA] located only on the graph page to save in GRA v2.02 format."
            
            +"\r\n\r\n6-SETTINGS"
            +"\r\nThe [Window|Settings] allows selection of the graph type for data sets Y1,Y2,Y3 and Y4. Tap the desired radio buttons. Graph options include points, lines, bars and linear, 2nd order, log and power regression fits. Tap [Auto] to set the scale values for Xmax, Xmin, Ymax and Ymin. [Auto] also sets XY grid values. Modify these initial settings as desired. The numeric format and decimal digits for intermediate scale values are set by the format of the user input max and min scale values. If data values are changed you may want to rerun [Auto]. Edit graph titles as desired."

            +"\r\n\r\nADVANCED OPTIONS"

            +"\r\n\r\n7-INTERPOLATE and REGRESSION"
            +"\r\nThe [Window|Interpolate] estimates values of Y given X and allows selection of the best regression fits. First select the radio button for data set Y1,Y2,Y3 or Y4. Input individual X values into the top text box. Tap [Interpolate] to estimate a corresponding value for Y.  Both a straight line and a curve fit estimate  are provided. Tap the desired regression type to change the curve fit equation. Use the coefficient of determination to select the best fit. The best values are less then but nearest to one(1). Tap [Copy Y Estimates] to copy estimated Y values and [Copy Coefficients] to copy regression coefficients to the Windows clipboard. Note the [Graph] current \"type\" is automatically switched to the selected regression equation. "  

            +"\r\n\r\n8-SCIENTIFIC NOTATION"
            +"\r\nYou can use scientific notation entering data into data cells. For example the following data values are acceptable entries on the data page: -1.2792e+23  or 5E6 or 22.7e-33 or +7.1E22.  You can also use scientific notation when manually entering data values for Xmax, Xmin, Ymax and Ymin on the settings page.  If  scientific notation is used for max  or min axis values, the rest of that axis scale values will be in scientific notation."

            +"\r\n\r\n9-MATH OPERATIONS"
            +"\r\nThe [Math] menu item on the data page opens and closes a user math operation constant \"K\". The constant can be added to the selected column values or it can multiply the selected column values. The following 4 steps outline the use of math operations:"
            + "\r\n\r\n(1)-Tap menu item [Math|K + Column] for adding or [Math|K * Column] for multiplying. Hint: You can use negitive K values to substract and reciprocal values to divide."
            + "\r\n\r\n(2)-Input a constant value \"K\" into the upper right text box."
            + "\r\n\r\n(3)-Tap the desired column while setting the starting row for the math operation. CAUTION: This step is very critical."
            + "\r\n\r\n(4)-Tap the [K */+ Column] button in upper left corner to perform the indicated math operation on selected column, starting at the selected row, and automatically moving downward to the end of the column."
            +"\r\n\r\n";
       }

    }
}
