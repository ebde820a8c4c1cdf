/*
 * Opens the About dialog through the viewer's menu handler, then checks that it shows the assembly
 * version in English and is hidden once its OK button is clicked.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Ultipicture.Tests
{
	public class AboutTests
	{
		[Fact]
		public void About_shows_the_version_and_closes_with_its_button()
		{
			Window_Main w = Ui.Start();
			string version = null;
			Form about = null;
			Ui.WhenShown(f =>
			{
				about = f;
				version = Ui.Get<Label>(f, "Label_Version").Text;
				Ui.Get<Button>(f, "Button_OK").PerformClick();
			});
			Ui.Call(w, "Context_About_Click", null, EventArgs.Empty);
			Assert.IsType<Window_About>(about);
			Assert.Equal("Version " + typeof(Window_About).Assembly.GetName().Version, version);
			// Button_OK carries DialogResult.OK, so clicking it closes the dialog.
			Assert.False(about.Visible);
			w.Close();
		}
	}
}
