/*
 * Runs the main window end to end against the checker with real folders and a loopback web server,
 * then reads the results window's lists through reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BatchHTMLValidator;
using Xunit;

public class BatchRunTests
{
	[Fact]
	public void Run_ChecksEachPageOfTheEntriesAndOpensTheResults()
	{
		// notes.txt must be skipped, so the folder contributes two pages and the URL contributes a
		// third.
		string folder = Ui.Folder("valid.html", Ui.Valid, "invalid.htm", Ui.Invalid, "notes.txt", "not a page");
		string site;
		using (Ui.Serve(Ui.Invalid, out site))
			Ui.Run(folder + "\n" + site + "page.html", results =>
			{
				var urls = Ui.Field<List<string>>(results, "lstURL");
				var files = Ui.Field<List<string>>(results, "lstFile");
				var found = Ui.Field<List<ValidationResult>>(results, "lstvld");
				// Pages are located by URL because the test assumes no order for the folder's
				// files.
				int local = urls.IndexOf(new System.Uri(Path.Combine(folder, "invalid.htm")).AbsoluteUri);
				int web = urls.IndexOf(site + "page.html");
				Assert.Equal(3, urls.Count);
				Assert.Equal(Path.Combine(folder, "invalid.htm"), files[local]);
				// The web page's file is the temp copy, so its text must equal what the server
				// sent.
				Assert.Equal(Ui.Invalid, File.ReadAllText(files[web]));
				foreach (int page in new[] { local, web })
				{
					Assert.Equal(2, found[page].NumErrors);
					Assert.Equal(1, found[page].NumWarnings);
					Assert.StartsWith("5:1,6:13) Error: An img element must have an alt attribute", found[page].lstErrors[0]);
					Assert.StartsWith("8:1,8:6) Error: The font element is obsolete.", found[page].lstErrors[1]);
					Assert.StartsWith("7:1,7:9) Warning: Section lacks heading.", found[page].lstWarnings[0]);
				}
				Assert.Equal(folder + "\n" + site + "page.html\n", Ui.Field<string>(results, "totalOutput"));
			});
	}

	[Fact]
	public void Run_GivesAPageThatCannotBeCheckedItsReasonAndGoesOn()
	{
		string folder = Ui.Folder("valid.html", Ui.Valid);
		string site;
		using (Ui.Serve(Ui.Valid, out site))
			Ui.Run(Path.Combine(folder, "missing.html") + "\n" + site + "missing.html\n" + Path.Combine(folder, "valid.html"), results =>
			{
				// treeView4 holds the failed pages; the missing file's message names the file, and
				// the download's message carries the server's 404.
				TreeView failed = Ui.Field<TreeView>(results, "treeView4");
				Assert.Equal(2, failed.Nodes.Count);
				Assert.Contains("missing.html", failed.Nodes[0].Nodes[0].Text);
				Assert.Contains("404", failed.Nodes[1].Nodes[0].Text);
				Assert.Single(Ui.Field<TreeView>(results, "treeView3").Nodes);
			});
	}
}
