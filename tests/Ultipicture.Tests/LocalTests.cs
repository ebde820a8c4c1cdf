/*
 * Checks the language choice made in the Options dialog. Cancel leaves the menu texts in English,
 * and Apply relabels the viewer and new windows at once. The index is written to the configuration
 * on close and read back at the next start. A missing language node resets the start to English.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace Ultipicture.Tests
{
	public class LocalTests
	{
		static void Options(Window_Main w, string button)
		{
			Ui.WhenShown(f =>
			{
				// Index 1 is fr-FR in Local.Cultures, the order the combo box follows.
				Ui.Get<ComboBox>(f, "Combo_Language").SelectedIndex = 1;
				Ui.Get<Button>(f, button).PerformClick();
			});
			Ui.Call(w, "Context_Options_Click", null, EventArgs.Empty);
		}

		[Fact]
		public void Options_relabels_the_windows_and_the_language_is_saved_on_close()
		{
			Window_Main w = Ui.Start();
			Options(w, "Button_Cancel");
			Assert.Equal("Open...", Ui.Get<ToolStripMenuItem>(w, "Context_Open").Text);
			Options(w, "Button_Apply");
			Assert.Equal("Ouvrir...", Ui.Get<ToolStripMenuItem>(w, "Context_Open").Text);
			Assert.Equal("Outils EXIF", new Window_Tools(null).Text);
			w.Close();
			Assert.Equal("1", Ui.Setting("language"));

			// Switches back to English and starts with the configuration left as written, so
			// French at this start can come only from the saved "1".
			Local.SetLanguage(Local.Culture_enUS);
			w = Ui.Start(null);
			Assert.Equal("Quitter", Ui.Get<ToolStripMenuItem>(w, "Context_Quit").Text);
			w.Close();

			// A language that is not offered leaves nothing selected, and Apply keeps it.
			Local.SetLanguage(new CultureInfo("de-DE"));
			Window_Options options = new Window_Options();
			options.Show();
			Ui.Get<Button>(options, "Button_Apply").PerformClick();
			Assert.Equal(DialogResult.OK, options.DialogResult);
			Assert.Equal("de-DE", Local.GetLanguage().Name);
			Local.SetLanguage(Local.Culture_enUS);
		}

		[Fact]
		public void Without_a_language_node_the_start_is_in_English()
		{
			// French is set first so the test shows the start actively switching to English, not
			// just keeping it.
			Local.SetLanguage(Local.Cultures[1]);
			Window_Main w = Ui.Start("<interpol>4</interpol>");
			Assert.Equal(Local.Culture_enUS, Local.GetLanguage());
			Assert.Equal("Quit", Ui.Get<ToolStripMenuItem>(w, "Context_Quit").Text);
			w.Close();
		}
	}
}
