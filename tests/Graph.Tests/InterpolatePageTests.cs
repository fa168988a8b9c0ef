using System.Windows.Forms;
using Graph;
using Xunit;

namespace GraphTests
{
	public class InterpolatePageTests
	{
		/// <summary>
		/// Opens Window|Interpolate, picks the fit named (if any), types X and taps Interpolate.
		/// </summary>
		static void Interpolate(string fit, string x)
		{
			Tool.Tap(graC.frm1, "Window", "Interpolate");
			if (fit != null)
				Tool.Find<RadioButton>(graC.frm5, fit).PerformClick();
			Tool.Find<TextBox>(graC.frm5, null).Text = x;
			Tool.Find<Button>(graC.frm5, "Interpolate").PerformClick();
		}

		[Fact]
		public void StraightLineEstimateOnALine()
		{
			Tool.FreshInstall();
			string path = Tool.Vin("line.vin", "Line", "1", "3", "2", "5", "3", "7");
			Tool.Start(delegate
			{
				Interpolate(null, "4");
				Assert.StartsWith("Y = 9\r\n", Tool.Field<TextBox>(graC.frm5, "textBox2").Text);
				Assert.Equal(4, graC.interpX);
			}, path);
		}

		[Fact]
		public void SecondOrderEstimateOnSquares()
		{
			Tool.FreshInstall();
			string path = Tool.Vin("squares.vin", "Squares", "1", "1", "2", "4", "4", "16", "5", "25");
			Tool.Start(delegate
			{
				// The 2nd order fit is the one picked when the page first comes up, and the chart
				// then draws it.
				Interpolate(null, "3");
				Assert.StartsWith("Y = 9\r\n", Tool.Field<TextBox>(graC.frm5, "textBox3").Text);
				Assert.Equal(6, graC.graphType[0]);
			}, path);
		}

		[Fact]
		public void LogFitOnXZeroGivesMessageAndNoEstimate()
		{
			Tool.FreshInstall();
			string path = Tool.Vin("zero.vin", "Zero", "0", "1", "1", "2", "2", "3");
			Tool.Start(delegate
			{
				Interpolate("Log", "1.5");
				Assert.Equal(7, graC.graphType[0]);
				Assert.Equal("Zero or negative data values!;", Tool.Boxes);
				Assert.Equal("", Tool.Field<TextBox>(graC.frm5, "textBox3").Text);
			}, path);
		}
	}
}
