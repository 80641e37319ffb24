/*
 * Turns on visual styles and runs FormMain as the application's main window until it closes.
 */
namespace MyMoney
{
	using System;
	using System.Windows.Forms;

	static class Program
	{
		/// <summary>
		/// 應用程式的主要進入點。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}
	}
}
