/*
 * Opens the results window for real runs and checks its trees, its source view with highlighted
 * ranges, its saved files and the clipboard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BatchHTMLValidator;
using Xunit;

public class ResultWindowTests
{
	[Fact]
	public void Results_SortEachPageIntoItsTreeAndCountThem()
	{
		// Two valid pages, one with warnings only, one invalid, and a missing file should give
		// counts of 2, 1, 1 and 1 in the valid, warnings, errors and failed trees.
		string folder = Ui.Folder("a.html", Ui.Valid, "b.html", Ui.Valid, "c.html", Ui.WarningsOnly, "d.html", Ui.Invalid);
		Ui.Run(folder + "\n" + Path.Combine(folder, "missing.html"), results =>
		{
			Assert.Equal(2, Ui.Field<TreeView>(results, "treeView3").Nodes.Count);
			Assert.EndsWith("c.html(1 warnings)", Ui.Field<TreeView>(results, "treeView2").Nodes.Cast<TreeNode>().Single().Text);
			Assert.EndsWith("d.html(2 errors and 1 warnings)", Ui.Field<TreeView>(results, "treeView1").Nodes.Cast<TreeNode>().Single().Text);
			Assert.EndsWith("missing.html", Ui.Field<TreeView>(results, "treeView4").Nodes.Cast<TreeNode>().Single().Text);
			// The counts label must match this exact text, trailing "[1" included.
			Assert.Equal("Total Valid :  [2] Total Warnings :  [1] Total Errors :  [1] Total Files :  [1", Ui.Field<Label>(results, "label2").Text);
		});
	}

	[Fact]
	public void Source_ShowsThePageWithItsRangesAndSelectsTheClickedMessage()
	{
		string folder = Ui.Folder("d.html", Ui.Invalid);
		Ui.Run(folder, results =>
		{
			var page = Ui.Field<TreeView>(results, "treeView1").Nodes[0];
			var source = Ui.Field<RichTextBox>(results, "richTextBox1");
			var messages = Ui.Field<ListView>(results, "listView1");
			Func<string, int> at = text => source.Text.IndexOf(text, StringComparison.Ordinal);
			Func<int, bool> bold = position => { source.Select(position, 1); return source.SelectionFont.Bold; };
			// Calls the handler directly with a two-click left-button event, as a double-click on
			// the node would.
			Action<TreeNode> doubleClick = node => Ui.Call(results, "treeView_NodeMouseDoubleClick", page.TreeView, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));

			doubleClick(page.Nodes[1]);
			// The source view shows the page with each "\n" turned into Environment.NewLine.
			Assert.Equal(Ui.Invalid.Replace("\n", Environment.NewLine), source.Text);
			Assert.Equal(page.Nodes[1].Text, messages.SelectedItems.Cast<ListViewItem>().Single().Text);
			// Nodes[1] is the font error, so the caret lands at "<font>".
			Assert.Equal(at("<font>"), source.SelectionStart);
			// The img range is split around its line break; the test checks every other character
			// of the three message ranges for bold, and expects "<body>" not to be bold.
			foreach (string range in new[] { "<img", " src=\"a.png\">", "<section>", "<font>" })
				Assert.All(Enumerable.Range(at(range), range.Length), position => Assert.True(bold(position)));
			Assert.False(bold(at("<body>")));

			doubleClick(page.Nodes[2]);
			Assert.Equal(page.Nodes[2].Text, messages.SelectedItems.Cast<ListViewItem>().Single().Text);
			// Showing the page node itself clears the selection in the message list.
			Ui.Call(results, "ShowNodeSource", page);
			Assert.Empty(messages.SelectedItems);
		});
	}

	[Fact]
	public void Save_WritesTheSummaryAndAPagesErrors()
	{
		string folder = Ui.Folder("a.html", Ui.Valid, "d.html", Ui.Invalid);
		string summary = Path.Combine(folder, "summary.csv"), errors = Path.Combine(folder, "errors.csv");
		Ui.Run(folder, results =>
		{
			var page = Ui.Field<TreeView>(results, "treeView1").Nodes[0];
			string url = new Uri(Path.Combine(folder, "d.html")).AbsoluteUri;
			Ui.SaveAs(summary, () => Ui.Call(results, "toolStripButton1_Click", null, EventArgs.Empty));
			Ui.SaveAs(errors, () => Ui.MenuClick(results, page.TreeView, page, "saveErrorsWarningsToolStripMenuItem"));

			string nl = Environment.NewLine;
			// The summary lines use ";;" separators and Environment.NewLine, while the page's
			// error file below uses "\n" and ends with the three message texts.
			Assert.Equal(Ui.Field<Label>(results, "label2").Text + ";;" + nl + "Total Valid : ;;" + new Uri(Path.Combine(folder, "a.html")).AbsoluteUri + nl + nl
				+ "Total Errors : ;;" + page.Text + nl + nl + "Total Warnings : ;;" + nl + "Total Files : ;;" + nl + "Total Folders ;;" + folder + nl, File.ReadAllText(summary));
			Assert.Equal("Folder or URI name;;" + url + "\nErrorCount,2\nWarnings,1\n,Errors and Warnings\n" + page.Nodes[0].Text + page.Nodes[1].Text + page.Nodes[2].Text, File.ReadAllText(errors));
		});
	}

	[Fact]
	public void Copy_PutsThePagesUrlOrMessagesOnTheClipboard()
	{
		string folder = Ui.Folder("d.html", Ui.Invalid);
		Ui.Run(folder, results =>
		{
			var page = Ui.Field<TreeView>(results, "treeView1").Nodes[0];
			Ui.Call(results, "toolStripButton3_Click", null, EventArgs.Empty);
			// Nothing has been copied yet, so the clipboard text is empty.
			Assert.Equal("", Clipboard.GetText());
			// A message node copies its page's URL, not the message.
			Ui.MenuClick(results, page.TreeView, page.Nodes[2], "copyUrlToolStripMenuItem");
			Assert.Equal(new Uri(Path.Combine(folder, "d.html")).AbsoluteUri, Clipboard.GetText());
			Ui.MenuClick(results, page.TreeView, page.Nodes[2], "copyErrorsWarningsToolStripMenuItem");
			Assert.Equal(page.Nodes[0].Text + page.Nodes[1].Text + page.Nodes[2].Text, Clipboard.GetText());
		});
	}
}
