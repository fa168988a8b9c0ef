/*
 * Registration page: on load it builds a serial string from the digits of graC.drange3 and shows
 * mailing instructions with it; on OK it writes the .vin file association to the registry, then
 * checks the typed activation code against drange3. An accepted code is saved per user as Range4
 * and copied to graC.drange4, clearing TrialOver and GoToReg. A rejected or empty code, or one
 * entered when drange4 is already set, exits the program if the trial is over and otherwise shows
 * the shared Form3 page. Closing the form only hides it through graC.hidePage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.WinAPI.Registry;

namespace Graph
{
	public class Form6 : Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button1;

		public Form6()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();

            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(144, 40);
            this.button1.Size = new System.Drawing.Size(40, 22);
            this.button1.Text = "0K";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(14, 0);
            this.label1.Size = new System.Drawing.Size(212, 20);
            this.label1.Text = "Dalrovik Graph Registration";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(20, 24);
            this.label2.Size = new System.Drawing.Size(200, 16);
            this.label2.Text = "Enter activation code and click OK";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBox1.Location = new System.Drawing.Point(40, 40);
            this.textBox1.Size = new System.Drawing.Size(96, 22);
            this.textBox1.Text = "";
            // 
            // textBox2
            // 
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.textBox2.Location = new System.Drawing.Point(8, 68);
            this.textBox2.Multiline = true;
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(224, 184);
            this.textBox2.Text = "textBox2";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(8, 252);
            this.label3.Size = new System.Drawing.Size(224, 16);
            this.label3.Text = "Enter activation code and click OK";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Form6
            // 
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Menu = this.mainMenu1;
            this.Text = "Dalrovik Graph v4.0";
            this.Load += new System.EventHandler(this.Form6_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(graC.hidePage);

		}		
		

		// Button Click 
		//
		private void button1_Click(object sender, System.EventArgs e)
		{
			OpenNETCF.WinAPI.Core.KeyDisposition disposition;

			RegKey rKey = new RegKey();
			// The vinfile class gets a display name, an open command that passes the file as %1,
			// and an icon; the .vin key below refers to it by the name vinfile.
			rKey.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, "vinfile",    "REG_SZ", out disposition);
			rKey.SetValue("VIN File", "Default");
			rKey.Dispose();
			
			RegKey rKey1 = new RegKey();
			rKey1.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, @"vinfile\Shell\Open\Command",    "REG_SZ", out disposition);
			rKey1.SetValue("\"\\Program Files\\Graph\\Graph.exe\" %1", "Default");
			rKey1.Dispose();
			
			RegKey rKey2 = new RegKey();
			rKey2.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, @"vinfile\DefaultIcon",    "REG_SZ", out disposition);
			rKey2.SetValue("\\Program Files\\Graph\\Graph.exe,", "Default");
			rKey2.Dispose();

			// registers no matter whether trial is over
			// 
			RegKey rKey3 = new RegKey();
			rKey3.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CLASSES_ROOT, ".vin",    "REG_SZ", out disposition);
			rKey3.SetValue("vinfile", "Default");
			rKey3.SetValue("VIN File", "Content Type");
			rKey3.Dispose();

			
			double vital4 = 1.0;
			double iv4 = 1.0;
			// A nonzero drange4 means a code was already accepted, so a registered user tapping
			// OK, like one with an empty box, skips the check and goes to Form3.
			if ((graC.drange4 != 0) || (textBox1.Text == "")){

				if (graC.TrialOver == true){ Application.Exit(); }

				if (graC.frm3 == null){ Form3 frm3 = new Form3(); graC.frm3 = frm3; }
				graC.showPage(graC.frm3);

				return;

			}else{

				try{ 
					// If the text is not a number, iv4 stays 1.0 and the check below still runs on
					// that value.
					iv4 = System.Convert.ToDouble(textBox1.Text);  
				}catch{
					if (graC.TrialOver == true){ Application.Exit(); }
				}
				
				try{
					// Math.Exp gives infinity rather than throwing for large inputs, and drange3
					// minus infinity then fails the lower bound below.
					vital4 = 9317985.0 + Math.Exp( iv4/1000000.0 );
				}catch{
					if (graC.TrialOver == true){ Application.Exit(); }
				}

			}

			// Accepts only a vital4 no more than 100 below drange3 and not above it, both bounds
			// inclusive.
			if ( (graC.drange3-vital4 <= 100.0) && (graC.drange3-vital4 >= 0) ){

			RegKey rKey4 = new RegKey();
			// Create opens or creates the per-user key; setting drange4 too makes Load and Click
			// treat the program as registered for the rest of the run.
			rKey4.Create(OpenNETCF.WinAPI.Registry.RegKey._HKEY_CURRENT_USER, @"Software\Dalrovik\DalrovikGraph",    "REG_SZ", out disposition);
			rKey4.SetValue( iv4.ToString(), "Range4" );

				graC.drange4 = iv4; 
				graC.TrialOver = false;
				graC.GoToReg   = false;
				
				label3.Text = "Already Registered, tap OK to exit.";
				label2.Text = "Registration Complete, tap OK to exit.";
				textBox1.Text = "REGISTERED";
  				textBox1.ReadOnly = true;


				rKey4.Dispose();
				
			}else{
				if (graC.TrialOver == true){ Application.Exit(); return; }

				if (graC.frm3 == null){ Form3 frm3 = new Form3(); graC.frm3 = frm3; }
				graC.showPage(graC.frm3);
			}
		}

		// "my"Const Hash : 1st
		//
		public string ccode1(string ss){
			// Anything other than a single digit, such as a decimal point, minus sign or empty
			// string, gives "0"; ccode2 and ccode3 work the same way with other tables.
			switch (ss){
				case "1" : return "J";
				case "2" : return "T";
				case "3" : return "D";
				case "4" : return "P";
				case "5" : return "B";
				case "6" : return "W";
				case "7" : return "K";
				case "8" : return "3";
				case "9" : return "F";
				case "0" : return "9";
				default : return "0"; }}


		// "my"Const Hash : 2nd
		//
		public string ccode2(string ss){
			switch (ss){
				case "1" : return "Y";
				case "2" : return "A";
				case "3" : return "E";
				case "4" : return "R";
				case "5" : return "4";
				case "6" : return "H";
				case "7" : return "5";
				case "8" : return "U";
				case "9" : return "8";
				case "0" : return "N";
				default : return "0"; }}



		// "my"Const Hash : 3rd
		//
		public string ccode3(string ss){
			switch (ss){
				case "1" : return "S";
				case "2" : return "G";
				case "3" : return "L";
				case "4" : return "6";
				case "5" : return "Q";
				case "6" : return "V";
				case "7" : return "M";
				case "8" : return "7";
				case "9" : return "C";
				case "0" : return "X";
				default : return "0"; }}


		// Load:
		//
		private void Form6_Load(object sender, System.EventArgs e)
		{
			string work;
			// Uses the first eight characters of drange3's text, so Substring throws when that
			// text is shorter, as for a drange3 of 0.
			string range3_2 = graC.drange3.ToString();
			string snumber = "";
			snumber += ccode2(range3_2.Substring(0,1));
			snumber += ccode1(range3_2.Substring(1,1));
			snumber += ccode3(range3_2.Substring(2,1)); 
			snumber += ccode1(range3_2.Substring(3,1)); 
			snumber += ccode2(range3_2.Substring(4,1)); 
			snumber += ccode3(range3_2.Substring(5,1)); 
			snumber += ccode1(range3_2.Substring(6,1)); 
			snumber += ccode2(range3_2.Substring(7,1)); 

			// An expired trial wins over the registered state when the labels are chosen.
			if (graC.TrialOver == true){
				label3.Text ="Sorry your free trial has expired.";
			}else if (graC.drange4 != 0){  // was already registered
				label3.Text ="Already Registered, tap OK to exit.";
				label2.Text = "Registration Complete, tap OK to exit.";
				textBox1.Text = "REGISTERED";
  				textBox1.ReadOnly = true;
			}else{
				label3.Text ="Register now or tap OK to exit.";
			}

			work = "\r\n" +
				"To register Dalrovik Graph mail $15 US to:" + "\r\n\r\n" +
				"Morgan T. Example" + "\r\n" +
				"100 Sample Road Apt 1"  + "\r\n" + 
				"Springfield, ST 00000 USA" + "\r\n\r\n" +
				"Include your serial number  " + snumber + "  and your email address." +
				"  A Dalrovik Graph activation code will be " +
				"emailed to you as soon as your registration fee is received. Any upgrades " +
				"to Dalrovik Graph are free for registered users.";
			textBox2.Text = work;
		}


	}
}
