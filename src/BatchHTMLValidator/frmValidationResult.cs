/*
 * Shows the outcome of a batch validation run and lets the user inspect each checked document. The
 * constructor takes three lists that line up by index (address, validation result, local copy of
 * the source) plus a totals text. FillTreeView sorts every result into one of four trees. It
 * stores the index in each top-level node's Tag, while message child nodes keep a null Tag.
 * Double-clicking a message, or choosing show source from the context menu, goes through
 * ShowNodeSource to GetFileText, which reloads the local file, rebuilds it line by line and
 * highlights every reported range. The other handlers export summaries, messages or the shown
 * source to files, the clipboard or an external program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Licensing;
namespace BatchHTMLValidator
{
	/// <summary>
	/// Every handler here turns a tree node back into an index into the three parallel lists, from
	/// the node's own Tag or, for a message node, from its parent's Tag.
	/// </summary>
	public class frmValidationResult : CustomForm
	{
		/// <summary>
		/// One address per result; lblFile shows the entry for the opened result, and the context
		/// menu opens or copies it.
		/// </summary>
		private List<string>lstURL;
		/// <summary>
		/// Each error and warning message must start with "startLine:startCol,endLine:endCol)" for
		/// GetFileText to locate it in the source.
		/// </summary>
		private List<ValidationResult>lstvld;
		/// <summary>
		/// Paths of the local source files, read by GetFileText and handed to the browser by
		/// openInIE_Click.
		/// </summary>
		private List<string> lstFile;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TreeView treeView1;
		private TreeView treeView2;
		private TabPage tabPage3;
		private TreeView treeView3;
		private TabPage tabPage4;
		private TreeView treeView4;
		private Button button1;
		private Label label2;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButton1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Appended as the last section of the summary export.
		/// </summary>
		private string totalOutput = "";
		/// <summary>
		/// Stops ShowNodeSource from starting again while a source is still loading.
		/// </summary>
		private bool isBusy = false;
		private TabPage tabPage5;
		private ListView listView1;
		private ColumnHeader columnHeader1;
		private RichTextBox richTextBox1;
		/// <summary>
		/// GetFileText replaces this with its line-splitting pattern on every call.
		/// </summary>
		private Regex lineRegex = new Regex("\\([0-9]+[.,][0-9]+\\):");
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem openUrlToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyUrlToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyErrorsWarningsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveErrorsWarningsToolStripMenuItem;
		private RichTextBox details_tb;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.ToolStripMenuItem showSourceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openInIEToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// InitializeComponent must run first because FillTreeView adds nodes to the trees it
		/// creates. FillTreeView works from the parameters, so storing the fields after it is fine.
		/// </summary>
		public frmValidationResult(List<string>_lstURL, List<ValidationResult> _lstvld, List<string> _lstFile, string totaloutput)
		{
			InitializeComponent();
			FillTreeView(_lstURL,_lstvld);
			totalOutput = totaloutput;
			lstURL = _lstURL;
			lstvld = _lstvld;
			lstFile = _lstFile;
		}
		/// <summary>
		/// A result with no errors, no warnings and no Error flag goes to treeView3; no counts but
		/// the Error flag goes to treeView4, with ErrorMsg as a child; warnings only go to
		/// treeView2; any error goes to treeView1. A result with warnings and no errors lands in
		/// treeView2 even when Error is set.
		/// </summary>
		private void FillTreeView(List<string> urls, List<ValidationResult> results)
		{
			for (int i=0;i < results.Count;i++)
			{
				try
				{
					if (results[i].NumErrors == 0 && results[i].NumWarnings == 0 && !results[i].Error)
					{
						treeView3.Nodes.Add(urls[i]);
						// The Tag holds the index into the parallel lists. The handlers that read
						// a selected node rely on it being set on top-level nodes only.
						treeView3.Nodes[treeView3.Nodes.Count - 1].Tag = i;
					}
					else if (results[i].NumErrors == 0 && results[i].NumWarnings == 0 && results[i].Error)
					{
						TreeNode node = treeView4.Nodes.Add(urls[i]);
						treeView4.Nodes[treeView4.Nodes.Count - 1].Tag = i;
						node.Nodes.Add(results[i].ErrorMsg);
					}
					else if (results[i].NumErrors == 0 && results[i].NumWarnings > 0)
					{
						TreeNode node = treeView2.Nodes.Add(urls[i] + "(" + results[i].NumWarnings + " warnings)");
						treeView2.Nodes[treeView2.Nodes.Count - 1].Tag = i;
						for (int j = 0;j < results[i].lstWarnings.Count;j++)
							node.Nodes.Add(results[i].lstWarnings[j]);
					}
					else if (results[i].NumErrors > 0)
					{
						TreeNode node = treeView1.Nodes.Add(urls[i]+"("+results[i].NumErrors + " errors and " + results[i].NumWarnings+" warnings)");
						treeView1.Nodes[treeView1.Nodes.Count - 1].Tag = i;
						// Errors are added first, then warnings, each in list order.
						// ShowNodeSource counts children in this same order to find a message's
						// position in lstErrors or lstWarnings.
						for (int k = 0;k < results[i].lstErrors.Count;k++)
							node.Nodes.Add(results[i].lstErrors[k]);
						for (int k = 0;k < results[i].lstWarnings.Count;k++)
							node.Nodes.Add(results[i].lstWarnings[k]);
					}
				}
				catch (Exception ex)
				{
					// A result whose address or lists throw is logged and left out of every tree.
					ErrorLog.Log(ex);
				}
			}

			// The totals are node counts of the trees, so a result skipped by the catch above is
			// not counted.
			label2.Text = Localizer.Translate("Total Valid : ") + " [" + treeView3.Nodes.Count + "] " + Localizer.Translate("Total Warnings : ") + " [" + treeView2.Nodes.Count + "] " + Localizer.Translate("Total Errors : ") + " [" + treeView1.Nodes.Count + "] "+ Localizer.Translate("Total Files : ") + " [" + treeView4.Nodes.Count;
		}
		/// <summary>
		/// Only the errors and warnings trees get double-click and the context menu, so the menu
		/// handlers see one of those two trees as SourceControl.
		/// </summary>
		private void frmValidationResult_Load(object sender, EventArgs e)
		{
			this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
			this.treeView2.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
			this.listView1.Click += new System.EventHandler(this.listView1_Click);
			this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
			this.treeView2.ContextMenuStrip = this.contextMenuStrip1;
		}
		/// <summary>
		/// The item's Tag is the character offset GetFileText stored for that message. The caret
		/// moves there and the box scrolls to it, while details_tb shows the full message.
		/// </summary>
		private void listView1_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems != null && listView1.SelectedItems.Count > 0)
			{
				var listViewItem = listView1.SelectedItems[0];
				int position = (int)listViewItem.Tag;
				this.details_tb.Text = listViewItem.Text;
				this.richTextBox1.SelectionStart = position;
				this.richTextBox1.ScrollToCaret();
			}
		}
		/// <summary>
		/// Finds which result and which message the node stands for, then hands them to
		/// GetFileText.
		/// </summary>
		private void ShowNodeSource(TreeNode node)
		{
			if (isBusy)
				return;
			// The busy flag and cursor are reset in finally. An exception from GetFileText, such
			// as an unreadable file or a message in another form, still releases the guard but
			// goes on to the caller.
			try{
				isBusy = true;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				int i;
				TreeNode parentNode;
				// Top-level nodes carry the index themselves; message nodes take it from their
				// parent.
				if (node.Tag != null)
				{
					i = (int)node.Tag;
					parentNode = node;
				}
				else
				{
					i = (int)node.Parent.Tag;
					parentNode = node.Parent;
				}
				int errorIndex = 0;
				int warningIndex = 0;
				bool selectedIsWarning = false;
				// Counts the children of the same kind that come before the node, telling errors
				// from warnings by whether the text contains "Error" or "Warning". Example: with
				// children E1, E2, W1, W2 and W2 selected, the loop stops at errorIndex 2,
				// warningIndex 1, selectedIsWarning true, so GetFileText gets 1 and isError false.
				// When the node is the parent itself, nothing matches, errorIndex ends at the
				// number of error children, and no list item is preselected.
				for (int f = 0;f < parentNode.Nodes.Count;f++)
				{
					if (parentNode.Nodes[f].Text.Contains("Error"))
					{
						if (parentNode.Nodes[f] == node)
						{
							selectedIsWarning = false;
							break;
						}
						errorIndex++;
					}
					else if (parentNode.Nodes[f].Text.Contains("Warning"))
					{
						if (parentNode.Nodes[f] == node)
						{
							selectedIsWarning = true;
							break;
						}
						warningIndex++;
					}
				}
				GetFileText(i, selectedIsWarning?warningIndex:errorIndex,!selectedIsWarning);
			}
			finally
			{
				isBusy = false;
				this.Cursor = null;
			}
		}
		/// <summary>
		/// Top-level nodes have no parent and are ignored; only message nodes open the source.
		/// </summary>
		private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Parent != null)
			{
				if (e.Node.Parent.Tag == null)
					return;
				ShowNodeSource(e.Node);
			}
		}
		/// <summary>
		/// Fills the source tab for result index: the rebuilt text in richTextBox1 and one list
		/// item per message. The message at selectedIndex in the list picked by isError is
		/// preselected.
		/// </summary>
		private void GetFileText(int index, int selectedIndex, bool isError)
		{
			// Shown first: Mono drops the formatting of a rich text box that is shown after it.
			this.tabControl1.SelectedTab= tabPage5; 
			this.richTextBox1.Text = "";
			this.richTextBox1.SelectionStart = 0;
			this.richTextBox1.SelectionLength = 0;
			this.richTextBox1.SelectionBackColor = System.Drawing.Color.White;
			this.richTextBox1.SelectionFont = new System.Drawing.Font(this.richTextBox1.Font, System.Drawing.FontStyle.Regular);
			this.richTextBox1.WordWrap = false;
			this.listView1.HideSelection = false;
			this.richTextBox1.Multiline = true;
			this.lblFile.Text = lstURL[index];
			this.listView1.Items.Clear();
			string sourceFilename = lstFile[index];
			string text = System.IO.File.ReadAllText(sourceFilename, System.Text.Encoding.Default);
			// Turns \r\n, \n\r and lone \r into \n, then into Environment.NewLine, so the pattern
			// sees one kind of terminator. The order matters: replacing lone \r first would split
			// each \r\n into two breaks.
			text = text.Replace("\r\n", "\n");
			text = text.Replace("\n\r", "\n");
			text = text.Replace("\r", "\n");
			text = text.Replace("\n", System.Environment.NewLine);
			string newLine = System.Environment.NewLine;
			// Each match is one line with its terminator. A final line with no terminator is not
			// matched and is handled after the loop.
			lineRegex = new Regex(".*(?:\\([0-9]+[.,][0-9]+\\):[?]" + newLine + "|\\<[?]" + newLine + "|\\[[?]" + newLine + "|" + newLine + ")");
			var matches= lineRegex.Matches(text);
			var lineStarts = new List<int>();
			// lineStarts[k] is the offset of line k+1 in the rebuilt text. Example: lines "ab" and
			// "cde" give 0, 3 and 7.
			lineStarts.Add(0);
			var imageList = new ImageList();
			imageList.Images.Add("Error", AppResources.delete);
			imageList.Images.Add("Warning", AppResources.information);
			listView1.SmallImageList = imageList;
			var sb = new System.Text.StringBuilder();
			int position = 0;
			for (int i = 0;i < matches.Count;i++)
			{
				var line= matches[i].Value;
				// These checks strip the terminator whether Environment.NewLine is "\r\n" or "\n".
				// On Windows the first removes the \n and the second the \r.
				if (line.EndsWith(System.Environment.NewLine)) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				if (line.EndsWith("\r")) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				if (line.EndsWith(System.Environment.NewLine)) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				// Each break counts as one character, matching the offsets of the rich text box,
				// which holds a line break as a single character.
				position += line.Length +1;
				line += System.Environment.NewLine;
				sb.Append(line);
				lineStarts.Add(position);
			}
			// Takes the text after the last break, or all of it if there is none. It is added only
			// when non-empty, so a file ending in a break gets no extra line.
			int lastBreak = text.LastIndexOf(System.Environment.NewLine);
			string lastLine = lastBreak < 0 ? text : text.Substring(lastBreak + System.Environment.NewLine.Length);
			if (lastLine != string.Empty)
			{
				var line= lastLine;
				if (line.EndsWith(System.Environment.NewLine)) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				if (line.EndsWith("\r")) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				if (line.EndsWith(System.Environment.NewLine)) 
				{
					line = 
						line.Substring(0, line.Length - 1);
				}
				position += line.Length +1;
				line += System.Environment.NewLine;
				sb.Append(line);
				lineStarts.Add(position);
			}
			this.richTextBox1.Text = sb.ToString();
			int selectedPos = 0;
			// Line and column numbers are one-based. A message in any other form makes int.Parse,
			// Substring or the lineStarts lookup throw.
			for (int f = 0;f < lstvld[index].lstErrors.Count;f++)
			{
				string message = lstvld[index].lstErrors[f];
				int idx1 = message.IndexOf(":");
				int startLine = int.Parse(message.Substring(0, idx1));
				int idx2 = message.IndexOf(",");
				int startCol = int.Parse(message.Substring(idx1 + 1, idx2 - idx1 - 1));
				int idx3 = message.IndexOf(":", idx2);
				int idx4 = message.IndexOf(")", idx2);
				int endLine = int.Parse(message.Substring(idx2 + 1, idx3 - idx2 - 1));
				int endCol = int.Parse(message.Substring(idx3 + 1, idx4 - idx3 - 1));

				// Example: "3:2,3:4) ..." with lineStarts[2] = 7 gives start 8, end 11 and a
				// highlighted length of 4. A negative length is clamped to zero.
				int start = lineStarts[startLine - 1] + startCol-1;
				int end = lineStarts[endLine - 1] + endCol;
				this.richTextBox1.SelectionStart = start;
				this.richTextBox1.SelectionLength = System.Math.Max(0, end-start+1);
				this.richTextBox1.SelectionBackColor = System.Drawing.Color.Yellow;
				this.richTextBox1.SelectionFont = new System.Drawing.Font(this.richTextBox1.Font, System.Drawing.FontStyle.Bold);
				// Collapsing the selection and setting white, regular formatting leaves the
				// caret's formatting plain before the next range is marked.
				this.richTextBox1.SelectionLength = 0;
				this.richTextBox1.SelectionBackColor = System.Drawing.Color.White;
				this.richTextBox1.SelectionFont = new System.Drawing.Font(this.richTextBox1.Font, System.Drawing.FontStyle.Regular);

				var item = listView1.Items.Add(message);
				// Keeps the offset so listView1_Click can jump back to this message.
				item.Tag = start;
				item.ImageKey = "Error";
				// An error is selected only when its position matches selectedIndex and an error
				// was requested.
				if (f == selectedIndex && isError)
				{
					selectedPos = start;
					this.listView1.Items[this.listView1.Items.Count - 1].Selected = true;
				}
			}
			// Warnings go through the same steps, highlighted orange instead of yellow.
			for (int f = 0;f < lstvld[index].lstWarnings.Count;f++)
			{
				string message = lstvld[index].lstWarnings[f];
				int idx1 = message.IndexOf(":");
				int startLine = int.Parse(message.Substring(0, idx1));
				int idx2 = message.IndexOf(",");
				int startCol = int.Parse(message.Substring(idx1 + 1, idx2 - idx1 - 1));
				int idx3 = message.IndexOf(":", idx2);
				int idx4 = message.IndexOf(")", idx2);
				int endLine = int.Parse(message.Substring(idx2 + 1, idx3 - idx2 - 1));
				int endCol = int.Parse(message.Substring(idx3 + 1, idx4 - idx3 - 1));

				int start = lineStarts[startLine - 1] + startCol-1;
				int end = lineStarts[endLine - 1] + endCol;
				this.richTextBox1.SelectionStart = start;
				this.richTextBox1.SelectionLength = System.Math.Max(0, end-start +1);
				this.richTextBox1.SelectionBackColor = System.Drawing.Color.Orange;
				this.richTextBox1.SelectionFont = new System.Drawing.Font(this.richTextBox1.Font, System.Drawing.FontStyle.Bold);
				this.richTextBox1.SelectionLength = 0;
				this.richTextBox1.SelectionBackColor = System.Drawing.Color.White;
				this.richTextBox1.SelectionFont = new System.Drawing.Font(this.richTextBox1.Font, System.Drawing.FontStyle.Regular);

				var item = listView1.Items.Add(message);
				item.Tag = start;
				item.ImageKey = "Warning";

				if (f == selectedIndex && !isError)
				{
					selectedPos = start;
					this.listView1.Items[this.listView1.Items.Count - 1].Selected = true;
				}
			}
			// Moves the caret to the preselected message, or to the start when none was chosen.
			this.richTextBox1.SelectionStart = selectedPos;
		}
		private void button1_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it was shown with ShowDialog.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		/// <summary>
		/// Exports the totals line, then the node labels of each tree under its heading, with ";;"
		/// after each heading, and finally totalOutput.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			this.saveFileDialog1.FileName = "";
			saveFileDialog1.Filter = "Excel Sheet|*.csv";
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string data = label2.Text + ";;";
				data += "\n";
				data = data+Localizer.Translate("Total Valid : ") + ";;";
				for (int ff = 0; ff < treeView3.Nodes.Count; ff++)
					data += treeView3.Nodes[ff].Text + "\n";
				data += "\n";
				data = data + Localizer.Translate("Total Errors : ") + ";;";
				for (int ff = 0; ff < treeView1.Nodes.Count; ff++)
					data += treeView1.Nodes[ff].Text + "\n";
				data += "\n";
				data = data + Localizer.Translate("Total Warnings : ") + ";;";
				for (int ff = 0; ff < treeView2.Nodes.Count; ff++)
					data += treeView2.Nodes[ff].Text + "\n";
				data += "\n";
				data = data + Localizer.Translate("Total Files : ") + ";;";
				for (int ff = 0; ff < treeView4.Nodes.Count; ff++)
					data += treeView4.Nodes[ff].Text + "\n";

				data += "\n";
				data = data + Localizer.Translate("Total Folders ") + ";;";
				data += totalOutput;
				data = data.Replace("\r\n", "\n");
				data = data.Replace("\n", System.Environment.NewLine);


				System.IO.File.WriteAllText(saveFileDialog1.FileName, data);

			}
		}
		/// <summary>
		/// A selected message node resolves to its parent's index.
		/// </summary>
		private void openUrl_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			int index = 0;
			if (tree.SelectedNode.Tag == null)
				index = (int)tree.SelectedNode.Parent.Tag;
			else
				index = (int)tree.SelectedNode.Tag;

			// Process.Start hands the address to the shell, which opens it with the default
			// handler.
			Process.Start(lstURL[index]);
		}
		private void copyUrl_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			int index = 0;
			if (tree.SelectedNode.Tag == null)
				index = (int)tree.SelectedNode.Parent.Tag;
			else
				index = (int)tree.SelectedNode.Tag;
			System.Windows.Forms.Clipboard.Clear();
			System.Windows.Forms.Clipboard.SetText(lstURL[index]);
		}
		/// <summary>
		/// Messages are joined with no separator between them.
		/// </summary>
		private void copyErrorsWarnings_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			int index = 0;
			if (tree.SelectedNode.Tag == null)
				index = (int)tree.SelectedNode.Parent.Tag;
			else
				index = (int)tree.SelectedNode.Tag;
			string data = "";
			for (int f = 0; f < lstvld[index].lstErrors.Count; f++)
				data += lstvld[index].lstErrors[f];
			for (int f = 0; f < lstvld[index].lstWarnings.Count; f++)
				data += lstvld[index].lstWarnings[f];
			System.Windows.Forms.Clipboard.Clear();
			System.Windows.Forms.Clipboard.SetText(data);
		}
		/// <summary>
		/// Writes one result's report: the address, the error and warning counts, a heading, then
		/// every message joined without separators.
		/// </summary>
		private void saveErrors_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			int index = 0;
			if (tree.SelectedNode.Tag == null)
				index = (int)tree.SelectedNode.Parent.Tag;
			else
				index = (int)tree.SelectedNode.Tag;
			this.saveFileDialog1.FileName = lstURL[index].Replace("http://","").Replace("file:///","").Replace(" ","-")+".csv";
			saveFileDialog1.Filter = "Excel Sheet|*.csv";
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string data = "";
				data = data + Localizer.Translate("Folder or URI name") + ";;" + lstURL[index] + "\n";
				data = data + Localizer.Translate("ErrorCount") + ","+lstvld[index].lstErrors.Count + "\n";
				data = data + Localizer.Translate("Warnings") + ","+lstvld[index].lstWarnings.Count + "\n";
				data = data + Localizer.Translate(",Errors and Warnings") + "\n";
				for (int f = 0; f < lstvld[index].lstErrors.Count; f++)
					data += lstvld[index].lstErrors[f];
				for (int f = 0; f < lstvld[index].lstWarnings.Count; f++)
					data += lstvld[index].lstWarnings[f];
				System.IO.File.WriteAllText(saveFileDialog1.FileName, data);
			}
		}
		/// <summary>
		/// A message node is replaced by its parent, so ShowNodeSource gets a top-level node and
		/// opens the source with no message preselected.
		/// </summary>
		private void showSource_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			TreeNode tn=null;
			if (tree.SelectedNode.Tag == null)
				tn=tree.SelectedNode.Parent;
			else
			{
				tn=tree.SelectedNode;
			}
			ShowNodeSource(tn);
		}
		private void openInIE_Click(object sender, EventArgs e)
		{
			var menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
			var menu= (System.Windows.Forms.ContextMenuStrip)menuItem.Owner;
			var tree= (System.Windows.Forms.TreeView)menu.SourceControl;
			int index = 0;
			if (tree.SelectedNode.Tag == null)
				index=(int)tree.SelectedNode.Parent.Tag;
			else
				index = (int)tree.SelectedNode.Tag;
			// Opens the local copy, not the address, and quotes the path so that spaces stay
			// inside one argument.
			Process.Start("iexplore.exe", "\"" + lstFile[index] + "\"");
		}
		private void toolStripButton3_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.Clipboard.Clear();
			// Copies the source exactly as rebuilt for display. SetText refuses an empty text, so
			// before any source is shown the clipboard is only cleared.
			if (richTextBox1.Text != "")
				System.Windows.Forms.Clipboard.SetText(richTextBox1.Text);
		}
		/// <summary>
		/// Saves the displayed source as rebuilt by GetFileText; the file is empty if no source has
		/// been shown.
		/// </summary>
		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			saveFileDialog1.Filter = "Text File|*.txt";
			saveFileDialog1.FileName="";
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.IO.File.WriteAllText(saveFileDialog1.FileName, richTextBox1.Text);
			}
		}
		/// <summary>
		/// Releases the components container, which owns the tooltip and the context menu, then the
		/// base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout: texts and positions come from the form's resources, and the
		/// show-source menu item uses the resource key "c2BValidateToolStripMenuItem".
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmValidationResult));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.treeView2 = new System.Windows.Forms.TreeView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.treeView3 = new System.Windows.Forms.TreeView();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.treeView4 = new System.Windows.Forms.TreeView();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.lblFile = new System.Windows.Forms.Label();
			this.details_tb = new System.Windows.Forms.RichTextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openUrlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openInIEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyUrlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyErrorsWarningsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveErrorsWarningsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.treeView1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// treeView1
			// 
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.Name = "treeView1";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.treeView2);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// treeView2
			// 
			resources.ApplyResources(this.treeView2, "treeView2");
			this.treeView2.Name = "treeView2";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.treeView3);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// treeView3
			// 
			resources.ApplyResources(this.treeView3, "treeView3");
			this.treeView3.Name = "treeView3";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.treeView4);
			resources.ApplyResources(this.tabPage4, "tabPage4");
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// treeView4
			// 
			resources.ApplyResources(this.treeView4, "treeView4");
			this.treeView4.Name = "treeView4";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.lblFile);
			this.tabPage5.Controls.Add(this.details_tb);
			this.tabPage5.Controls.Add(this.listView1);
			this.tabPage5.Controls.Add(this.richTextBox1);
			resources.ApplyResources(this.tabPage5, "tabPage5");
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.BackColor = System.Drawing.Color.LightGray;
			this.lblFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFile.Name = "lblFile";
			// 
			// details_tb
			// 
			resources.ApplyResources(this.details_tb, "details_tb");
			this.details_tb.Name = "details_tb";
			// 
			// listView1
			// 
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.SmallIcon;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// richTextBox1
			// 
			resources.ApplyResources(this.richTextBox1, "richTextBox1");
			this.richTextBox1.Name = "richTextBox1";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.Image = global::Licensing.AppResources.exit;
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripButton1
			// 
			resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
			this.toolStripButton1.Image = global::Licensing.AppResources.disk_blue1;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripButton2
			// 
			resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
			this.toolStripButton2.Image = global::Licensing.AppResources.disk_green;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// toolStripButton3
			// 
			resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
			this.toolStripButton3.Image = global::Licensing.AppResources.copy1;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSourceToolStripMenuItem,
            this.openUrlToolStripMenuItem,
            this.openInIEToolStripMenuItem,
            this.copyUrlToolStripMenuItem,
            this.copyErrorsWarningsToolStripMenuItem,
            this.saveErrorsWarningsToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// c2BValidateToolStripMenuItem
			// 
			this.showSourceToolStripMenuItem.Image = global::Licensing.AppResources.edit;
			this.showSourceToolStripMenuItem.Name = "c2BValidateToolStripMenuItem";
			resources.ApplyResources(this.showSourceToolStripMenuItem, "c2BValidateToolStripMenuItem");
			this.showSourceToolStripMenuItem.Click += new System.EventHandler(this.showSource_Click);
			// 
			// openUrlToolStripMenuItem
			// 
			this.openUrlToolStripMenuItem.Image = global::Licensing.AppResources.flash;
			this.openUrlToolStripMenuItem.Name = "openUrlToolStripMenuItem";
			resources.ApplyResources(this.openUrlToolStripMenuItem, "openUrlToolStripMenuItem");
			this.openUrlToolStripMenuItem.Click += new System.EventHandler(this.openUrl_Click);
			// 
			// openInIEToolStripMenuItem
			// 
			this.openInIEToolStripMenuItem.Name = "openInIEToolStripMenuItem";
			resources.ApplyResources(this.openInIEToolStripMenuItem, "openInIEToolStripMenuItem");
			this.openInIEToolStripMenuItem.Click += new System.EventHandler(this.openInIE_Click);
			// 
			// copyUrlToolStripMenuItem
			// 
			this.copyUrlToolStripMenuItem.Image = global::Licensing.AppResources.copy;
			this.copyUrlToolStripMenuItem.Name = "copyUrlToolStripMenuItem";
			resources.ApplyResources(this.copyUrlToolStripMenuItem, "copyUrlToolStripMenuItem");
			this.copyUrlToolStripMenuItem.Click += new System.EventHandler(this.copyUrl_Click);
			// 
			// copyErrorsWarningsToolStripMenuItem
			// 
			this.copyErrorsWarningsToolStripMenuItem.Name = "copyErrorsWarningsToolStripMenuItem";
			resources.ApplyResources(this.copyErrorsWarningsToolStripMenuItem, "copyErrorsWarningsToolStripMenuItem");
			this.copyErrorsWarningsToolStripMenuItem.Click += new System.EventHandler(this.copyErrorsWarnings_Click);
			// 
			// saveErrorsWarningsToolStripMenuItem
			// 
			this.saveErrorsWarningsToolStripMenuItem.Image = global::Licensing.AppResources.disk_blue;
			this.saveErrorsWarningsToolStripMenuItem.Name = "saveErrorsWarningsToolStripMenuItem";
			resources.ApplyResources(this.saveErrorsWarningsToolStripMenuItem, "saveErrorsWarningsToolStripMenuItem");
			this.saveErrorsWarningsToolStripMenuItem.Click += new System.EventHandler(this.saveErrors_Click);
			// 
			// frmValidationResult
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tabControl1);
			this.Name = "frmValidationResult";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmValidationResult_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
