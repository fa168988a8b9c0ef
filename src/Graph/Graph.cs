/*
 * Draws one or more point series as polylines in a Windows Forms user control, with an optional
 * grid, rulers, axis captions and text labels the user places by clicking. Series and their
 * colours sit in two ArrayLists whose indices must stay aligned, so every add or set method writes
 * both. Each draw step gets its Graphics from the overridden CreateGraphics, which picks the
 * target from current_dev (the control, the bitmap of CreateBitmap, or the page Graphics stored by
 * pd_PrintPage) and applies grfx_unit as page unit. CreateBitmap and printing switch current_dev
 * to their target while DrawElements runs, then set it back to Screen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections;

namespace Graph
{
	/// <summary>
	/// Page unit set by CreateGraphics, so margins, grid spacing and ruler increments are all
	/// measured in it.
	/// </summary>
	public enum Unit
	{
		Pixel,
		Milimeter,
		Inch
	}

	/// <summary>
	/// With BottomLeft the grid, rulers and tooltip count upward from the bottom edge of the plot
	/// area.
	/// </summary>
	public enum ReferencePoint
	{
		BottomLeft,
		TopLeft
	}

	/// <summary>
	/// Read by ApplyColourScheme; BlackAndWhite also makes DrawGraph draw every series in black.
	/// </summary>
	public enum ColourScheme
	{
		Default,
		BlackAndWhite,
		Blue
	}

	public partial class Graph : System.Windows.Forms.UserControl
	{
		public enum OutputDevice
		{
			Screen,
			File,
			Printer
		}
		
		private Unit grfx_unit;
		/// <summary>
		/// Screen except while CreateBitmap or a print job is drawing; OnPaint draws nothing while
		/// it is Printer.
		/// </summary>
		private Graph.OutputDevice current_dev;
		private ReferencePoint ref_point;

		/// <summary>
		/// Each element is one PointF[] series; element i is drawn with graph_colours[i].
		/// </summary>
		private ArrayList coordinates;

		/// <summary>
		/// Size of the plot area inside the margins, recomputed by CalculateGraphSize on resize and
		/// on a margin change.
		/// </summary>
		private Size graph_size;
		
		private bool has_grid;
		/// <summary>
		/// Width spaces the vertical grid lines, Height the horizontal ones.
		/// </summary>
		private SizeF grid_size;
		private Point graph_margin;
		private Pen grid_pen;
		private Pen graph_pen;
		private ToolTip tool_tip;
		private bool has_tooltip;

		private bool has_hz_ruler;
		/// <summary>
		/// Ruler value at the left edge; hruler_inc is the distance between ticks and hinc_val the
		/// value added per tick.
		/// </summary>
		private float hruler_start;
		private float hruler_inc;
		private float hinc_val;
		/// <summary>
		/// Every n-th horizontal grid line is drawn with a doubled pen; 0 turns highlighting off.
		/// </summary>
		private int hruler_highlight;

		private bool has_vc_ruler;
		private float vruler_start;
		private float vruler_inc;
		private float vinc_val;
		private int vruler_highlight;

		private string h_text,v_text;

		private Pen control_pen;

		private Bitmap bmp_pic;
		/// <summary>
		/// Page Graphics of the print job, compared against in the draw methods so the shared page
		/// Graphics is never disposed by them.
		/// </summary>
		private Graphics print_grfx;

		private ColourScheme colour_scheme;
		private ArrayList graph_colours;
		private bool has_labels;

		/// <summary>
		/// The setter replaces a series but leaves its colour in graph_colours unchanged.
		/// </summary>
		public PointF[] this[int Index]
		{
			set
			{
				if (Index > coordinates.Count)
					throw new IndexOutOfRangeException();
				coordinates[Index] = value;
			}
			get
			{
				if (Index > coordinates.Count)
					throw new IndexOutOfRangeException();
				return ((PointF[]) (coordinates[Index]));
			}
		}

		public bool HasGrid
		{
			set { has_grid = value; }
			get { return has_grid; }
		}

		public SizeF GridSize
		{
			set { grid_size = value; }
			get { return grid_size; }
		}

		public Pen GrapPen
		{
			set { graph_pen = value; }
			get { return graph_pen; }
		}
		public Pen GridPen
		{
			set { grid_pen = value; }
			get { return grid_pen; }
		}

		public Unit GraphicsUnit
		{
			set { grfx_unit = value; }
			get { return grfx_unit; }
		}

		public ReferencePoint RefPoint
		{
			set { ref_point = value; }
			get { return ref_point; }
		}

		public Point GraphMargin
		{
			// Changing the margin shrinks or grows the plot area, so its size is recomputed at
			// once.
			set { graph_margin = value; CalculateGraphSize(); }
			get { return graph_margin;}
		}

		public bool HasHRuler
		{
			set { has_hz_ruler = value; }
			get { return has_hz_ruler; }
		}

		public bool HasVRuler
		{
			set { has_vc_ruler = value; }
			get { return has_vc_ruler; }
		}
		
		public float HRulerStart
		{
			set { hruler_start = value; }
			get { return hruler_start; }
		}

		public float HRulerInc
		{
			set { hruler_inc = value; }
			get { return hruler_inc; }
		}

		public float HIncVal
		{
			set { hinc_val = value; }
			get { return hinc_val; }
		}

		public int HRulerHighlight
		{
			set { hruler_highlight = value; }
			get { return hruler_highlight; }
		}

		public float VRulerStart
		{
			set { vruler_start = value; }
			get { return vruler_start; }
		}

		public float VRulerInc
		{
			set { vruler_inc = value; }
			get { return vruler_inc; }
		}

		public float VIncVal
		{
			set { vinc_val = value; }
			get { return vinc_val; }
		}

		public int VRulerHighlight
		{
			set { vruler_highlight = value; }
			get { return vruler_highlight; }
		}

		public string HorizontalText
		{
			set { h_text = value; }
			get { return h_text; }
		}

		public string VerticalText
		{
			set { v_text = value; }
			get { return v_text; }
		}

		public bool HasToolTip
		{
			set { has_tooltip = value; }
			get { return has_tooltip; }
		}

		public bool HasLabels
		{
			set { has_labels = value; }
			get {return has_labels; }
		}




		public ColourScheme CurrentColourScheme
		{
			// Applies the scheme's pens and colours and repaints straight away.
			set { colour_scheme = value; ApplyColourScheme(); }
			get { return colour_scheme; }
		}

		/// <summary>
		/// A MidnightBlue colour is added as well so both lists keep the same count.
		/// </summary>
		public void AddCoordinates(PointF[] Coordinates)
		{ 
			coordinates.Add(Coordinates); 
			graph_colours.Add(Color.MidnightBlue);
		}

		public void AddCoordinates(PointF[] Coordinates, Color GraphColour)
		{
			coordinates.Add(Coordinates);
			graph_colours.Add(GraphColour);
		}

		/// <summary>
		/// Arguments that are not PointF[] are skipped; each accepted series gets MidnightBlue.
		/// </summary>
		public void AddCoordinatesRange(params object[] Coordinates)
		{
			for(int Index=0;Index<Coordinates.Length;Index++)
			{
				if (Coordinates[Index] is PointF[])
				{
					coordinates.Add(Coordinates[Index]);
					graph_colours.Add(Color.MidnightBlue);
				}
			}
		}




		/// <summary>
		/// Valid indices are 0 to Count-1; both the series and its colour are replaced.
		/// </summary>
		public void SetCoordinates(int Index, PointF[] Coordinates, Color GraphColour)
		{
			if(Index>coordinates.Count-1 || Index<0)
				throw new IndexOutOfRangeException();
			coordinates[Index] = Coordinates;
			graph_colours[Index] = GraphColour;
		}

		/// <summary>
		/// Keeps the colour already stored for this index.
		/// </summary>
		public void SetCoordinates(int Index, PointF[] Coordinates)
		{
			if(Index>coordinates.Count-1 || Index<0)
				throw new IndexOutOfRangeException();
			coordinates[Index] = Coordinates;
		}

		/// <summary>
		/// Bounds are checked against graph_colours, which has the same count as coordinates.
		/// </summary>
		public void SetGraphColour(Color GraphColour, int Index)
		{
			if(Index>graph_colours.Count-1 || Index<0)
				throw new IndexOutOfRangeException();
			graph_colours[Index] = GraphColour;
		}

		





		/// <summary>
		/// While printing, the print handler draws the page, so screen painting is skipped.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (current_dev == OutputDevice.Printer)
				return;

			base.OnPaint(e);
			try
			{
				DrawElements();
			}
			catch( Exception ex)
			{
				// A failure in any draw step is reported in a message box, and painting still goes
				// on to the frame below.
				MessageBox.Show("A drawing error occured!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			

			// The overridden CreateGraphics sets the chosen page unit, so it is reset to Pixel
			// here; width and height less one keep the right and bottom edges of the one-pixel
			// frame inside the client area.
			Graphics grfx = this.CreateGraphics();
			grfx.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width-1,this.ClientRectangle.Height-1);
			grfx.DrawRectangle(control_pen,rect);
			grfx.Dispose();

			GC.Collect();
		}


#region DrawElements()
		/// <summary>
		/// The grid comes first so the series lie on top of it, the thick border then covers line
		/// ends at the plot edge, and the text comes last.
		/// </summary>
		private void DrawElements()
		{
			if (CanDraw())
			{
				DrawGrid();
				DrawGraph();
				DrawRuler();
				DrawBorder();
				DrawText();
			}
		}
#endregion

#region DrawGrid()
		/// <summary>
		/// Horizontal lines step by grid_size.Height from the reference edge, so the highlight
		/// count starts there; with highlight 5 and step 10 under TopLeft, the lines at 50 and 100
		/// are thick. The line at the reference edge itself never counts as highlighted.
		/// </summary>
		private void DrawGrid()
		{
			if (!has_grid)
				return;
			
			Graphics grfx = this.CreateGraphics();

			GraphicsState state = grfx.Save();

			grfx.TranslateTransform(graph_margin.X,graph_margin.Y);

			// Doubled-width pen for highlighted lines and the outer rectangle.
			Pen pen2 = new Pen(grid_pen.Color,grid_pen.Width*2); 

			double num=0;

			if (ref_point == ReferencePoint.TopLeft)
			{
				for (float i=0;i<=graph_size.Height;i+=grid_size.Height)
				{
					// num is a double, so num % 0 gives NaN instead of throwing, and the explicit
					// zero check also keeps the condition false.
					if (num % hruler_highlight == 0 && hruler_highlight!=0 && i!=0)
						grfx.DrawLine(pen2,0,i,graph_size.Width,i);
					else
						grfx.DrawLine(grid_pen,0,i,graph_size.Width,i);

					num++;
				}
			}
			else if (ref_point == ReferencePoint.BottomLeft)
			{
				for (float i=graph_size.Height;i>=0;i-=grid_size.Height)
				{
					if (num % hruler_highlight == 0 && hruler_highlight!=0 && i!=graph_size.Height)
						grfx.DrawLine(pen2,0,i,graph_size.Width,i);
					else
						grfx.DrawLine(grid_pen,0,i,graph_size.Width,i);

					num++;
				}
			}

			num = 0;

			// Vertical lines always count from the left edge and use vruler_highlight.
			for (float i=0;i<=graph_size.Width;i+=grid_size.Width)
			{
				if (num % vruler_highlight == 0 && vruler_highlight!=0 && i!=0)
					grfx.DrawLine(pen2,i,0,i,graph_size.Height);
				else
					grfx.DrawLine(grid_pen,i,0,i,graph_size.Height);

				num++;
			}

			grfx.DrawRectangle(pen2,0,0,graph_size.Width,graph_size.Height);

			grfx.Restore(state);

			// The shared print Graphics is left open; the print job owns it.
			if (!print_grfx.Equals(grfx))
				grfx.Dispose();
		}
#endregion

#region DrawGraph()
		private void DrawGraph()
		{
			Graphics grfx = this.CreateGraphics();

			GraphicsState state = grfx.Save();
			
			// The clip is set before the translation, so it is given in control coordinates offset
			// by the margin; it keeps series points from drawing into the margins.
			grfx.SetClip(new RectangleF(graph_margin,graph_size));
			grfx.TranslateTransform(graph_margin.X,graph_margin.Y);
			
			for(int i=0;i<coordinates.Count;i++)
			{
				// Null series are skipped, but they keep their index and colour.
				if (coordinates[i] != null)
				{
//---------------------------style---------------------------
					if ( this.CurrentColourScheme!=ColourScheme.BlackAndWhite )
						graph_pen = new Pen((Color) graph_colours[i],1);
					else
						graph_pen = new Pen(Color.Black,1);
//-----------------------------------------------------------

					grfx.DrawLines(
						graph_pen,
						ApplyStart(CalculateRef((PointF[]) (coordinates[i])))
					);
				}
			}
			grfx.Restore(state);

			if (!print_grfx.Equals(grfx))
				grfx.Dispose();
		}
#endregion

#region DrawRuler()
		/// <summary>
		/// Horizontal labels go two font heights above the plot (TopLeft) or one font height below
		/// it (BottomLeft), each centred on its tick.
		/// </summary>
		private void DrawRuler()
		{
			Graphics grfx = this.CreateGraphics();
			GraphicsState state = grfx.Save();

			grfx.TranslateTransform(graph_margin.X,graph_margin.Y);

			SolidBrush brush = new SolidBrush(this.ForeColor);

			//---------------------
			// HORIZONTAL RULER
			//----------------------
			if (has_hz_ruler)
			{
				float y = 0,str_width,num;
				
				if (ref_point == ReferencePoint.TopLeft)
					y = 0 - Font.GetHeight(grfx)*2;
				else if (ref_point == ReferencePoint.BottomLeft)
					y = (this.graph_size.Height + Font.GetHeight(grfx));

				num = hruler_start;

				for(float x=0;x<=graph_size.Width;x+=hruler_inc)
				{
					str_width = grfx.MeasureString(num.ToString(),this.Font).Width;

					grfx.DrawString(num.ToString(),Font,brush,x-str_width/2,y);
					
					num+=hinc_val;
				}
			}

			//---------------------
			// VERTICAL RULER
			//----------------------
			if (has_vc_ruler)
			{
				// Vertical labels start 3.5 font heights left of the plot area.
				float x = 0 - Font.GetHeight(grfx) * 3.5f;
				float y,num,num2;
				string str;
				num = vruler_start;
				// Value at the last tick, used only for its string length: start 0, vinc_val 10,
				// height 100 and vruler_inc 20 give 50, so "0" is padded to " 0".
				num2 = vruler_start+vinc_val*(graph_size.Height/vruler_inc);
				int length = num2.ToString().Length;

				if (ref_point == ReferencePoint.TopLeft)
				{
					for(y=0;y<=graph_size.Height;y+=vruler_inc)
					{
						str = num.ToString().PadLeft(length,' ');
						float str_height = grfx.MeasureString(str,Font).Height;
						grfx.DrawString(str,Font,brush,x,y-str_height/2);
						
						num+=vinc_val;
					}
				}
				else if (ref_point == ReferencePoint.BottomLeft)
				{
					// Under BottomLeft the first value sits at the bottom edge and values grow
					// upward.
					for(y=graph_size.Height;y>=0;y-=vruler_inc)
					{
						str = num.ToString().PadLeft(length,' ');
						float str_height = grfx.MeasureString(str,Font).Height;
						grfx.DrawString(str,Font,brush,x,y-str_height/2);

						num+=vinc_val;
					}
				}
			}

			grfx.Restore(state);

			if (!print_grfx.Equals(grfx))
				grfx.Dispose();
		}
#endregion

#region DrawText
		/// <summary>
		/// The horizontal caption is centred over the plot width; the vertical caption is centred
		/// in the left margin, at the vertical midpoint of margin plus plot height.
		/// </summary>
		private void DrawText()
		{
			Graphics grfx = this.CreateGraphics();

			SolidBrush brush = new SolidBrush(this.ForeColor);

			float x = graph_size.Width/2 - grfx.MeasureString(h_text,Font).Width/2 + graph_margin.X;
			float y=0;

			if (ref_point == ReferencePoint.TopLeft)
				y = Font.GetHeight(grfx)*0.5f;
			else if (ref_point == ReferencePoint.BottomLeft)
				y = (graph_margin.Y + graph_size.Height + Font.GetHeight(grfx)*2.3f);

			grfx.DrawString(h_text,Font,brush,x,y);

			x = graph_margin.X/2 - grfx.MeasureString(v_text,Font).Width/2;
			y = (graph_margin.Y + graph_size.Height)/2 + grfx.MeasureString(v_text,Font).Height/2;

			grfx.DrawString(v_text,Font,brush,x,y);

			// Child TextBoxes appear only on screen, so for file or printer output each label is
			// redrawn as an outlined box with its text.
			if (current_dev == OutputDevice.Printer || current_dev == OutputDevice.File)
			{
				for (int i=0;i<this.Controls.Count;i++)
				{
					if (this.Controls[i] is TextBox)
					{
						TextBox label = (TextBox) this.Controls[i];
				
						int x1 = label.Location.X;

						int y1 = label.Location.Y;
				
						// Pixels become the page unit: millimetres at 25.4 mm per inch (at 96 dpi, x=96
						// gives 25.4), or inches; in pixels they stay as they are.
						Graphics screen = this.Parent.CreateGraphics();
						float per_x = grfx_unit == Unit.Pixel ? 1 : screen.DpiX / (grfx_unit == Unit.Milimeter ? 25.4f : 1);
						float per_y = grfx_unit == Unit.Pixel ? 1 : screen.DpiY / (grfx_unit == Unit.Milimeter ? 25.4f : 1);
						screen.Dispose();

						Graphics label_grfx = label.CreateGraphics();
						SizeF sizef = label_grfx.MeasureString(label.Text,label.Font);
						label_grfx.Dispose();

						// Label positions and measured sizes are pixels and are divided into the
						// page unit before drawing.
						RectangleF rect = new System.Drawing.RectangleF(x1 / per_x, y1 / per_y, sizef.Width / per_x, sizef.Height / per_y);

						//---------------------------style---------------------------
						if (current_dev == OutputDevice.Printer)
							grfx.FillRectangle(Brushes.White,rect);
						else
						{
							SolidBrush back = new SolidBrush(this.BackColor);
							grfx.FillRectangle(back,rect);
							back.Dispose();
						}
						//-----------------------------------------------------------

						grfx.DrawRectangle(grid_pen,rect.X,rect.Y,rect.Width,rect.Height);

						SolidBrush fore = new SolidBrush(label.ForeColor);
						grfx.DrawString(
							label.Text,
							label.Font,
							fore,
							rect.X,rect.Y
							);
						fore.Dispose();
					}
				}
			}
			
			if (!print_grfx.Equals(grfx))
				grfx.Dispose();
		}
#endregion

#region DrawBorder()
		/// <summary>
		/// The border is four times the grid pen width and is drawn after the series so it covers
		/// line ends at the plot edge.
		/// </summary>
		private void DrawBorder()
		{
			Graphics grfx = this.CreateGraphics();

			Pen pen = new Pen(grid_pen.Brush,grid_pen.Width * 4);

			grfx.DrawRectangle(
				pen,
				graph_margin.X, graph_margin.Y,
				graph_size.Width, graph_size.Height);

			if (!print_grfx.Equals(grfx)) 
				grfx.Dispose();
		}
#endregion

#region CanDraw()
		/// <summary>
		/// Only a null coordinates list stops drawing; an empty list still draws the grid, rulers
		/// and text.
		/// </summary>
		private bool CanDraw()
		{
			return coordinates != null;
		}
#endregion

#region CreateGraphics()
		/// <summary>
		/// Hides Control.CreateGraphics, so every call in this class goes through here. For Printer
		/// it hands back the shared print_grfx, which callers must not dispose, and the page unit
		/// is set again on each call.
		/// </summary>
		public new Graphics CreateGraphics()
		{
			Graphics grfx;

			switch(current_dev)
			{
				case OutputDevice.File:
					grfx = Graphics.FromImage(bmp_pic);
					break;
				case OutputDevice.Printer:
					grfx = print_grfx;
					break;
				case OutputDevice.Screen:
					grfx = base.CreateGraphics();
					break;
				default:
					grfx = base.CreateGraphics();
					break;
			}

			switch (grfx_unit)
			{
				case Unit.Inch:
					grfx.PageUnit = System.Drawing.GraphicsUnit.Inch;
					break;
				case Unit.Milimeter:
					grfx.PageUnit = System.Drawing.GraphicsUnit.Millimeter;
					break;
				case Unit.Pixel:
					grfx.PageUnit = System.Drawing.GraphicsUnit.Pixel;
					break;
			}
			
			return grfx;
		}
#endregion

#region ApplyColourScheme()
		/// <summary>
		/// Each case replaces grid_pen and control_pen, then existing labels are recoloured and the
		/// control repainted.
		/// </summary>
		private void ApplyColourScheme()
		{
			switch (colour_scheme)
			{
				case ColourScheme.Default: //Beige Theme
					grid_pen = new Pen(Brushes.Gray,1);
					control_pen = new Pen(SystemBrushes.ControlDark);
					BackColor=Color.Cornsilk;
					ForeColor=Color.CornflowerBlue;
					break;

				case ColourScheme.BlackAndWhite:
					grid_pen = new Pen(Brushes.Black,1);
					control_pen = new Pen(Brushes.Black,1);
					BackColor=Color.White;
					ForeColor=Color.Black;
					break;

				case ColourScheme.Blue:
					grid_pen = new Pen(Brushes.Black,1);
					control_pen = new Pen(SystemBrushes.ControlDark);
					BackColor=Color.LightSteelBlue;
					ForeColor=Color.DarkBlue;
					break;
			}

			UpdateTextBox();
			
			Invalidate();
		}
#endregion

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			CalculateGraphSize();
		}

		public Bitmap CreateBitmap()
		{
			// The bitmap is the control's size in pixels and is kept in bmp_pic, which
			// CreateGraphics draws into while current_dev is File.
			this.bmp_pic = new Bitmap(this.Width,this.Height);

			this.current_dev = OutputDevice.File;

			Graphics grfx = Graphics.FromImage(bmp_pic);

			// The draw methods do not fill the background, so the bitmap is cleared to BackColor
			// first.
			grfx.Clear(this.BackColor);
			grfx.Dispose();

			try
			{
				DrawElements();
			}
			catch( Exception ex)
			{
				MessageBox.Show("A drawing error occured!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// Screen output is restored and repainted; the same bitmap is returned to the caller.
			this.current_dev = OutputDevice.Screen;
			this.Invalidate();

			return bmp_pic;
		}

		public void PrintGraph()
		{
			PrintDocument pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

			PrintDialog pd_dlg = new PrintDialog();
			pd_dlg.Document = pd;

			// A cancelled dialog returns before any page is drawn, leaving current_dev untouched.
			if (pd_dlg.ShowDialog() == DialogResult.Cancel)
				return;

			// Print raises PrintPage, which switches current_dev to Printer; it is set back to
			// Screen once Print returns.
			pd.Print();
			this.current_dev = OutputDevice.Screen;
		}

		/// <summary>
		/// HasMorePages stays false, so the job is always one page.
		/// </summary>
		private void pd_PrintPage(object sender, PrintPageEventArgs pea)
		{
			this.current_dev = OutputDevice.Printer;
			this.print_grfx = pea.Graphics;
			// Shifts the whole drawing by 10 along each axis on the page.
			this.print_grfx.TranslateTransform(10,10);

			try
			{
				DrawElements();
			}
			catch (Exception ex)
			{
				MessageBox.Show("A printing error occured!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			
			if (has_tooltip)
			{
				tool_tip.Active = true;
				double x = 0;
				double y = 0;

				Graphics grfx = this.CreateGraphics();

				if (this.GraphicsUnit == Unit.Milimeter)
				{
					// DpiX / 2.54 / 10 is pixels per millimetre: at 96 dpi about 3.78, so e.X =
					// 189 gives 50 mm.
					x = e.X / (grfx.DpiX / 2.54 / 10);
					y = e.Y / (grfx.DpiY / 2.54 / 10);
				}
				else if (this.GraphicsUnit == Unit.Inch)
				{
					x = e.X / grfx.DpiX;
					y = e.Y / grfx.DpiY;
				}
				else if (this.GraphicsUnit == Unit.Pixel)
				{
					x = e.X;
					y = e.Y;
				}

				// After removing the margin and flipping for BottomLeft, the position is mapped to
				// ruler values: with margin 10, hinc_val 1, hruler_inc 10 and start 0, the 50 mm
				// above gives 40, then 4.
				x -= graph_margin.X;
				y -= graph_margin.Y;

				if (ref_point == ReferencePoint.BottomLeft)
					y = graph_size.Height - y;

				if(x>= 0 && x<= this.graph_size.Width && y>=0 && y<=this.graph_size.Height)
				{
					x = x*(hinc_val/hruler_inc) + hruler_start;
					y = y*(vinc_val/vruler_inc) + vruler_start;

					string str = "X: ";
					str += Math.Round(x,2);
					str += ", Y: " + Math.Round(y,2);
					tool_tip.SetToolTip(this,str);
				}
				else
					tool_tip.Active = false;

				grfx.Dispose();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// A left click places a new editable label at the click point in pixels, styled with
			// the control's current colours and font.
			if (has_labels == true && CanDraw() && e.Button == MouseButtons.Left)
			{
				TextBox txt_box = new TextBox();
				txt_box.Location = new Point(e.X,e.Y);
				txt_box.BackColor = this.BackColor;
				txt_box.ForeColor = this.ForeColor;
				txt_box.Font = this.Font;
				txt_box.BorderStyle = BorderStyle.FixedSingle;
				txt_box.AutoSize = true;
				txt_box.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBoxKeyPress);
				txt_box.MouseDown += new System.Windows.Forms.MouseEventHandler(TextBoxMouseDown);
				
				this.Controls.Add(txt_box);
				txt_box.Show();
				txt_box.Focus();
			}
		}

		/// <summary>
		/// A right click on a label removes it and gives focus back to the graph.
		/// </summary>
		private void TextBoxMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.Controls.Remove( (TextBox) sender);
				this.Focus();
			}
		}

		/// <summary>
		/// On Enter the label is widened to the measured text width plus 10 pixels.
		/// </summary>
		private void TextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				TextBox label = (TextBox) sender;
				Graphics grfx = label.CreateGraphics();
				int length = (int) grfx.MeasureString(label.Text,label.Font).Width;
				grfx.Dispose();
				
				label.Size = new Size(length + 10,label.Height);
			}
		}

		/// <summary>
		/// Keeps existing labels in step with the colours and font set by ApplyColourScheme.
		/// </summary>
		private void UpdateTextBox()
		{
			for (int i=0;i<this.Controls.Count;i++)
			{
				if (this.Controls[i] is TextBox)
				{
					TextBox label = (TextBox) this.Controls[i];
					label.BackColor = this.BackColor;
					label.Font = this.Font;
					label.ForeColor = this.ForeColor;
				}
			}
		}

		public void RemoveAllLabels()
		{
			// Runs backwards because removing a control shifts the indices of the ones after it.
			for (int i=Controls.Count-1;i>=0;i--)
			{
				if (Controls[i] is TextBox)
					Controls.Remove(Controls[i]);

			}
			this.Focus();
		}
	}
}
