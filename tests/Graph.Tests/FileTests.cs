using System.IO;
using Graph;
using Xunit;

namespace GraphTests
{
	/// <summary>
	/// File|Save VIN and Save GRA write what File|Open (and a path given at start) reads back.
	/// </summary>
	public class FileTests
	{
		static void Fill()
		{
			string[,] rows = { { "1", "2", "5", "4", "3" }, { "2.5", "", "3", "5", "1E+20" }, { "4", "8", "6", "7", "7" } };
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 5; j++)
					dataC.dTable.Rows[i][j + 1] = rows[i, j];
			for (int i = 0; i < 3; i++)
				dataC.dTable.Rows[i]["X2"] = rows[i, 0];
			graC.Title = "Saved";
			graC.Xaxis = "Time";
			graC.Yaxis = "Size";
			graC.XmaxS = "5";
			graC.XminS = "-1";
			graC.YmaxS = "10";
			graC.YminS = "0.5";
			graC.Xgrid = 6;
			graC.Ygrid = 5;
			graC.graphType = new int[] { 2, 6, 7, 8 };
		}

		static string Table()
		{
			string text = "";
			for (int i = 0; i < 3; i++)
				for (int j = 1; j <= 6; j++)
					text += dataC.dTable.Rows[i][j] + "|";
			return text;
		}

		static string Settings()
		{
			return graC.Title + "|" + graC.Xaxis + "|" + graC.Yaxis + "|" + graC.XmaxS + "|" + graC.XminS + "|" + graC.YmaxS + "|" + graC.YminS + "|"
				+ graC.Xgrid + "|" + graC.Ygrid + "|" + string.Join(",", graC.graphType);
		}

		/// <summary>
		/// Saves with save, then opens the file as File|Open does.
		/// </summary>
		static void SaveAndOpen(string name, System.Action<string> save)
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				// Packed and drawn first, as the chart has them: GRA keeps the grids as lines per
				// tick, and drawing sets the ticks.
				Fill();
				dataC.packSort();
				dataC.setDrawGraph();
				string table = Table(), settings = Settings();
				save(name);
				graC.resetgraC();
				dataC.dTable.Clear();
				dataC.loadData(Path.GetFullPath(name));
				dataC.packSort();
				dataC.setDrawGraph();
				Assert.Equal(table, Table());
				Assert.Equal(settings, Settings());
			});
		}

		[Fact]
		public void FileNewWithoutSavingEmptiesTableAndChart()
		{
			Tool.FreshInstall();
			string path = Tool.Vin("points.vin", "Given points", "20", "200", "50", "500");
			Tool.Start(delegate
			{
				Tool.Answer = "No";
				Tool.Tap(graC.frm1, "File", "New");

				Assert.Equal("Save points.vin?;", Tool.Boxes);
				Assert.Equal("NoName.vin", graC.FileName);
				foreach (System.Data.DataRow row in dataC.dTable.Rows)
					Assert.Equal("", row["X"]);
				Assert.False(Tool.Y1Near(20, 200));
				Assert.False(Tool.Y1Near(50, 500));
			}, path);
		}

		[Fact]
		public void GraWhoseGraphsListOtherXOpensWithOneRowPerX()
		{
			Tool.FreshInstall();
			// Graph 1 has X 1 and 2 and a filler pair, graph 2 has X 2 and 3. Each graph's settings
			// lines are as Save GRA writes them, and the bounds follow.
			string settings = "0\r\n0\r\n1\r\n\r\n1\r\n0\r\n0\r\n0\r\n0\r\n0\r\n0\r\n0\r\n0\r\n4\r\n6\r\n";
			File.WriteAllText("later.gra", "2\r\n3\r\n1\r\n1 10\r\n2 20\r\n1E+4932 1E+4932\r\n" + settings
				+ "2\r\n2\r\n2 25\r\n3 30\r\n" + settings + "4\r\n0\r\n40\r\n0\r\n");
			Tool.Start(delegate
			{
				string rows = "";
				for (int i = 0; i < 4; i++)
					rows += dataC.dTable.Rows[i]["X"] + " " + dataC.dTable.Rows[i]["Y1"] + " " + dataC.dTable.Rows[i]["Y2"] + "|";
				Assert.Equal("1 10 |2 20 25|3  30|  |", rows);
			}, Path.GetFullPath("later.gra"));
		}

		[Fact]
		public void SavedVinOpensWithSameDataAndSettings()
		{
			SaveAndOpen("saved.vin", dataC.saveData);
		}

		[Fact]
		public void SavedGraOpensWithSameDataAndSettings()
		{
			SaveAndOpen("saved.gra", dataC.saveGRA);
		}
	}
}
