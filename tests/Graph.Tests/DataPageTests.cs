using System.Windows.Forms;
using Graph;
using Xunit;

namespace GraphTests
{
	public class DataPageTests
	{
		/// <summary>
		/// Opens Window|Data and types X and Y1 into the grid's rows, cell by cell as the user does
		/// after picking each cell; the last cell is still being edited when this returns.
		/// </summary>
		static void TypeRows(params string[] xy)
		{
			Tool.Tap(graC.frm1, "Window", "Data");
			DataGrid grid = Tool.Find<DataGrid>(graC.frm2, null);
			for (int i = 0; i < xy.Length; i++)
			{
				grid.CurrentCell = new DataGridCell(i / 2, 1 + i % 2);
				foreach (Control edit in grid.Controls)
					if (edit is TextBox && edit.Visible)
						edit.Text = xy[i];
			}
		}

		[Fact]
		public void RowsTypedInGridReachChartSortedThroughWindowGraph()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				TypeRows("50", "500", "20", "200", "80", "800");
				Tool.Tap(graC.frm2, "Window", "Graph");

				Assert.Equal("20", dataC.dTable.Rows[0]["X"]);
				Assert.Equal("50", dataC.dTable.Rows[1]["X"]);
				Assert.Equal("80", dataC.dTable.Rows[2]["X"]);
				Assert.Equal("80", dataC.dTable.Rows[2]["X2"]);
				Assert.Equal("800", dataC.dTable.Rows[2]["Y1"]);
				Assert.True(Tool.Y1Near(20, 200));
				Assert.True(Tool.Y1Near(50, 500));
				Assert.True(Tool.Y1Near(80, 800));
			});
		}

		[Fact]
		public void RowWithXNotANumberIsDroppedOnTheWayToChart()
		{
			Tool.FreshInstall();
			Tool.Start(delegate
			{
				TypeRows("20", "200", "abc", "300");
				Tool.Tap(graC.frm2, "Window", "Graph");

				Assert.True(graC.badData);
				Assert.Equal("20", dataC.dTable.Rows[0]["X"]);
				Assert.Equal("", dataC.dTable.Rows[1]["X"]);
			});
		}
	}
}
