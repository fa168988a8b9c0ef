/*
 * Builds a GraphABC drawing window with its shared drawing state, and plots a coordinate grid,
 * axes and function points onto it. InitForm creates a form that hosts an ABCControl and a hidden
 * input panel, then makes a window Graphics and a screen-sized off-screen bitmap; InitForm0 then
 * runs the form's message loop. A line is read through the shared readbuffer: the panel is shown,
 * and when Enter or the button is pressed, the text plus a newline is stored, the panel is hidden
 * and MainThread is resumed. DrawGraph maps values to pixels with 30-pixel cells, and dx and dy
 * shift the view by whole cells. Brush and font style enums and the IOSystem read/write interface
 * complete the file.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using GraphABC;
using GraphABCHelper;
using PABCSystem;

namespace GraphABC_implementation______
{
/// <summary>
/// All state is static, so one process holds one window, one pen, brush and font set, and one
/// drawing surface.
/// </summary>
public  class GraphABC_implementation______
{

    /// <summary>
    /// Captured by __InitModule; the Enter button and Enter key handlers call Resume on this thread
    /// after storing an input line.
    /// </summary>
    public static System.Threading.Thread MainThread;

    /// <summary>
    /// Each entry replaces the previous contents rather than appending, and always ends with
    /// Environment.NewLine.
    /// </summary>
    public static string readbuffer = "";

    /// <summary>
    /// These five objects are created once, when the class is first used, and are shared by every
    /// caller.
    /// </summary>
    public static GraphABC.GraphABCWindow _Window = new GraphABC.GraphABCWindow();
    public static GraphABC.GraphABCPen _Pen = new GraphABC.GraphABCPen();
    public static GraphABC.GraphABCBrush _Brush = new GraphABC.GraphABCBrush();
    public static GraphABC.GraphABCFont _Font = new GraphABC.GraphABCFont();
    public static GraphABC.GraphABCCoordinate _Coordinate = new GraphABC.GraphABCCoordinate();
    /// <summary>
    /// Set by InitBMP to the same Bitmap object as bmp, so both names refer to one image.
    /// </summary>
    public static System.Drawing.Bitmap __buffer;

    /// <summary>
    /// bmp is the off-screen image drawn through gbmp, while gr draws straight onto the control's
    /// window handle.
    /// </summary>
    public static System.Drawing.Bitmap bmp;
    public static System.Drawing.Graphics gr;
    public static System.Drawing.Graphics gbmp;
    /// <summary>
    /// Besides being the drawing control, f is the lock object that ResizeHelper holds while it
    /// replaces gr.
    /// </summary>
    public static GraphABC.ABCControl f = null;
    public static System.Windows.Forms.Form _MainForm = null;
    public static GraphABC.ABCControl _GraphABCControl = null;
    public static System.Windows.Forms.TextBox ed = null;
    public static System.Windows.Forms.Panel IOPanel;
    public static System.Windows.Forms.Button EnterButton;
    public static System.Drawing.SolidBrush CurrentSolidBrush;
    public static System.Drawing.Drawing2D.HatchBrush CurrentHatchBrush;
    public static System.Drawing.Drawing2D.LinearGradientBrush CurrentGradientBrush;

    public static System.Drawing.SolidBrush PixelBrush;
    public static int x_coord;
    public static int y_coord;
    public static bool NotLockDrawing;
    /// <summary>
    /// Set by InitForm0 after InitForm returns but before Application.Run, so it signals that the
    /// form objects exist, not that the window is shown.
    /// </summary>
    public static bool StartIsComplete;

    public static System.Threading.Thread MainFormThread;
    /// <summary>
    /// Text output position; it starts at (1,1), and NextLine resets X to 1 and moves Y down by one
    /// text line.
    /// </summary>
    public static System.Drawing.Point writecoords = new System.Drawing.Point(1,1);
    public static System.Drawing.StringFormat sf;
    public static bool firstcall = true;
/// <summary>
/// Win32 call that is invoked only when the OS major version is 6 or higher.
/// </summary>
[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SetProcessDPIAware", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
    public static extern bool SetProcessDPIAware();

    /// <summary>
    /// After the client area changes, ResizeHelper recreates gr so drawing goes through a Graphics
    /// made after the resize.
    /// </summary>
    public static void ChangeFormClientSize(int w, int h)
    {
        GraphABC.GraphABC.MainForm().ClientSize = new System.Drawing.Size(w, h);
        ResizeHelper();
    }
    public static void ResizeHelper()
    {
        // The lock on f makes the dispose-and-replace of gr a single step for any code that also
        // locks f.
        System.Threading.Monitor.Enter(f);
        System.Drawing.Drawing2D.SmoothingMode sm = gr.SmoothingMode;
        // Graphics.Transform returns a copy, so m stays valid after the old gr is disposed and can
        // be disposed once it is applied to the new one.
        System.Drawing.Drawing2D.Matrix m = gr.Transform;
        gr.Dispose();
        gr = System.Drawing.Graphics.FromHwnd(f.Handle);
        gr.Transform = m;
        m.Dispose();
        // Smoothing mode and transform are restored so that a resize does not reset the coordinate
        // origin or antialiasing.
        gr.SmoothingMode = sm;
        System.Threading.Monitor.Exit(f);
    }
    public static void ChangeFormPos(int l, int t)
    {
        GraphABC.GraphABC.MainForm().Left = l;
        GraphABC.GraphABC.MainForm().Top = t;
    }
    public static void ChangeFormTitle(string s)
    {
        GraphABC.GraphABC.MainForm().Text = s;
    }
    public static void SetMaximizeBoxInternal(bool b)
    {
        GraphABC.GraphABC.MainForm().MaximizeBox = b;
    }
    public static void SetBorderStyleInternal(System.Windows.Forms.FormBorderStyle st)
    {
        GraphABC.GraphABC.MainForm().FormBorderStyle = st;
    }

    public static void ModuleInit()
    {
        __InitModule();
    }

    public static void __InitModule()
    {
        // This must run on the thread that later waits for input, because the input handlers
        // resume whichever thread is stored here.
        MainThread = System.Threading.Thread.CurrentThread;
        GraphABC.GraphABC.InitGraphABC();
    }
    /// <summary>
    /// Blocks inside Application.Run until the main form closes, so the calling thread becomes the
    /// form's UI thread.
    /// </summary>
    public static void InitForm0()
    {
        InitForm();
        StartIsComplete = true;
        Application.Run(GraphABC.GraphABC.MainForm());
    }
    public static void InitForm()
    {
        GraphABCHelper.GraphABCHelper._CurrentTextBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        GraphABCHelper.GraphABCHelper._ColorLinePen = new System.Drawing.Pen(System.Drawing.Color.Black);
        // The control is created at 640x480, which matches the client size given to the form
        // below.
        f = new GraphABC.ABCControl(640,480);
        _MainForm = new System.Windows.Forms.Form();
        _MainForm.Text = "GraphABC.NET";
        _MainForm.ClientSize = new System.Drawing.Size(640, 480);
        _MainForm.BackColor = System.Drawing.Color.White;
        _MainForm.Controls.Add(f);
        _MainForm.TopMost = true;
        _MainForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        // Closing the form is routed to the control's OnClosing handler.
        _MainForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(f.OnClosing);

        // The input panel is docked at the bottom and stays hidden until SetIOPanelVisible; the
        // text box fills it and the button sits on the right.
        IOPanel = new System.Windows.Forms.Panel();
        IOPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        ed = new System.Windows.Forms.TextBox();
        ed.Dock = System.Windows.Forms.DockStyle.Fill;
        ed.Top = 480;
        EnterButton = new System.Windows.Forms.Button();
        EnterButton.Text = "Ввести";
        EnterButton.Dock = System.Windows.Forms.DockStyle.Right;
        EnterButton.Click += new System.EventHandler(EnterButtonClick);
        IOPanel.Visible = false;
        // The panel is exactly one text box high, and the show and hide methods grow and shrink
        // the form by that same ed.Height.
        IOPanel.Size = new System.Drawing.Size(640,ed.Height);
        IOPanel.Controls.Add(ed);
        IOPanel.Controls.Add(EnterButton);

        // KeyPreview lets the form receive KeyDown before the focused text box does, so pressing
        // Enter in ed reaches ReadlnTextBoxKeyDown.
        _MainForm.KeyPreview = true;
        _MainForm.KeyDown += new System.Windows.Forms.KeyEventHandler(ReadlnTextBoxKeyDown);

        _MainForm.Controls.Add(IOPanel);

        // Reading f.Handle creates the control's window handle if it does not exist yet, so gr can
        // be bound to it.
        gr = System.Drawing.Graphics.FromHwnd(f.Handle);

        if (System.Environment.OSVersion.Version.Major >= 6) SetProcessDPIAware();

        // Must follow the creation of gr, because InitBMP builds the bitmap from gr's resolution.
        InitBMP();
    }
    //при нажатии кнопки ввести
    public static void EnterButtonClick(object Sender, System.EventArgs e)
    {
        // Clicks are ignored unless a read is pending, that is, unless the panel is visible.
        if (!IOPanel.Visible) return;

        readbuffer = ed.Text + System.Environment.NewLine;

        // Invoke runs the hide on the thread that owns IOPanel and waits for it, so the panel is
        // gone and the form has shrunk before MainThread continues.
        IOPanel.Invoke((MethodInvoker)SetIOPanelInVisible);
        MainThread.Resume();
    }
    /// <summary>
    /// Reverses SetIOPanelVisible: hides the panel, moves focus back to f and takes ed.Height off
    /// the form height.
    /// </summary>
    public static void SetIOPanelInVisible()
    {
        IOPanel.Visible = false;
        GraphABC.GraphABC.MainForm().ActiveControl = f;
        GraphABC.GraphABC.MainForm().Height = GraphABC.GraphABC.MainForm().Height - ed.Height;
    }
    //при нажатии Enter в поле чтения
    public static void ReadlnTextBoxKeyDown(object Sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (!IOPanel.Visible) return;
        // Only the Return key completes input; every other key is left to the text box.
        if (e.KeyCode == System.Windows.Forms.Keys.Return)
        {
            readbuffer = ed.Text + System.Environment.NewLine;

            IOPanel.Invoke((MethodInvoker)SetIOPanelInVisible);
            MainThread.Resume();
        }
    }
    /// <summary>
    /// The image is the size of the whole screen, so it covers any window size up to the screen,
    /// and it starts filled with white.
    /// </summary>
    public static void InitBMP()
    {
        int sw = GraphABC.GraphABC.ScreenWidth();
        int sh = GraphABC.GraphABC.ScreenHeight();
        bmp = new Bitmap(sw, sh, gr);
        gbmp = Graphics.FromImage(bmp);
        __buffer = bmp;
        gbmp.FillRectangle(Brushes.White, 0, 0, sw, sh);
    }

    public static void ModuleFinal()
    {
    }
    /// <summary>
    /// With TextHeight("a") = 16, Y moves from 1 to 16; once Y passes the window height it wraps
    /// back to 1 and later lines overwrite the top.
    /// </summary>
    public static void NextLine()
    {
        writecoords.X = 1;
        writecoords.Y += (GraphABC.GraphABC.TextHeight("a") - 1);
        if (writecoords.Y > GraphABC.GraphABC.Window().Height) writecoords.Y = 1;
    }
    /// <summary>
    /// Clears old input, shows the panel, enlarges the form by one text box height and puts
    /// keyboard focus in ed.
    /// </summary>
    public static void SetIOPanelVisible()
    {
                ed.Text = "";
                IOPanel.Visible = true;
                GraphABC.GraphABC.MainForm().Height = GraphABC.GraphABC.MainForm().Height + ed.Height;
                GraphABC.GraphABC.MainForm().ActiveControl = ed;
    }

}

}

namespace DrawGraph
{
public class DrawGraph
{
    /// <summary>
    /// Sizes a square window, puts the origin at its centre, draws a dashed 30-pixel grid, solid
    /// axes with arrows and ticks, and optional value labels; dx and dy arrive in cells.
    /// </summary>
    public static void draw_cs(int size, double scale, int dx, int dy, bool numbering)
    {
        z = (ushort)PABCSystem.PABCSystem.Round(size * 0.5);
        number_of_points = (byte)PABCSystem.PABCSystem.Round(size / 60.0);
        {
            GraphABC.GraphABC.Pen().Width = 1;
            // Converts cell shifts to pixels, for example dx = 2 becomes 60, so dx % 30 below is
            // always 0.
            dx *= 30;
            dy *= 30;
            GraphABC.GraphABC.Window().SetSize(size, size);
            GraphABC.GraphABC.Window().CenterOnScreen();
            GraphABC.GraphABC.Window().Title = "Graph";
            GraphABC.GraphABC.SetWindowIsFixedSize(true);
            // With size 600 the origin is at (300,300), and drawing coordinates run from -300 to
            // 300 on both axes.
            GraphABC.GraphABC.SetCoordinateOrigin((ushort)PABCSystem.PABCSystem.Round(size * 0.5),
                                                  (ushort)PABCSystem.PABCSystem.Round(size * 0.5));
            GraphABC.GraphABC.SetSmoothingOn();
            GraphABC.GraphABC.SetPenStyle(DashStyle.DashDot);
            GraphABC.GraphABC.SetPenColor(Color.LightGray);
            // Lines are drawn at x+dx, so for size 600 they fall at -270, -240 … 300 whatever dx
            // is, because dx is a multiple of 30.
            for (int x = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dx;
                x <= (ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 1*(-dx); x += 1*30)
                GraphABC.GraphABC.Line(x + dx, (ushort)PABCSystem.PABCSystem.Round(size * 0.5), x + dx,
                                       -(ushort)PABCSystem.PABCSystem.Round(size * 0.5));
            for (int y = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dy;
                y <= (ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 1*(-dy); y += 1*30)
                GraphABC.GraphABC.Line((ushort)PABCSystem.PABCSystem.Round(size * 0.5), y + dy, -(ushort)PABCSystem.PABCSystem.Round(size * 0.5),
                                       y + dy);
            GraphABC.GraphABC.Line(3 + dx, -1 + dy + (ushort)PABCSystem.PABCSystem.Round(size * 0.5), -3 + dx,
                                   -1 + dy + (ushort)PABCSystem.PABCSystem.Round(size * 0.5));
            GraphABC.GraphABC.SetPenColor(Color.Black);
            GraphABC.GraphABC.SetPenStyle(DashStyle.Solid);


            // The x axis lies at pixel y = dy; with dy = 2 cells it is drawn 60 pixels below the
            // centre, because screen y grows downward.
            if (PABCSystem.PABCSystem.Abs(dy / 30.0) < 1*30.0)
            {
                GraphABC.GraphABC.Line(-(ushort)PABCSystem.PABCSystem.Round(size * 0.5), dy - dy % 30, (ushort)PABCSystem.PABCSystem.Round(size * 0.5), dy - dy % 30);
                    // The two short segments from (half-6, ±5) to (half-1, axis) form the
                    // arrowhead at the right end of the x axis.
                    GraphABC.GraphABC.Line(-6 + (ushort)PABCSystem.PABCSystem.Round(size * 0.5), -5 + dy - dy % 30, -1 + (ushort)PABCSystem.PABCSystem.Round(size * 0.5), dy - dy % 30);
                    GraphABC.GraphABC.Line(-6 + (ushort)PABCSystem.PABCSystem.Round(size * 0.5), 5 + dy - dy % 30, -1 + (ushort)PABCSystem.PABCSystem.Round(size * 0.5),
                                           dy - dy % 30);
                // Ticks are 6 pixels tall and stop one cell before the right edge, so none lands
                // on the arrowhead.
                for (int x = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dx;
                    x <= (ushort)PABCSystem.PABCSystem.Round(size * 0.5) - dx - 1*30; x += 1*30)
                    GraphABC.GraphABC.Line(x + dx, 3 + dy - dy % 30, x + dx, -3 + dy - dy % 30);
            }


            // The y axis lies at pixel x = dx, and its arrowhead points up to -half.
            if (PABCSystem.PABCSystem.Abs(dx / 30.0) < 1*30.0)
            {
                GraphABC.GraphABC.Line(dx - dx % 30, -(ushort)PABCSystem.PABCSystem.Round(size * 0.5), dx - dx % 30, (ushort)PABCSystem.PABCSystem.Round(size * 0.5));
                    GraphABC.GraphABC.Line(-5 + dx - dx % 30, 5 - (ushort)PABCSystem.PABCSystem.Round(size * 0.5), dx - dx % 30,
                                           -(ushort)PABCSystem.PABCSystem.Round(size * 0.5));
                    GraphABC.GraphABC.Line(5 + dx - dx % 30, 5 - (ushort)PABCSystem.PABCSystem.Round(size * 0.5), dx - dx % 30, -(ushort)PABCSystem.PABCSystem.Round(size * 0.5));

                for (int y = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dy;
                    y <= (ushort)PABCSystem.PABCSystem.Round(size * 0.5) - dy; y += 1*30)
                    GraphABC.GraphABC.Line(3 + dx + -dx % 30, y + dy, -3 + dx + -dx % 30, y + dy);
            }
            // Each label text comes from PowerMath.normal_shot for z_stop * scale; len counts the
            // characters after the first and shifts wider labels left.
            if (numbering == true)
            {
                string s = "";
                int len;
                GraphABC.GraphABC.SetFontSize(10);
                GraphABC.GraphABC.SetFontName("Consolas");
                GraphABC.GraphABC.SetFontColor(Color.Gray);
                GraphABC.GraphABC.SetFontStyle(GraphABC.FontStyleType.fsBold);
                int z_stop = 0;
                if (dx / 30.0 > -(byte)PABCSystem.PABCSystem.Round(size / 60.0))
                {
                    // Labels above the x axis: for size 600 and dy = 0, z_stop starts at 9 on the
                    // row y = -270 and counts down to 1 at y = -30, each printed left of the y
                    // axis.
                    z_stop = (byte)PABCSystem.PABCSystem.Round(size / 60.0) + PABCSystem.PABCSystem.Round(dy / 30.0) - 1;
                    for (int x = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dy;
                        x < 0; x += 1*30)
                    {
                        s = PowerMath.PowerMath.normal_shot(z_stop * scale);
                        len = PABCSystem.PABCSystem.Length(s) - 1;
                        GraphABC.GraphABC.TextOut(-13 + dx - len * 7, -8 + x + dy,
                                                  s);
                        z_stop--;
                    }
                }
                if (dx / 30.0 < 1*(byte)PABCSystem.PABCSystem.Round(size / 60.0))
                {
                    // Labels below the x axis: for size 600 and dy = 0, the row y = 270 shows -9,
                    // rising to -1 at y = 30, placed 7 pixels right of the y axis.
                    z_stop = -(byte)PABCSystem.PABCSystem.Round(size / 60.0) + PABCSystem.PABCSystem.Round(dy / 30.0) + 1;
                    for (int x = (ushort)PABCSystem.PABCSystem.Round(size * 0.5) - 30*1 - dy;
                        x > 0; x -= 1*30)
                    {
                        s = PowerMath.PowerMath.normal_shot(z_stop * scale);
                        len = PABCSystem.PABCSystem.Length(s) - 1;
                        GraphABC.GraphABC.TextOut(7 + dx, -8 + x + dy, s);
                        z_stop++;
                        }
                }
                if (dy / 30.0 > -(byte)PABCSystem.PABCSystem.Round(size / 60.0))
                {
                    // Labels on the positive x side: for size 600 and dx = 0, x = 270 shows 9 down
                    // to 1 at x = 30, printed 20 pixels above the axis.
                    z_stop = (byte)PABCSystem.PABCSystem.Round(size / 60.0) - PABCSystem.PABCSystem.Round(dx / 30.0) - 1;
                    for (int x = (ushort)PABCSystem.PABCSystem.Round(size * 0.5) - 30*1 - dx;
                        x > 0; x -= 1*30)
                    {
                        s = PowerMath.PowerMath.normal_shot(z_stop * scale);
                        len = PABCSystem.PABCSystem.Length(s) - 1;
                        GraphABC.GraphABC.TextOut(-3 + x + dx - len * 5, -20 + dy,
                                                  s);
                        z_stop--;
                        }
                }
                if (dy / 30.0 < 1*(byte)PABCSystem.PABCSystem.Round(size / 60.0))
                {
                    // Labels on the negative x side: for size 600 and dx = 0, x = -270 shows -9 up
                    // to -1 at x = -30, printed 5 pixels below the axis.
                    z_stop = -(byte)PABCSystem.PABCSystem.Round(size / 60.0) - PABCSystem.PABCSystem.Round(dx / 30.0) + 1;
                    for (int x = -(ushort)PABCSystem.PABCSystem.Round(size * 0.5) + 30*1 - dx;
                        x < 0; x += 1*30)
                    {
                        s = PowerMath.PowerMath.normal_shot(z_stop * scale);
                        len = PABCSystem.PABCSystem.Length(s) - 1;
                        GraphABC.GraphABC.TextOut(-5 + x + dx - len * 5, 1*5 + dy,s);
                        z_stop++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the pen to the pixel for point (x,y) only if both values are numbers inside the
    /// visible range; true means the pen moved, and dx and dy are in cells here.
    /// </summary>
    public static bool move_cur(double x, double y, int dx, int dy, int size, double scale)
    {
        move_cur_half_size = (ushort)PABCSystem.PABCSystem.Round(size * 0.5);
        move_cur_number_of_points = (byte)PABCSystem.PABCSystem.Round(size / 60.0);
        byte ok;
        {
            // With N = round(size/60), x must lie in [-(N+dx)·scale, (N-dx)·scale] and y must lie
            // in [(dy-N)·scale, (N+dy)·scale]; NaN values fail the test.
            if (((!double.IsNaN(y) & !double.IsNaN(x)) &
                y <= scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0) + dy * scale &
                y >= -(scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)) + dy * scale &
                x <= scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0) - dx * scale &
                x >= -(scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)) - dx * scale ? 1 : 0) == 1)
            {
                // One unit is half/(scale·N) pixels: size 600, scale 1 gives 300/10 = 30, so x = 2
                // maps to 60 and y = 2 maps to -60, since y is negated for screen space.
                GraphABC.GraphABC.MoveTo(PABCSystem.PABCSystem.Round(x * ((ushort)PABCSystem.PABCSystem.Round(size * 0.5) /
                                              (scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)))
                                              + dx * 30 - dx * 30 % 30),
                                           PABCSystem.PABCSystem.Round( -y * ((ushort)PABCSystem.PABCSystem.Round(size * 0.5) /
                                              (scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)))
                                              + dy * 30 - dy * 30 % 30));

                ok = 1;
            }
            else
                {
                    ok = 0;
                }
            return ok==1;
        }
    }
	/// <summary>
	/// Same range test and mapping as move_cur, but draws a LineTo, so a run of calls after one
	/// move_cur traces a curve; rejected points leave the pen where it was.
	/// </summary>
	public static bool draw_xy(double x, double y, int dx, int dy, int size, double scale)
    {
        draw_xy_half_size = (ushort)PABCSystem.PABCSystem.Round(size * 0.5);
        draw_xy_number_of_points = (byte)PABCSystem.PABCSystem.Round(size / 60.0);
        byte ok;
        {
            if (((!double.IsNaN(y) & !double.IsNaN(x)) &
                y <= scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0) + dy * scale &
                y >= -(scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)) + dy * scale &
                x <= scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0) - dx * scale &
                x >= -(scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)) - dx * scale ? 1 : 0) == 1)
            {
                GraphABC.GraphABC.LineTo(PABCSystem.PABCSystem.Round(x * ((ushort)PABCSystem.PABCSystem.Round(size * 0.5) /
                                              (scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)))
                                              + dx * 30 - dx * 30 % 30),
                                           PABCSystem.PABCSystem.Round( -y * ((ushort)PABCSystem.PABCSystem.Round(size * 0.5) /
                                              (scale * (byte)PABCSystem.PABCSystem.Round(size / 60.0)))
                                              + dy * 30 - dy * 30 % 30));

                ok = 1;
            }
            else
                {
                    ok = 0;
                }
            return ok==1;
    }
	}
    public const byte o = 30;
	public static ushort z;
        public static byte number_of_points;
	public const byte move_cur_step = 30;
        /// <summary>
        /// Each call stores its half size and round(size/60) here, so these hold the values of the
        /// most recent call.
        /// </summary>
        public static ushort move_cur_half_size;
        public static byte move_cur_number_of_points;
	public const byte draw_xy_step = 30;
        public static ushort draw_xy_half_size;
        public static byte draw_xy_number_of_points;
}
}

namespace DrawGraph_implementation______
{

public  class DrawGraph_implementation______
{
}
}

namespace GraphABC {
public enum BrushStyleType  {
    bsSolid = 0,
    bsClear = 1,
    bsHatch = 2,
    bsGradient = 3,
    bsNone = 4
};
/// <summary>
/// The values combine as bits, bold = 1, italic = 2, underline = 4, so fsBoldItalicUnderline = 1 +
/// 2 + 4 = 7.
/// </summary>
public enum FontStyleType  {
    fsNormal = 0,
    fsBold = 1,
    fsItalic = 2,
    fsBoldItalic = 3,
    fsUnderline = 4,
    fsBoldUnderline = 5,
    fsItalicUnderline = 6,
    fsBoldItalicUnderline = 7
};
}

namespace PABCSystem
{
/// <summary>
/// Text input and output contract: peek returns an int while read_symbol returns a char, each read
/// overload fills its ref argument for one type, and the write members cover objects, raw pointers
/// and line ends.
/// </summary>
public interface IOSystem
{
    int peek();
    char read_symbol();
    void read(ref int x);
    void read(ref double x);
    void read(ref char x);
    void read(ref string x);
    void read(ref byte x);
    void read(ref sbyte x);
    void read(ref short x);
    void read(ref ushort x);
    void read(ref uint x);
    void read(ref long x);
    void read(ref ulong x);
    void read(ref float x);
    void read(ref bool x);
    void readln();
    void write(object obj);
    /// <summary>
    /// Taking a raw pointer makes this member unsafe, so implementing it needs an unsafe context.
    /// </summary>
    unsafe void write(void *p);
    void writeln();
}
}
