using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Graph;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GraphTests
{
	/// <summary>
	/// Starts the graphing tool as its own start does, through Form1.Main, in a HOME (so a
	/// registry) and a working folder of the tests' own.
	/// </summary>
	static class Tool
	{
		public const string TrialKey = @"Software\Dalrovik\DalrovikGraph";

		/// <summary>
		/// Captions of the message boxes shown in the last start or Answering call; each was
		/// answered as soon as it came up.
		/// </summary>
		public static string Boxes = "";

		/// <summary>
		/// The button that answers the message boxes, such as "No"; they are closed when it is null.
		/// </summary>
		public static string Answer;

		static Tool()
		{
			string home = Environment.GetEnvironmentVariable("HOME");
			if (!home.StartsWith(Path.GetTempPath()))
				throw new InvalidOperationException("The tests change the registry in HOME: run them with a HOME of their own under " + Path.GetTempPath() + ", as the README says.");
			Directory.SetCurrentDirectory(home);
		}

		/// <summary>
		/// Removes what earlier starts left (the trial's key and the folder that Form1_Load makes),
		/// so that the next start is a first start.
		/// </summary>
		public static void FreshInstall()
		{
			Registry.CurrentUser.DeleteSubKeyTree(TrialKey, false);
			if (Directory.Exists("\\My Documents\\Graph"))
				Directory.Delete("\\My Documents\\Graph");
		}

		/// <summary>
		/// Starts the tool with args, runs check once its window is up, then closes the window. The
		/// static state of graC and dataC is set back first, as in a new process.
		/// </summary>
		public static void Start(Action check, params string[] args)
		{
			foreach (Form page in new Form[] { graC.frm2, graC.frm3, graC.frm4, graC.frm5, graC.frm6 })
				if (page != null)
					page.Dispose();
			typeof(graC).TypeInitializer.Invoke(null, null);
			typeof(dataC).TypeInitializer.Invoke(null, null);
			Run(typeof(Form1), new object[] { args }, check);
		}

		/// <summary>
		/// Runs a program's Main, runs check once its window (of type program) is up, then closes
		/// that window unless check ended the program. Message boxes are answered as they come up.
		/// </summary>
		public static void Run(Type program, object[] args, Action check)
		{
			Exception failure = null;
			EventHandler idle = null;
			idle = delegate
			{
				Application.Idle -= idle;
				try { check(); }
				catch (Exception e) { failure = e; }
				foreach (Form window in Application.OpenForms)
					if (window.GetType() == program)
					{
						window.Close();
						break;
					}
			};
			Application.Idle += idle;
			MethodInfo main = program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			Answering(delegate { main.Invoke(null, args); });
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		/// <summary>
		/// Runs action, closing each message box that comes up meanwhile; returns their captions,
		/// each followed by ";", as Boxes does.
		/// </summary>
		public static string Answering(Action action)
		{
			Boxes = "";
			Answer = null;
			Timer answer = new Timer();
			answer.Interval = 50;
			answer.Tick += delegate
			{
				foreach (Form box in Application.OpenForms)
					if (box.Modal)
					{
						Boxes += box.Text + ";";
						Button button = Answer == null ? null : Find<Button>(box, Answer);
						if (button != null)
							button.PerformClick();
						else
							box.Close();
						return;
					}
			};
			answer.Start();
			try { action(); }
			finally { answer.Dispose(); }
			return Boxes;
		}

		/// <summary>
		/// Handles the window events that come in until done is true, for a second at most.
		/// </summary>
		public static void Pump(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(1);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// A private field of a page, such as "textBox2".
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Taps a menu item of a form by the texts on the way to it, such as "Window", "Data".
		/// </summary>
		public static void Tap(Form form, params string[] path)
		{
			Menu menu = form.Menu;
			foreach (string text in path)
			{
				MenuItem next = null;
				foreach (MenuItem item in menu.MenuItems)
					if (item.Text == text)
						next = item;
				menu = next;
			}
			((MenuItem)menu).PerformClick();
		}

		/// <summary>
		/// The first control of type T on form with that text (any text for null), looked up also
		/// in panels.
		/// </summary>
		public static T Find<T>(Control form, string text) where T : Control
		{
			foreach (Control c in form.Controls)
			{
				if (c is T && (text == null || c.Text == text))
					return (T)c;
				T inner = c is Panel ? Find<T>(c, text) : null;
				if (inner != null)
					return inner;
			}
			return null;
		}

		/// <summary>
		/// Writes a .vin file in the working folder with rows of X and Y1 and returns its full path.
		/// </summary>
		public static string Vin(string name, string title, params string[] xy)
		{
			string text = "Dalrovik Graph v4.0\r\n";
			for (int i = 0; i < xy.Length; i += 2)
				text += xy[i] + "\r\n" + xy[i + 1] + "\r\n\r\n\r\n\r\n";
			text += "********\r\nY\r\nX\r\n" + title + "\r\n1600\r\n0\r\n160\r\n0\r\n5\r\n5\r\n5\r\n5\r\n8\r\n8\r\n1\r\n0\r\n";
			File.WriteAllText(name, text);
			return Path.GetFullPath(name);
		}

		/// <summary>
		/// Whether the chart bitmap shows data set Y1 (blue) within two pixels of the point, with
		/// the point mapped as dataC.convX and convY map it.
		/// </summary>
		public static bool Y1Near(double x, double y)
		{
			int px = dataC.convX(x), py = dataC.convY(y);
			for (int i = px - 2; i <= px + 2; i++)
				for (int j = py - 2; j <= py + 2; j++)
				{
					Color c = dataC.bMap.GetPixel(i, j);
					if (c.B > 150 && c.R < 100 && c.G < 100)
						return true;
				}
			return false;
		}
	}
}
