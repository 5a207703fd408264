using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BatchHTMLValidator;

/// <summary>
/// Drives the program's windows as a user would: the main window's run, the results window it
/// opens as a dialog, and the save dialogs that window opens. Needs the checker running.
/// </summary>
static class Ui
{
	public const string Valid = "<!DOCTYPE html>\n<html lang=\"en\">\n<head><meta charset=\"utf-8\"><title>t</title></head>\n<body><p>ok</p></body>\n</html>\n";
	public const string WarningsOnly = "<!DOCTYPE html>\n<html lang=\"en\">\n<head><meta charset=\"utf-8\"><title>t</title></head>\n<body><section><p>x</p></section></body>\n</html>\n";
	// Two errors (the img across lines 5 and 6, the font on line 8) and a warning (line 7).
	public const string Invalid = "<!DOCTYPE html>\n<html lang=\"en\">\n<head><meta charset=\"utf-8\"><title>t</title></head>\n<body>\n<img\n src=\"a.png\">\n<section><p>x</p></section>\n<font>old</font>\n</body>\n</html>\n";

	public static T Field<T>(object form, string name)
	{
		return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
	}

	public static void Call(object form, string name, params object[] arguments)
	{
		form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
	}

	/// <summary>A new folder holding the given files, name and content in turn.</summary>
	public static string Folder(params string[] files)
	{
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		for (int i = 0; i < files.Length; i += 2)
			File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
		return folder;
	}

	/// <summary>Serves one page at /page.html on loopback, and 404 for any other path.</summary>
	public static HttpListener Serve(string page, out string url)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					byte[] body = Encoding.UTF8.GetBytes(page);
					if (context.Request.Url.AbsolutePath != "/page.html")
						context.Response.StatusCode = 404;
					else
						context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}) { IsBackground = true }.Start();
		url = "http://127.0.0.1:" + port + "/";
		return listener;
	}

	/// <summary>
	/// Types the entries into a new main window, clicks Validate, and hands the results window
	/// that the run opens to inspect; then closes both.
	/// </summary>
	public static void Run(string entries, Action<frmValidationResult> inspect)
	{
		using (var main = new frmMain())
		{
			Field<TextBox>(main, "txtEntries").Text = entries;
			main.Show();
			Exception[] failure = WhenOpen<frmValidationResult>(results =>
			{
				inspect(results);
				results.Close();
			});
			Field<Button>(main, "btnValidate").PerformClick();
			main.Close();
			Rethrow(failure);
		}
	}

	/// <summary>Selects the node in the results window's tree and clicks an item of its context menu.</summary>
	public static void MenuClick(frmValidationResult results, TreeView tree, TreeNode node, string item)
	{
		tree.SelectedNode = node;
		// WM_CONTEXTMENU at no point, as a right click or the menu key sends it.
		var message = new object[] { Message.Create(tree.Handle, 0x7B, tree.Handle, new IntPtr(-1)) };
		typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, message);
		Field<ToolStripMenuItem>(results, item).PerformClick();
	}

	/// <summary>Answers the next save dialog with the given path, and runs save, which opens it.</summary>
	public static void SaveAs(string path, Action save)
	{
		Exception[] failure = WhenOpen<Form>(dialog =>
		{
			foreach (Control control in dialog.Controls)
				if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
					control.Text = path;
			dialog.Controls.OfType<Button>().First(button => button.Text == "Save").PerformClick();
		});
		save();
		Rethrow(failure);
	}

	/// <summary>
	/// Once a window of type T other than those open now is shown, runs act on it. A failure is
	/// kept for the caller, so it does not escape the dialog's message loop.
	/// </summary>
	static Exception[] WhenOpen<T>(Action<T> act) where T : Form
	{
		var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		var failure = new Exception[1];
		var timer = new System.Windows.Forms.Timer { Interval = 100 };
		timer.Tick += (sender, e) =>
		{
			T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
			if (form == null)
				return;
			timer.Dispose();
			try
			{
				act(form);
			}
			catch (Exception ex)
			{
				failure[0] = ex;
				form.Close();
			}
		};
		timer.Start();
		return failure;
	}

	static void Rethrow(Exception[] failure)
	{
		if (failure[0] != null)
			ExceptionDispatchInfo.Capture(failure[0]).Throw();
	}
}
