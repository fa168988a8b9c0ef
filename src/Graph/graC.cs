using System.Windows.Forms; 


namespace Graph
{
	public class graC{

		public static bool firstForm1Show = true;
		public static bool v16  = false;
		public static bool v30  = false;

		public static Form1 frm1 = null;
		public static Form2 frm2 = null;
		public static Form3 frm3 = null;
		public static Form4 frm4 = null;
		public static Form5 frm5 = null;
		public static Form6 frm6 = null;  

		public static string CLFile = "";
		public static bool rePaint = false;
		public static bool badData = false;
		public static bool graphCall = false;
		public static bool drawPowLog = false;
		public static bool PowLogNeg = false;
		public static int countX;
		public static int selY = 1;


		/// <summary>
		/// Entries 0 and 1 are the x and y axis types. gotoGraph treats types 7 and 8 as log types
		/// and falls back to 3.
		/// </summary>
		public static int [] graphType = {1,1,1,1};  // graphType 0,1  = x-axis, y-axis
		public static double[,] coA = new double[4,4];  // for y = mx + b
		public static double interpX =0.0;
		public static int Xgrid = 8, Ygrid = 8, Xtick = 4, Ytick = 4; 
		public static string XmaxS = "160", YmaxS = "1600", XminS = "0", YminS = "0";
	 
		public static string FileName = "NoName.vin";
		public static string PathName = "";
		public static string Title = "Dalrovik Graph v4.0 Main Title";
		public static string Yaxis = "Y - Axis Title (Units)", 
								Xaxis = "X - Axis Title (Units)";

		public static bool GoToReg   = false; 
		public static bool TrialOver = false; 
		public static string RegValue; 
		public static double drange3; 
		/// <summary>
		/// A nonzero value means an activation code has been accepted. Form6 reads it to show the
		/// registered state.
		/// </summary>
		public static double drange4;


		public graC(){}


		////////////////////////////// other graC 
		public static void resetgraC(){ 
			// Only graphType[0..1] and coA rows 0 and 1 are reset. Xtick, Ytick and the other
			// entries keep their values.
			selY = 1;
			graphType[0] = 1;
			graphType[1] = 1;
			for (int i=0; i<4; i++){
				coA[0,i] = 0;
				coA[1,i] = 0;
			}; rePaint = false; badData = false; graphCall = false;
			drawPowLog = false; PowLogNeg = false;
			Xgrid = 8;  Ygrid = 8; ;
			XmaxS = "160"; YmaxS = "1600"; XminS = "0"; YminS = "0";

			Title = "Main Title";
			Yaxis = "Y - Axis Title";
			Xaxis = "X - Axis Title";

			// Clears the data table before adding the default empty cells.
			dataC.dTable.Clear();
			dataC.addCells(5); // 6 points....
		}


		////////////////////////////// other graC 
		/// <summary>
		/// Shows a page in front of the others, as Show does on the device. On the desktop Show
		/// leaves a page that is already open behind the one in use.
		/// </summary>
		public static void showPage(Form page){
			page.Show();
			page.BringToFront();
		}


		////////////////////////////// other graC 
		/// <summary>
		/// FormClosing handler of the pages: one that the user closes is only hidden, as on the
		/// device, so that the menu items that show it again keep working. Application.Exit still
		/// closes it, and closeAll ends the program by closing frm1.
		/// </summary>
		public static void hidePage(object sender, FormClosingEventArgs e){
			if (e.CloseReason == CloseReason.UserClosing){
				e.Cancel = true;
				((Form)sender).Hide();
			}
		}


		////////////////////////////// other graC 
		public static void gotoGraph(){

			// Packing must come before setDrawGraph so the calculations never see the removed
			// -1E+38 rows.
			dataC.packSort(); // gets ready to "pack" data, eliminates -1E+38 (generally from leaks of more than 1 row)
			dataC.setDrawGraph(); // does calcs
			
			showPage(frm1);
			frm1.Focus();
 
			// PowLogNeg is checked after the form is shown. The log axis falls back to type 3 and
			// the graph is recalculated once.
			if (PowLogNeg == true){ 
				PowLogNeg = false;
				MessageBox.Show("Can not take log of zero or negative numbes. Aborted Fit to linear.",
					"Zero or negative data values!"); 
				if ((graphType[0] == 7) || (graphType[0] == 8)){ graphType[0] = 3; }
				if ((graphType[1] == 7) || (graphType[1] == 8)){ graphType[1] = 3; }
				dataC.setDrawGraph(); 
			}
			// Form1 is already open, so only what a page covered would be painted again: the
			// whole chart is repainted.
			frm1.Invalidate();
		}


	}
}
