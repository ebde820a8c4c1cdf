using System.Windows.Forms;

namespace Ultipicture
{
	/// <summary>
	/// Makes a borderless form cover the whole screen it is on. The bounds are set as well as the
	/// state, since without a window manager Maximized alone leaves the form at its designer size.
	/// </summary>
	public static class FormState
	{
		public static void Maximize(Form form)
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = Screen.FromControl(form).Bounds;
			form.WindowState = FormWindowState.Maximized;
		}
	}
}
