/*
 * These tests build Graph charts in code, render them with CreateBitmap, and judge the result by
 * counting pixel colours rather than by reading the chart's state. Mouse moves, clicks and
 * printing are simulated by invoking the chart's non-public handlers through reflection. The
 * NewChart, Draw, Count and Differences helpers are shared by every test.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Graph;
using Xunit;
using Chart = global::Graph.Graph;

namespace GraphTests
{
	public class ChartTests
	{
		/// <summary>
		/// A chart in millimetres, as frm_main sets one up, or in another unit, with one ruler unit
		/// every 10 of them.
		/// </summary>
		static Chart NewChart(ReferencePoint refPoint, Unit unit = Unit.Milimeter)
		{
			Chart chart = new Chart();
			// The unit is set before the size and margin, the same order frm_main uses.
			chart.GraphicsUnit = unit;
			chart.RefPoint = refPoint;
			chart.Size = new Size(400, 300);
			chart.GraphMargin = new Point(20, 15);
			chart.HRulerInc = 10;
			chart.HIncVal = 1;
			chart.VRulerInc = 10;
			chart.VIncVal = 1;
			// The one red series is a short horizontal segment at y = 2, from x = 3 to 3.5.
			chart.AddCoordinates(new PointF[] { new PointF(3, 2), new PointF(3.5f, 2) }, Color.Red);
			return chart;
		}

		static bool IsRed(Color c)
		{
			// A threshold rather than an exact match lets antialiased edge pixels of Color.Red
			// (255, 0, 0) count.
			return c.R > 200 && c.G < 80 && c.B < 80;
		}

		/// <summary>
		/// The bitmap that CreateBitmap makes, with no error box on the way.
		/// </summary>
		static Bitmap Draw(Chart chart)
		{
			Bitmap bmp = null;
			Assert.Equal("", Tool.Answering(delegate { bmp = chart.CreateBitmap(); }));
			return bmp;
		}

		/// <summary>
		/// Both bitmaps must cover the area, or GetPixel throws.
		/// </summary>
		static int Differences(Bitmap a, Bitmap b, Rectangle area)
		{
			int n = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						n++;
			return n;
		}

		static int Count(Bitmap bmp, Predicate<Color> colour)
		{
			int n = 0;
			for (int x = 0; x < bmp.Width; x++)
				for (int y = 0; y < bmp.Height; y++)
					if (colour(bmp.GetPixel(x, y)))
						n++;
			return n;
		}

		/// <summary>
		/// Calls a protected or private method of the chart, as an event does.
		/// </summary>
		static void Call(Chart chart, string method, params object[] args)
		{
			// A wrong name makes GetMethod return null, so Invoke fails with a
			// NullReferenceException.
			typeof(Chart).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, args);
		}

		[Theory]
		[InlineData(ReferencePoint.BottomLeft)]
		[InlineData(ReferencePoint.TopLeft)]
		public void PointInRulerValuesLandsWhereTheRulersShowThem(ReferencePoint refPoint)
		{
			Chart chart = NewChart(refPoint);
			chart.VRulerStart = -1;
			chart.HRulerStart = 1;
			chart.HasToolTip = true;
			Bitmap bmp = Draw(chart);

			// The middle of the red segment from (3, 2) to (3.5, 2), pointed at as the user does.
			int sx = 0, sy = 0, n = 0;
			// The mean position of all red pixels lands near the segment's middle, at x = 3.25.
			for (int x = 0; x < bmp.Width; x++)
				for (int y = 0; y < bmp.Height; y++)
					if (IsRed(bmp.GetPixel(x, y)))
					{
						sx += x;
						sy += y;
						n++;
					}
			Assert.NotEqual(0, n);
			// No buttons and no clicks make this a hover, which updates the tooltip.
			Call(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, sx / n, sy / n, 0));

			string tip = Tool.Field<ToolTip>(chart, "tool_tip").GetToolTip(chart);
			// For example, "X: 3.25, Y: 2" becomes "3.25,2" and splits into the two values.
			string[] parts = tip.Replace("X: ", "").Replace(" Y: ", "").Split(',');
			// The ranges allow for pixel rounding. Nonzero ruler starts, with HRulerStart 1 giving
			// X = 3 an offset of (3 - 1) × 10 / 1 = 20, check that the start is taken off when
			// drawing and added back in the tooltip.
			Assert.InRange(double.Parse(parts[0]), 3.2, 3.3);
			Assert.InRange(double.Parse(parts[1]), 1.95, 2.05);
		}

		[Theory]
		[InlineData(Unit.Milimeter)]
		[InlineData(Unit.Pixel)]
		public void CreateBitmapDrawsGridSeriesAndAddedLabel(Unit unit)
		{
			Form form = new Form();
			Chart chart = NewChart(ReferencePoint.BottomLeft, unit);
			form.Controls.Add(chart);
			chart.HasLabels = true;
			// This area sits inside the 400 by 300 control, leaving 80 pixels at each side and 60
			// at top and bottom.
			Rectangle plot = new Rectangle(80, 60, 240, 180);

			Bitmap plain = Draw(chart);
			chart.HasGrid = true;
			chart.GridSize = new SizeF(5, 5);
			Bitmap grid = Draw(chart);
			Assert.NotEqual(0, Differences(plain, grid, plot));
			Assert.NotEqual(0, Count(grid, IsRed));

			// A left click on the chart adds a label where it was made.
			Call(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 250, 100, 0));
			// The label is the TextBox that the click put into the chart.
			TextBox label = Tool.Find<TextBox>(chart, null);
			label.Text = "Peak";
			Bitmap labelled = Draw(chart);
			// The compared area surrounds the click point (250, 100).
			Assert.NotEqual(0, Differences(grid, labelled, new Rectangle(240, 90, 60, 30)));
			form.Dispose();
		}

		[Fact]
		public void SeriesSetThroughIndexerKeepsTheColoursOfTheSeries()
		{
			Chart chart = NewChart(ReferencePoint.BottomLeft);
			chart.AddCoordinates(new PointF[] { new PointF(1, 3), new PointF(2, 3) }, Color.Green);
			// Replacing series 0's points must keep its red colour, and the magenta series added
			// afterwards must still draw in magenta.
			chart[0] = new PointF[] { new PointF(3, 1), new PointF(4, 1) };
			chart.AddCoordinates(new PointF[] { new PointF(1, 1), new PointF(2, 1.5f) }, Color.Magenta);

			Bitmap bmp = Draw(chart);
			Assert.NotEqual(0, Count(bmp, IsRed));
			// Magenta is 255, 0, 255.
			Assert.NotEqual(0, Count(bmp, delegate(Color c) { return c.R > 200 && c.G < 80 && c.B > 200; }));
		}

		[Fact]
		public void PrintPageDrawsChartOnPageGraphics()
		{
			Chart chart = NewChart(ReferencePoint.BottomLeft);
			Bitmap page = new Bitmap(850, 1100);
			Graphics g = Graphics.FromImage(page);
			g.Clear(Color.White);
			Rectangle bounds = new Rectangle(0, 0, 850, 1100);

			// The print handler gets a null sender and a page whose bounds and margins are both
			// the full 850 by 1100 bitmap.
			Assert.Equal("", Tool.Answering(delegate { Call(chart, "pd_PrintPage", null, new PrintPageEventArgs(g, bounds, bounds, null)); }));
			g.Dispose();
			Assert.NotEqual(0, Count(page, IsRed));
		}

		[Fact]
		public void ChartWindowStartsWithItsSeriesAndLeavesFormToClickOn()
		{
			Tool.Run(typeof(frm_main), null, delegate
			{
				Form window = null;
				foreach (Form open in Application.OpenForms)
					if (open is frm_main)
						window = open;
				Chart chart = Tool.Find<Chart>(window, null);
				Assert.True(chart.Visible);
				Assert.Equal(Unit.Milimeter, chart.GraphicsUnit);
				// The chart must end above the form's bottom edge, leaving a strip of form to
				// click on.
				Assert.True(chart.Bottom < window.ClientSize.Height);

				// The two series, in dark red and dark green.
				Bitmap bmp = Draw(chart);
				// The thresholds fit DarkRed (139, 0, 0) and, on the next line, DarkGreen (0, 100,
				// 0).
				Assert.NotEqual(0, Count(bmp, delegate(Color c) { return c.R > 100 && c.G < 40 && c.B < 40; }));
				Assert.NotEqual(0, Count(bmp, delegate(Color c) { return c.G > 80 && c.R < 40 && c.B < 40; }));
			});
		}
	}
}
