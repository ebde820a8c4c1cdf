/*
 * Checks the window's start. Settings are read from the configuration file and the window covers
 * its screen. A missing configuration or EXIF data file is reported in a message box and the
 * window ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Ultipicture.Tests
{
	public class StartTests
	{
		[Fact]
		public void Start_reads_the_configuration_and_covers_the_screen()
		{
			Window_Main w = Ui.Start("<language>0</language><interpol>2</interpol>");
			// Interpol 2 checks the third item of the menu.
			Assert.True(((ToolStripMenuItem)Ui.Get<ToolStripMenuItem>(w, "Context_Interpol").DropDownItems[2]).Checked);
			Assert.Equal(Screen.FromControl(w).Bounds, w.Bounds);
			Assert.Equal("Open...", Ui.Get<ToolStripMenuItem>(w, "Context_Open").Text);
			w.Close();
		}

		[Fact]
		public void Load_reports_a_missing_file_and_ends()
		{
			// Starts a window whose Load is expected to fail, and returns the text of the message
			// box it shows.
			string Ended(string config)
			{
				string message = null;
				Window_Main w = null;
				Ui.WhenShown(f => { message = Ui.Message(f); f.Close(); });
				try
				{
					w = Ui.Start(config);
				}
				catch (ObjectDisposedException)
				{
					// Mono shows the window after a Load that closed it.
				}
				Assert.True(w == null || w.IsDisposed);
				return message;
			}
			File.Delete(Ui.Config);
			// With the configuration deleted, its own path is named in the error.
			Assert.Equal("Error loading " + Ui.Config, Ended(null));
			Application.DoEvents();
			string data = Exif.DataPath;
			Exif.DataPath = data + ".missing";
			try
			{
				Assert.Equal("Error loading " + Exif.DataPath, Ended("<language>0</language>"));
				Assert.False(Exif.LoadData());
				// The configuration is still the one just written, so the failed start left it
				// unchanged.
				Assert.Equal("0", Ui.Setting("language"));
			}
			finally
			{
				Exif.DataPath = data;
			}

		}
	}
}
