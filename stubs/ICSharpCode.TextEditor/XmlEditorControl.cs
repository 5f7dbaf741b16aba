// Stand-in for the XML editor control (ICSharpCode.XmlEditor), which no registry serves: a
// RichTextBox with the document, element-name completion from a schema and folding of multi-line
// elements. Only the members the program calls are here; the Show* settings are kept, not drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.XmlEditor
{
	/// <summary>
	/// Unlike the library's class, which compiles the schema and offers the elements, attributes
	/// and values that fit the caret's place, this stub keeps only the distinct name attributes of
	/// xs:element declarations, sorted ordinally.
	/// </summary>
	public class XmlSchemaCompletionData
	{
		private readonly List<string> elementNames = new List<string>();

		/// <summary>Reads the names of the schema's elements.</summary>
		public XmlSchemaCompletionData(XmlTextReader reader)
		{
			using (reader)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "element"
						&& reader.NamespaceURI == "http://www.w3.org/2001/XMLSchema")
					{
						string name = reader.GetAttribute("name");
						if (name != null && !elementNames.Contains(name))
							elementNames.Add(name);
					}
				}
			}
			elementNames.Sort(StringComparer.Ordinal);
		}

		internal IList<string> ElementNames
		{
			get { return elementNames; }
		}
	}

	public class XmlSchemaCompletionDataCollection : Collection<XmlSchemaCompletionData>
	{
	}

	public class XmlEditorControl : UserControl
	{
		private static readonly Regex Tag = new Regex(@"<!--.*?-->|<(/?)([^\s>/!?]+)[^>]*?(/?)>", RegexOptions.Singleline);
		private readonly RichTextBox textBox = new RichTextBox();
		private readonly ListBox completionList = new ListBox();
		private readonly TextDocument document;
		private readonly Stack<string> undoStack = new Stack<string>();
		private readonly Stack<string> redoStack = new Stack<string>();
		private string lastText = "";
		private string foldedText;
		private bool switchingView;

		public XmlEditorControl()
		{
			document = new TextDocument(this);
			ActiveTextAreaControl = new TextAreaControl(this);
			textBox.Dock = DockStyle.Fill;
			textBox.AcceptsTab = true;
			textBox.WordWrap = false;
			textBox.DetectUrls = false;
			textBox.HideSelection = false;
			textBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10F);
			textBox.TextChanged += delegate
			{
				if (switchingView)
					return;
				// Each change of the text is one step of the editor's own history.
				if (textBox.Text != lastText)
				{
					undoStack.Push(lastText);
					redoStack.Clear();
					lastText = textBox.Text;
				}
				document.OnDocumentChanged();
			};
			textBox.KeyPress += TextBox_KeyPress;
			completionList.Visible = false;
			completionList.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter)
					InsertCompletion();
				else if (e.KeyCode == Keys.Escape)
					CloseCompletion();
			};
			completionList.DoubleClick += delegate { InsertCompletion(); };
			completionList.Leave += delegate { completionList.Visible = false; };
			// Typing on closes the list and goes on in the text.
			completionList.KeyPress += delegate(object sender, KeyPressEventArgs e)
			{
				if (char.IsControl(e.KeyChar))
					return;
				CloseCompletion();
				textBox.SelectedText = e.KeyChar.ToString();
				e.Handled = true;
			};
			Controls.Add(completionList);
			Controls.Add(textBox);
		}

		internal RichTextBox TextBox
		{
			get { return textBox; }
		}

		/// <summary>The text on screen, which is the folded view while folded.</summary>
		internal string ViewText
		{
			get { return textBox.Text; }
		}

		/// <summary>The whole document, folded or not. Setting it starts an empty history.</summary>
		public override string Text
		{
			get { return foldedText ?? textBox.Text; }
			set
			{
				ExpandAllFolding();
				textBox.Text = value;
				undoStack.Clear();
				redoStack.Clear();
			}
		}

		public string FileName { get; private set; }

		public IDocument Document
		{
			get { return document; }
		}

		public TextAreaControl ActiveTextAreaControl { get; private set; }

		public bool ShowEOLMarkers { get; set; }
		public bool ShowInvalidLines { get; set; }
		public bool ShowSpaces { get; set; }
		public bool ShowTabs { get; set; }
		public bool ShowVRuler { get; set; }
		public bool ShowHRuler { get; set; }
		public bool IsIconBarVisible { get; set; }
		public bool ShowLineNumbers { get; set; }
		/// <summary>
		/// DefaultNamespacePrefix and SchemaCompletionDataItems are only stored in this stub, which
		/// always completes from DefaultSchemaCompletionData alone.
		/// </summary>
		public string DefaultNamespacePrefix { get; set; }
		public XmlSchemaCompletionData DefaultSchemaCompletionData { get; set; }
		public XmlSchemaCompletionDataCollection SchemaCompletionDataItems { get; set; }

		public void LoadFile(string fileName)
		{
			Text = File.ReadAllText(fileName);
			FileName = fileName;
		}

		public void SaveFile(string fileName)
		{
			File.WriteAllText(fileName, Text);
			FileName = fileName;
		}

		public void Undo()
		{
			ExpandAllFolding();
			Restore(undoStack, redoStack);
		}

		public void Redo()
		{
			ExpandAllFolding();
			Restore(redoStack, undoStack);
		}

		/// <summary>Goes back or forth one step of the history; the caret lands after the change.</summary>
		private void Restore(Stack<string> from, Stack<string> to)
		{
			if (from.Count == 0)
				return;
			string current = textBox.Text, text = from.Pop();
			to.Push(current);
			int prefix = 0, suffix = 0;
			while (prefix < current.Length && prefix < text.Length && current[prefix] == text[prefix])
				prefix++;
			while (suffix < current.Length - prefix && suffix < text.Length - prefix
				&& current[current.Length - 1 - suffix] == text[text.Length - 1 - suffix])
				suffix++;
			lastText = text;
			textBox.Text = text;
			textBox.Select(text.Length - suffix, 0);
		}

		/// <summary>
		/// Shows each outermost element whose start and end tags stand on different lines as its
		/// first line followed by "...". The view is read-only until the folds are opened.
		/// </summary>
		public void CloseAllFolding()
		{
			// In the library, folding hides text without locking it and each fold opens on its
			// own; here all folds close and open together, and the view stays read-only until
			// setting Text, Undo, Redo, Caret.Position or SetSelection reopens them.
			string text = Text;
			List<int[]> folds = new List<int[]>();
			Stack<KeyValuePair<string, int>> open = new Stack<KeyValuePair<string, int>>();
			foreach (Match match in Tag.Matches(text))
			{
				if (!match.Groups[2].Success || match.Groups[3].Value == "/")
					continue;
				int line = document.GetLineNumberForOffset(match.Index);
				if (match.Groups[1].Value == "")
					open.Push(new KeyValuePair<string, int>(match.Groups[2].Value, line));
				else if (open.Count > 0 && open.Peek().Key == match.Groups[2].Value)
				{
					int start = open.Pop().Value;
					if (line > start)
						folds.Add(new int[] { start, line });
				}
			}
			// Outer folds first, so that a line that opens several folds shows the outermost.
			folds.Sort(delegate(int[] a, int[] b) { return a[0] != b[0] ? a[0].CompareTo(b[0]) : b[1].CompareTo(a[1]); });
			if (folds.Count == 0)
				return;
			string[] lines = text.Split('\n');
			List<string> view = new List<string>();
			for (int i = 0; i < lines.Length; i++)
			{
				int[] fold = folds.Find(delegate(int[] f) { return f[0] == i; });
				if (fold == null)
					view.Add(lines[i]);
				else
				{
					view.Add(lines[i].TrimEnd('\r') + " ...");
					i = fold[1];
				}
			}
			SwitchView(string.Join("\n", view.ToArray()), text);
		}

		public void ExpandAllFolding()
		{
			if (foldedText != null)
				SwitchView(foldedText, null);
		}

		private void SwitchView(string view, string folded)
		{
			switchingView = true;
			foldedText = null;
			textBox.ReadOnly = false;
			textBox.Text = view;
			foldedText = folded;
			textBox.ReadOnly = folded != null;
			switchingView = false;
		}

		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any '<' opens the full list of schema names, whatever element surrounds the caret,
			// where the library offers only the names that fit there.
			if (e.KeyChar != '<' || textBox.ReadOnly || DefaultSchemaCompletionData == null)
				return;
			completionList.Items.Clear();
			foreach (string name in DefaultSchemaCompletionData.ElementNames)
				completionList.Items.Add(name);
			completionList.SelectedIndex = completionList.Items.Count > 0 ? 0 : -1;
			System.Drawing.Point caret = textBox.GetPositionFromCharIndex(textBox.SelectionStart);
			completionList.SetBounds(caret.X, caret.Y + textBox.Font.Height, 160, 120);
			completionList.Visible = true;
			completionList.BringToFront();
			BeginInvoke(new MethodInvoker(delegate { completionList.Focus(); }));
		}

		private void InsertCompletion()
		{
			if (completionList.SelectedItem != null)
				textBox.SelectedText = (string)completionList.SelectedItem;
			CloseCompletion();
		}

		private void CloseCompletion()
		{
			completionList.Visible = false;
			textBox.Focus();
		}
	}
}
