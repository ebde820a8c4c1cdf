using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ultipicture.Tests
{
	/// <summary>
	/// Drives the program's windows as a user would: writes configuration.xml, starts Window_Main
	/// as Program.Main does, calls its handlers by reflection and pumps the message queue.
	/// </summary>
	static class Ui
	{
		// The test host runs from the SDK's folder, so the files beside the .exe are pointed at
		// the copies in the test's own folder.
		public static readonly string Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuration.xml");
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		static Ui()
		{
			Exif.DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exif.xml");
		}

		/// <summary>
		/// Writes configuration.xml (null: leaves it as it is) and shows the window, which runs
		/// its Load.
		/// </summary>
		public static Window_Main Start(string config = "<language>0</language><interpol>4</interpol>")
		{
			if (config != null)
				File.WriteAllText(Config, "<configuration>" + config + "</configuration>");
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Window_Main w = new Window_Main();
			typeof(Window_Main).GetField("ConfigPath", Any).SetValue(w, Config);
			w.Show();
			return w;
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Any).GetValue(o);
		}

		public static string Setting(string name)
		{
			XmlDocument config = new XmlDocument();
			config.Load(Config);
			return config.DocumentElement.SelectSingleNode(name).InnerText;
		}

		/// <summary>
		/// The text of a message box, from Mono's form for it.
		/// </summary>
		public static string Message(Form box)
		{
			return Get<string>(box, "msgbox_text");
		}

		/// <summary>
		/// Pumps until the window's workers are idle and their completions have run.
		/// </summary>
		public static void Pump(Window_Main w)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			do
			{
				Application.DoEvents();
				Thread.Sleep(10);
			} while ((Get<BackgroundWorker>(w, "OpenLePicThread").IsBusy || Get<BackgroundWorker>(w, "SaveRotateThread").IsBusy) && DateTime.Now < end);
			Application.DoEvents();
		}

		/// <summary>
		/// Pumps until the condition holds, for the folder watcher's events.
		/// </summary>
		public static void Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Runs act on the next window that opens over the viewer (a dialog or a message box).
		/// </summary>
		public static void WhenShown(Action<Form> act)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => !(x is Window_Main));
				if (f == null) return;
				t.Stop();
				act(f);
			};
			t.Start();
		}

		public static string Folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Picture(string dir, string name, int width, int height, ImageFormat format)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap b = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.Red);
				b.Save(path, format);
			}
			return path;
		}

		public static void Open(Window_Main w, string path)
		{
			Call(w, "NewDirectory", Path.GetDirectoryName(path));
			Call(w, "LoadLePic", path);
			Pump(w);
		}
	}
}
