/*
 * Test window that builds a Graph, sets it up through SetupGraph after InitializeComponent, and
 * prints it when the form is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Graph
{
	public partial class frm_main : Form
	{

		private System.ComponentModel.Container components = null;
		private Graph main_graph = new Graph();

		public frm_main()
		{
			InitializeComponent();
			SetupGraph();
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 486);
			this.Name = "frm_main";
			this.Text = "Graph Test";
			this.Click += new System.EventHandler(this.frm_main_Click);

		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new frm_main());
		}

		/// <summary>
		/// Opens the print dialog; a cancel prints nothing.
		/// </summary>
		private void frm_main_Click(object sender, System.EventArgs e)
		{
			main_graph.PrintGraph();
		}

	}
}
