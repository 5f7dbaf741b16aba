// Stand-in for the text editor library (ICSharpCode.TextEditor), which no registry serves: the
// text area of an XmlEditorControl, its caret, selection and clipboard, over a RichTextBox. Only
// the members the program calls are here.
using System;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.XmlEditor;

namespace ICSharpCode.TextEditor
{
	public class TextAreaControl
	{
		private readonly XmlEditorControl editor;

		internal TextAreaControl(XmlEditorControl editor)
		{
			this.editor = editor;
			SelectionManager = new SelectionManager(editor);
			Caret = new Caret(editor);
			TextArea = new TextArea(editor);
		}

		public IDocument Document
		{
			get { return editor.Document; }
		}

		public SelectionManager SelectionManager { get; private set; }

		public Caret Caret { get; private set; }

		public TextArea TextArea { get; private set; }

		/// <summary>Brings the line into view, keeping the selection.</summary>
		public void ScrollTo(int line)
		{
			RichTextBox box = editor.TextBox;
			int start = box.SelectionStart, length = box.SelectionLength;
			int last = Document.GetLineNumberForOffset(box.TextLength);
			box.Select(Document.GetLineSegment(Math.Max(0, Math.Min(line, last))).Offset, 0);
			box.ScrollToCaret();
			box.Select(start, length);
		}
	}

	public class Caret
	{
		private readonly XmlEditorControl editor;

		internal Caret(XmlEditorControl editor)
		{
			this.editor = editor;
		}

		public Point Position
		{
			get { return editor.Document.OffsetToPosition(editor.TextBox.SelectionStart); }
			set
			{
				editor.ExpandAllFolding();
				editor.TextBox.Select(editor.Document.PositionToOffset(value), 0);
			}
		}
	}

	public class TextArea
	{
		private readonly XmlEditorControl editor;

		internal TextArea(XmlEditorControl editor)
		{
			this.editor = editor;
			ClipboardHandler = new TextAreaClipboardHandler(editor.TextBox);
		}

		public TextAreaClipboardHandler ClipboardHandler { get; private set; }

		/// <summary>Inserts the text at the caret, in place of the selection.</summary>
		public void InsertString(string text)
		{
			editor.TextBox.SelectedText = text;
		}
	}
}

namespace ICSharpCode.TextEditor.Document
{
	public class SelectionManager
	{
		private readonly XmlEditorControl editor;

		internal SelectionManager(XmlEditorControl editor)
		{
			this.editor = editor;
		}

		public string SelectedText
		{
			get { return editor.TextBox.SelectedText; }
		}

		public void ClearSelection()
		{
			editor.TextBox.SelectionLength = 0;
		}

		public void SetSelection(Point startPosition, Point endPosition)
		{
			editor.ExpandAllFolding();
			int start = editor.Document.PositionToOffset(startPosition);
			editor.TextBox.Select(start, editor.Document.PositionToOffset(endPosition) - start);
		}

		public void RemoveSelectedText()
		{
			editor.TextBox.SelectedText = "";
		}
	}
}

namespace ICSharpCode.TextEditor.Actions
{
	public class TextAreaClipboardHandler
	{
		private readonly RichTextBox box;

		internal TextAreaClipboardHandler(RichTextBox box)
		{
			this.box = box;
		}

		public void Cut(object sender, EventArgs e)
		{
			box.Cut();
		}

		public void Copy(object sender, EventArgs e)
		{
			box.Copy();
		}

		/// <summary>Inserts the clipboard's text (Mono's own Paste leaves the caret one short).</summary>
		public void Paste(object sender, EventArgs e)
		{
			if (!box.ReadOnly && Clipboard.ContainsText())
				box.SelectedText = Clipboard.GetText();
		}

		/// <summary>Selects the whole text (Mono's own SelectAll selects nothing with the caret after a final line break).</summary>
		public void SelectAll(object sender, EventArgs e)
		{
			box.Select(0, box.TextLength);
		}
	}
}
