/*
 * Tests start-up: the trial values in the registry, the expired-trial page, a wrong activation
 * code, pages hidden on close, the repaint from Window|Graph, and a .vin path given on the command
 * line. Each test clears the registry key and the folder with FreshInstall. It then runs the
 * program through Tool.Start, which resets the static state of graC and dataC. Two Start calls in
 * one test therefore act as two runs of the program that share only the registry and the working
 * folder.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Graph;
using Microsoft.Win32;
using Xunit;

namespace GraphTests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartBeginsTrialAndDrawsChart()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				Assert.True(graC.frm1.Visible);
				Assert.False(graC.TrialOver);
				// The registration page is not created on a first start while the trial runs.
				Assert.Null(graC.frm6);
				RegistryKey key = Registry.CurrentUser.OpenSubKey(Tool.TrialKey);
				Assert.NotNull(key.GetValue("Range1"));
				Assert.NotNull(key.GetValue("Range2"));
				Assert.NotNull(key.GetValue("Range3"));
				// The Y axis of the chart is drawn in black at x = 40.
				Assert.Equal(System.Drawing.Color.Black.ToArgb(), dataC.bMap.GetPixel(40, 100).ToArgb());
			});
		}

		[Fact]
		public void StartWithTrialDatesFromLongAgoShowsExpiredRegistration()
		{
			Tool.FreshInstall();
			// The values that Form1_Load itself stores when a trial ends.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Tool.TrialKey);
			// Both values are stored as the string form of a double.
			key.SetValue("Range1", (40273193.262260005).ToString());
			key.SetValue("Range2", (30174613.879830003).ToString());
			key.Close();
			Tool.Start(delegate
			{
				Assert.True(graC.TrialOver);
				Assert.True(graC.frm6.Visible);
				Assert.NotNull(Tool.Find<Label>(graC.frm6, "Sorry your free trial has expired."));
				// OK on an expired trial ends the program.
				Tool.Find<Button>(graC.frm6, "0K").PerformClick();
			});
			// This is checked after Start returns: OK ended the program, so the main window is
			// disposed.
			Assert.True(graC.frm1.IsDisposed);
		}

		[Fact]
		public void WrongActivationCodeInTrialStoresNothingAndBringsBackHelp()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Window", "Help");
				Tool.Tap(graC.frm3, "Register");
				// Help is closed before the code is entered, so a visible help page afterwards
				// shows that the wrong code brought it back.
				graC.frm3.Close();
				Tool.Field<TextBox>(graC.frm6, "textBox1").Text = "12345";
				Tool.Find<Button>(graC.frm6, "0K").PerformClick();

				Assert.True(graC.frm3.Visible);
				Assert.False(graC.TrialOver);
				Assert.Equal(0, graC.drange4);
				Assert.Null(Registry.CurrentUser.OpenSubKey(Tool.TrialKey).GetValue("Range4"));
			});
		}

		[Fact]
		public void PageClosedByUserIsHiddenAndItsMenuItemShowsItAgain()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Window", "Help");
				Form help = graC.frm3;
				// Closing a page hides it, and the same Form object is shown again by its menu
				// item.
				help.Close();
				Assert.False(help.Visible);
				Tool.Tap(graC.frm1, "Window", "Help");
				Assert.True(help.Visible);
				Assert.False(help.IsDisposed);
			});
		}

		[Fact]
		public void WindowGraphOnAPageRepaintsTheWholeChart()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				Tool.Tap(graC.frm1, "Window", "Data");
				// The condition is never true, so events run for the full second and the paints
				// from opening the data page are done before the handler is attached.
				Tool.Pump(delegate { return false; });
				Rectangle painted = Rectangle.Empty;
				graC.frm1.Paint += delegate(object sender, PaintEventArgs e)
				{
					// Only the first paint after the tap is kept.
					if (painted.IsEmpty)
						painted = e.ClipRectangle;
				};
				Tool.Tap(graC.frm2, "Window", "Graph");
				Tool.Pump(delegate { return !painted.IsEmpty; });
				// The clip must cover the whole client area, meaning the full chart was
				// invalidated and not only the part the page had covered.
				Assert.True(painted.Contains(graC.frm1.ClientRectangle));
			});
		}

		[Fact]
		public void VinPathGivenAtStartIsLoadedAndReopenedNextStart()
		{
			Tool.FreshInstall();
			string path = Tool.Vin("points.vin", "Given points", "20", "200", "50", "500");
			Tool.Start(delegate
			{
				Assert.Equal("Given points", graC.Title);
				Assert.Equal("points.vin", graC.FileName);
				Assert.True(Tool.Y1Near(20, 200));
				Assert.True(Tool.Y1Near(50, 500));
			}, path);
			// No path is given this time, so the title and the second point's X of "50" must come
			// from the file opened in the previous run.
			Tool.Start(delegate
			{
				Assert.Equal("Given points", graC.Title);
				Assert.Equal("50", dataC.dTable.Rows[1]["X"]);
			});
		}
	}
}
