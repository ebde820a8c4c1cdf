using System.Globalization;
using System.Resources;
using System.Threading;

namespace Ultipicture
{
	/// <summary>
	/// The language of every window: the string table, and the cultures offered in Options.
	/// </summary>
	public static class Local
	{
		public static ResourceManager ResManager = new ResourceManager("Ultipicture.Strings", typeof(Local).Assembly);
		public static CultureInfo Culture_enUS = new CultureInfo("en-US");
		/// <summary>
		/// The index is the "language" number in the configuration file and the item order of the
		/// Options combo box, so CulturesNames follows the same order.
		/// </summary>
		public static CultureInfo[] Cultures = {Culture_enUS, new CultureInfo("fr-FR")};
		public static string[] CulturesNames = {"English", "Français"};

		/// <summary>
		/// ResManager answers in the UI culture of the calling thread, which is the UI thread.
		/// </summary>
		public static void SetLanguage(CultureInfo culture)
		{
			Thread.CurrentThread.CurrentUICulture = culture;
		}

		public static CultureInfo GetLanguage()
		{
			return Thread.CurrentThread.CurrentUICulture;
		}
	}
}
