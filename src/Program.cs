/*
 * Starts the program by running the main viewer window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace Ultipicture
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Window_Main());
		}
	}
}
