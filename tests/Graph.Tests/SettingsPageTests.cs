/*
 * Tests the Auto menu and the Settings page. Each test starts from FreshInstall and runs the
 * program through Tool.Start, some with a .vin file from Tool.Vin. Results are read back from
 * graC's static settings and grid counts, and from the chart bitmap through Tool.Y1Near. A .vin
 * from Tool.Vin holds Y from 0 to 1600 and X from 0 to 160, which are also the values kept when no
 * file is given.
 */
using System.Windows.Forms;
using Graph;
using Xunit;

namespace GraphTests
{
	public class SettingsPageTests
	{
		[Fact]
		public void AutoMenuSetsBoundsHoldingEveryPointWithLabelledGrids()
		{
			Tool.FreshInstall();
			// The file's X max of 160 is far wider than the points, so the check below that XmaxS
			// is no longer "160" shows that Auto replaced the bounds the file gave.
			string path = Tool.Vin("auto.vin", "Auto", "1", "10", "2", "20", "5", "47");
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Auto");

				Assert.NotEqual("160", graC.XmaxS);
				// Assert.InRange takes the value first and then the low and high ends, so each
				// call checks that a point lies inside the bounds Auto set.
				Assert.InRange(1, double.Parse(graC.XminS), double.Parse(graC.XmaxS));
				Assert.InRange(5, double.Parse(graC.XminS), double.Parse(graC.XmaxS));
				Assert.InRange(10, double.Parse(graC.YminS), double.Parse(graC.YmaxS));
				Assert.InRange(47, double.Parse(graC.YminS), double.Parse(graC.YmaxS));
				// The grid counts for which setDrawGraph draws scale labels on grid lines.
				Assert.Contains(graC.Xgrid, new int[] { 2, 3, 4, 6, 8, 9, 10 });
				Assert.Contains(graC.Ygrid, new int[] { 2, 5, 6, 7, 8, 9, 10 });
				// Y1Near maps through convX and convY with the new bounds, so finding blue near
				// the points shows the chart was redrawn after Auto.
				Assert.True(Tool.Y1Near(2, 20));
				Assert.True(Tool.Y1Near(5, 47));
			}, path);
		}

		[Fact]
		public void AutoKeepsSettingsWithoutPointsWidensEqualValuesAndLabelsGridLines()
		{
			Tool.FreshInstall();
			// No file is given, so the table has no points and Auto must leave the start values
			// 160 and 1600 in place.
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Auto");
				Assert.Equal("160", graC.XmaxS);
				Assert.Equal("1600", graC.YmaxS);

				// A single point (7, 3) gives equal minimum and maximum on both axes, and Auto
				// must open a range strictly around each value.
				dataC.dTable.Rows[0]["X"] = "7";
				dataC.dTable.Rows[0]["Y1"] = "3";
				Tool.Tap(graC.frm1, "Auto");
				Assert.True(double.Parse(graC.XminS) < 7 && double.Parse(graC.XmaxS) > 7);
				Assert.True(double.Parse(graC.YminS) < 3 && double.Parse(graC.YmaxS) > 3);

				// Y from 5 to 25 in steps of 5 is 4 steps, whose labels setDrawGraph puts off the
				// grid lines: Auto takes another count.
				dataC.dTable.Rows[0]["Y1"] = "5";
				dataC.dTable.Rows[1]["X"] = "8";
				dataC.dTable.Rows[1]["Y1"] = "25";
				Tool.Tap(graC.frm1, "Auto");
				Assert.Contains(graC.Ygrid, new int[] { 2, 5, 6, 7, 8, 9, 10 });
			});
		}

		[Fact]
		public void GraphTypeAndTitleChosenOnSettingsAreDrawn()
		{
			Tool.FreshInstall();
			// The X values are symmetric about 80 and the two end Y values are equal, so the
			// least-squares slope is zero and the line sits at the mean, 1700 / 3.
			string path = Tool.Vin("tent.vin", "Tent", "10", "100", "80", "1500", "150", "100");
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Window", "Settings");
				// Data set Y1 is picked first, so the fit picked next is stored as graphType[0].
				Tool.Find<RadioButton>(graC.frm4, "Y1").PerformClick();
				Tool.Find<RadioButton>(graC.frm4, "Linear fit").PerformClick();
				Tool.Find<TextBox>(graC.frm4, "Tent").Text = "Fitted";
				// Going back to the graph applies the page's values, which the asserts then read
				// from graC.
				Tool.Tap(graC.frm4, "Window", "Graph");

				Assert.Equal(3, graC.graphType[0]);
				Assert.Equal("Fitted", graC.Title);
				// The fit of the three points is the flat line y = 566.7; the lines that join the
				// points, through (45, 800), are no longer drawn.
				Assert.True(Tool.Y1Near(45, 566.7));
				Assert.False(Tool.Y1Near(45, 800));
			}, path);
		}

		[Fact]
		public void XmaxNotANumberIsRefusedAndOldOneKept()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Window", "Settings");
				// With no file the X max box shows 160, and the box is found by that text.
				TextBox xmax = Tool.Find<TextBox>(graC.frm4, "160");
				xmax.Text = "abc";
				Tool.Tap(graC.frm4, "Window", "Graph");

				Assert.Equal("Data Entry Error!;", Tool.Boxes);
				Assert.Equal("160", graC.XmaxS);
				// The refused entry is also replaced in the box itself, not only kept out of graC.
				Assert.Equal("160", xmax.Text);
			});
		}
	}
}
