/*
 * Drives the viewer window by calling its handlers through reflection. It checks drawing, drag and
 * drop, arrow-key browsing while the folder changes, fit, drag and zoom, the interpolation
 * setting, rotation with its save, and closing and deleting. Each test uses a fresh temporary
 * folder of small red pictures and pumps messages after any step that starts a load or a save, so
 * assertions see the finished result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Ultipicture.Tests
{
	public class MainTests
	{
		/// <summary>
		/// Pumps after the key because a move to another file loads it in the background.
		/// </summary>
		static void Key(Window_Main w, Keys key)
		{
			Ui.Call(w, "MainWindow_KeyDown", w, new KeyEventArgs(key));
			Ui.Pump(w);
		}

		/// <summary>
		/// The delta is the wheel amount, 120 per notch; other handlers ignore it.
		/// </summary>
		static void Mouse(Window_Main w, string handler, int x, int y, int delta = 0)
		{
			Ui.Call(w, handler, w, new MouseEventArgs(MouseButtons.Left, 1, x, y, delta));
		}

		static ToolStripMenuItem Item(Window_Main w, string name)
		{
			return Ui.Get<ToolStripMenuItem>(w, name);
		}

		[Fact]
		public void Open_shows_the_picture_centred_on_black()
		{
			Window_Main w = Ui.Start();
			Ui.Open(w, Ui.Picture(Ui.Folder(), "one.png", 40, 30, ImageFormat.Png));
			using (Bitmap screen = new Bitmap(w.Width, w.Height))
			using (Graphics g = Graphics.FromImage(screen))
			{
				Ui.Call(w, "MainWindow_Paint", w, new PaintEventArgs(g, w.ClientRectangle));
				// The 40 by 30 red picture is centred, so the centre pixel is red, while 30 pixels
				// left of centre lies beyond its half-width of 20 and is black.
				Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(w.Width / 2, w.Height / 2).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), screen.GetPixel(w.Width / 2 - 30, w.Height / 2).ToArgb());
			}
			w.Close();
		}

		[Fact]
		public void Drop_of_one_file_loads_it_and_of_two_does_nothing()
		{
			string dir = Ui.Folder();
			string one = Ui.Picture(dir, "one.png", 4, 4, ImageFormat.Png), two = Ui.Picture(dir, "two.png", 4, 4, ImageFormat.Png);
			Window_Main w = Ui.Start();
			Action<string[]> drop = files =>
			{
				Ui.Call(w, "MainWindow_DragDrop", w, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
				Ui.Pump(w);
			};
			drop(new[] { one, two });
			// A drop of two files loads neither, so no picture is open yet.
			Assert.Null(w.CurrentPic);
			drop(new[] { two });
			Assert.Equal(two, w.CurrentPath);
			Assert.NotNull(w.CurrentPic);
			w.Close();
		}

		[Fact]
		public void Arrows_browse_the_folder_in_order_and_follow_its_changes()
		{
			string dir = Ui.Folder();
			ArrayList sorted = new ArrayList();
			// The names differ in case and extension case. ArrayList.Sort orders the full paths
			// A.PNG, b.png, c.Jpg, the order the window is expected to browse, while the
			// extensionless file beside them stays out of the list.
			foreach (string name in new[] { "b.png", "A.PNG", "c.Jpg" })
				sorted.Add(Ui.Picture(dir, name, 4, 4, ImageFormat.Png));
			sorted.Sort();
			File.WriteAllText(Path.Combine(dir, "noext"), "");
			Window_Main w = Ui.Start();
			Ui.Open(w, (string)sorted[0]);
			// Left from the first file wraps round to the last, and Right from there comes back to
			// the first.
			Key(w, Keys.Left);
			Assert.Equal(sorted[2], w.CurrentPath);
			Key(w, Keys.Right);
			Assert.Equal(sorted[0], w.CurrentPath);
			Key(w, Keys.Right);
			Assert.Equal(sorted[1], w.CurrentPath);

			// This is the window's live list, so the folder watcher's changes show in it without
			// reading the folder again.
			ArrayList list = Ui.Get<ArrayList>(w, "FileList");
			string made = Ui.Picture(dir, "d.png", 4, 4, ImageFormat.Png), renamed = Path.Combine(dir, "e.png");
			Ui.Until(() => list.Contains(made));
			Assert.True(list.Contains(made));
			File.Move(made, renamed);
			Ui.Until(() => list.Contains(renamed) && !list.Contains(made));
			Assert.False(list.Contains(made));
			File.Delete(renamed);
			// After the delete only the three starting pictures remain, in the same order, which
			// also shows that "noext" was never listed.
			Ui.Until(() => list.Count == 3);
			Assert.Equal(sorted.ToArray(), list.ToArray());
			w.Close();
		}

		[Fact]
		public void Fit_zoom_and_drag_set_the_view()
		{
			Window_Main w = Ui.Start();
			// The picture is 200 pixels wider and 100 taller than the window, so fitting it needs
			// a scale below 1.
			Ui.Open(w, Ui.Picture(Ui.Folder(), "big.png", w.Width + 200, w.Height + 100, ImageFormat.Png));
			Assert.True(Ui.Get<float>(w, "mScale") < 1);
			// Fit is turned off here and the handler called directly, after which the picture is
			// shown at scale 1.
			Item(w, "Context_Fit").Checked = false;
			Ui.Call(w, "Context_Fit_Click", null, EventArgs.Empty);
			Assert.Equal(1f, Ui.Get<float>(w, "mScale"));

			Mouse(w, "MainWindow_MouseDown", 500, 400);
			Mouse(w, "MainWindow_MouseMove", 450, 380);
			// At scale 1 the start is centred on the overflow, at (100, 50). Dragging from (500,
			// 400) to (450, 380) moves 50 left and 20 up, giving (150, 70).
			Assert.Equal(new Point(150, 70), Ui.Get<Point>(w, "TopLeft"));
			Mouse(w, "MainWindow_MouseMove", -5000, -5000);
			// A huge move is clamped at the overflow, 200 by 100, so the picture's edge never
			// leaves the window's edge.
			Assert.Equal(new Point(200, 100), Ui.Get<Point>(w, "TopLeft"));

			Mouse(w, "MainWindow_MouseWheel", 0, 0, 120);
			// One notch of 120 takes the scale from 1 to 1.1; twenty notches up stop at 2, and
			// thirty down stop at 0.1.
			Assert.Equal(1.1, Ui.Get<float>(w, "mScale"), 3);
			Mouse(w, "MainWindow_MouseWheel", 0, 0, 120 * 20);
			Assert.Equal(2f, Ui.Get<float>(w, "mScale"));
			Mouse(w, "MainWindow_MouseWheel", 0, 0, -120 * 30);
			Assert.Equal(0.1f, Ui.Get<float>(w, "mScale"));
			w.Close();
		}

		[Fact]
		public void Interpol_item_is_checked_alone_and_saved_on_close()
		{
			Window_Main w = Ui.Start();
			ToolStripMenuItem menu = Item(w, "Context_Interpol");
			// Item 1 stands for HighQualityBilinear, and its index is what is written to the
			// configuration.
			Ui.Call(w, "Context_Interpol_DropDownItemClicked", menu, new ToolStripItemClickedEventArgs(menu.DropDownItems[1]));
			foreach (ToolStripMenuItem item in menu.DropDownItems)
				Assert.Equal(item == menu.DropDownItems[1], item.Checked);
			Assert.Equal(InterpolationMode.HighQualityBilinear, Ui.Get<InterpolationMode>(w, "mInterp"));
			w.Close();
			Assert.Equal("1", Ui.Setting("interpol"));
		}

		[Fact]
		public void Rotate_rewrites_the_file_and_reloads_it()
		{
			string dir = Ui.Folder();
			string kept = Ui.Picture(dir, "kept.png", 30, 20, ImageFormat.Png);
			Window_Main w = Ui.Start();
			ToolStripMenuItem menu = Item(w, "Context_Transform");
			// Each of these formats is rotated and rewritten in place; item 0 turns a 30 by 20
			// picture into 20 by 30.
			foreach (ImageFormat format in new[] { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Tiff })
			{
				string path = Path.Combine(dir, "turn." + format);
				// libgdiplus frees a 24 or 32 bpp RGB picture twice when it rotates it after
				// drawing it, so the BMP is an indexed one.
				using (Bitmap b = new Bitmap(30, 20, format.Equals(ImageFormat.Bmp) ? PixelFormat.Format8bppIndexed : PixelFormat.Format32bppArgb))
					b.Save(path, format);
				Ui.Open(w, path);
				Ui.Call(w, "Context_Transform_DropDownItemClicked", menu, new ToolStripItemClickedEventArgs(menu.DropDownItems[0]));
				// While the file is saved, the menu does not open and the arrows do not move on.
				CancelEventArgs opening = new CancelEventArgs();
				Ui.Call(w, "contextMenuStrip1_Opening", w, opening);
				Assert.True(opening.Cancel);
				Ui.Call(w, "MainWindow_KeyDown", w, new KeyEventArgs(Keys.Left));
				// The path is unchanged because the arrow key was ignored during the save.
				Assert.Equal(path, w.CurrentPath);
				Ui.Pump(w);
				Assert.Equal(new Size(20, 30), w.CurrentPic.Size);
				using (Image saved = Image.FromFile(path))
					Assert.Equal(new Size(20, 30), saved.Size);
			}

			// A save that fails is reported, and the picture is dropped and read again unchanged.
			Directory.CreateDirectory(kept + ".tmp");
			Ui.Open(w, kept);
			Image before = w.CurrentPic;
			string message = null;
			Ui.WhenShown(f => { message = Ui.Message(f); f.Close(); });
			Ui.Call(w, "Context_Transform_DropDownItemClicked", menu, new ToolStripItemClickedEventArgs(menu.DropDownItems[0]));
			Ui.Pump(w);
			Assert.StartsWith("Error saving file", message);
			// The old image has been disposed, so reading its Width throws ArgumentException.
			Assert.Throws<ArgumentException>(() => before.Width);
			Assert.Equal(new Size(30, 20), w.CurrentPic.Size);
			Ui.Open(w, Ui.Picture(dir, "turn.jpg", 30, 20, ImageFormat.Jpeg));
			// A JPEG is not offered the transform menu, so it is hidden once one is open.
			Assert.False(menu.Available);
			w.Close();
		}

		[Fact]
		public void Close_drops_the_picture_and_delete_shows_the_next()
		{
			string dir = Ui.Folder();
			string a = Ui.Picture(dir, "a.png", 4, 4, ImageFormat.Png), b = Ui.Picture(dir, "b.png", 4, 4, ImageFormat.Png), c = Ui.Picture(dir, "c.png", 4, 4, ImageFormat.Png);
			Window_Main w = Ui.Start();
			Ui.Open(w, b);
			// Deleting b shows the next file, c; deleting c, the last, then wraps round to a.
			Ui.Call(w, "Context_Del_Click", null, EventArgs.Empty);
			Ui.Pump(w);
			Assert.False(File.Exists(b));
			Assert.Equal(c, w.CurrentPath);
			Ui.Call(w, "Context_Del_Click", null, EventArgs.Empty);
			Ui.Pump(w);
			Assert.Equal(a, w.CurrentPath);

			Ui.Call(w, "Context_Close_Click", null, EventArgs.Empty);
			Assert.Null(w.CurrentPic);
			Assert.False(Item(w, "Context_Close").Available);
			Assert.False(Item(w, "Context_Del").Available);
			w.Close();
		}
	}
}
