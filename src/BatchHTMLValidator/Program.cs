using System;
using System.Windows.Forms;
using Licensing;

namespace BatchHTMLValidator
{
	static class Program
	{
		/// <summary>
		/// Runs the licence check, which opens the main window for a licensed copy or the trial
		/// dialog. An exception from the check is logged and shown, and the program ends.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			try
			{
				LicenseChecker.CheckLicense();
			}
			catch (Exception ex)
			{
				ErrorLog.Log(ex);
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
