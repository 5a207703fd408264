using System;
using System.IO;
using System.Windows.Forms;

namespace Licensing
{
	/// <summary>
	/// Records exceptions with their time in error.log beside the program.
	/// </summary>
	static class ErrorLog
	{
		public static void Log(Exception ex)
		{
			File.AppendAllText(Path.Combine(Application.StartupPath, "error.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex + Environment.NewLine);
		}
	}
}
