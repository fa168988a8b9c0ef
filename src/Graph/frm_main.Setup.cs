using System;
using System.Drawing;
using System.Windows.Forms;

namespace Graph
{
	public partial class frm_main
	{
		/// <summary>
		/// Sets main_graph going in millimetres, the unit that its labels and tooltip convert
		/// for, with two series computed here, and adds it to the form. The strip of the form
		/// left uncovered below the chart takes the click that prints it.
		/// </summary>
		private void SetupGraph()
		{
			// The unit comes first: the size and the margin are worked out in it.
			main_graph.GraphicsUnit = Unit.Milimeter;
			main_graph.RefPoint = ReferencePoint.BottomLeft;
			main_graph.Location = new Point(8,8);
			main_graph.Size = new Size(504,440);
			main_graph.GraphMargin = new Point(30,16);

			main_graph.HasGrid = true;
			main_graph.GridSize = new SizeF(5,5);

			// A ruler label every 10 mm, on every second grid line, which is drawn bold.
			main_graph.HasHRuler = true;
			main_graph.HRulerStart = 0;
			main_graph.HRulerInc = 10;
			main_graph.HIncVal = 1;
			main_graph.HRulerHighlight = 2;

			main_graph.HasVRuler = true;
			main_graph.VRulerStart = -1;
			main_graph.VRulerInc = 10;
			main_graph.VIncVal = 0.5f;
			main_graph.VRulerHighlight = 2;

			main_graph.HorizontalText = "x";
			main_graph.VerticalText = "y";
			main_graph.HasToolTip = true;
			main_graph.HasLabels = true;
			main_graph.CurrentColourScheme = ColourScheme.Blue;

			PointF[] sine = new PointF[71];
			PointF[] parabola = new PointF[71];
			for (int i=0;i<sine.Length;i++)
			{
				float x = i/10f;
				sine[i] = new PointF(x,(float)Math.Sin(x));
				parabola[i] = new PointF(x,x*x/12 - 1);
			}
			main_graph.AddCoordinates(sine,Color.DarkRed);
			main_graph.AddCoordinates(parabola,Color.DarkGreen);

			this.Controls.Add(main_graph);
		}
	}
}
