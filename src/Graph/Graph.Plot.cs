using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Graph
{
	public partial class Graph
	{
		public Graph()
		{
			coordinates = new ArrayList();
			graph_colours = new ArrayList();
			tool_tip = new ToolTip();
			graph_pen = new Pen(Color.MidnightBlue,1);

			// Each drawing step disposes the Graphics it made unless it is print_grfx, so until a
			// page is printed print_grfx holds one of its own that no step is given.
			print_grfx = Graphics.FromImage(new Bitmap(1,1));

			// Sets the grid and control pens and the colours of the default scheme.
			ApplyColourScheme();
		}

#region CalculateGraphSize()
		/// <summary>
		/// The plot's size in the GraphicsUnit: the control's size less the margin on each side,
		/// where the rulers and captions are drawn.
		/// </summary>
		private void CalculateGraphSize()
		{
			Graphics grfx = base.CreateGraphics();

			float width = this.Width;
			float height = this.Height;

			// Pixels become millimetres at 25.4 mm per inch.
			if (grfx_unit == Unit.Milimeter)
			{
				width = width / grfx.DpiX * 25.4f;
				height = height / grfx.DpiY * 25.4f;
			}
			else if (grfx_unit == Unit.Inch)
			{
				width = width / grfx.DpiX;
				height = height / grfx.DpiY;
			}
			grfx.Dispose();

			graph_size = new Size((int)width - 2*graph_margin.X,(int)height - 2*graph_margin.Y);
		}
#endregion

#region CalculateRef()
		/// <summary>
		/// Turns a series' values into offsets on the plot from its reference point, the inverse
		/// of what OnMouseMove shows: offset = (value - ruler start) x ruler_inc / inc_val. With
		/// hruler_inc 10, hinc_val 5 and hruler_start 0, X: 20 gives an offset of 40. A new array
		/// is returned, so the stored series stay as they are.
		/// </summary>
		private PointF[] CalculateRef(PointF[] points)
		{
			PointF[] offsets = new PointF[points.Length];

			for (int i=0;i<points.Length;i++)
			{
				offsets[i].X = (points[i].X - hruler_start) * hruler_inc / hinc_val;
				offsets[i].Y = (points[i].Y - vruler_start) * vruler_inc / vinc_val;
			}
			return offsets;
		}
#endregion

#region ApplyStart()
		/// <summary>
		/// Lays the offsets on the plot from where the reference point is: for BottomLeft the y
		/// offset counts up from the plot's bottom edge, for TopLeft down from its top edge.
		/// </summary>
		private PointF[] ApplyStart(PointF[] offsets)
		{
			if (ref_point == ReferencePoint.BottomLeft)
			{
				for (int i=0;i<offsets.Length;i++)
					offsets[i].Y = graph_size.Height - offsets[i].Y;
			}
			return offsets;
		}
#endregion
	}
}
