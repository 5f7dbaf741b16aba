// Stand-in for the text editor library (ICSharpCode.TextEditor), which no registry serves: the
// document of an XmlEditorControl, read over its text. Positions are System.Drawing.Point, X the
// column and Y the line, both from 0. Only the members the program calls are here.
using System;
using System.Drawing;
using ICSharpCode.XmlEditor;

namespace ICSharpCode.TextEditor.Document
{
	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

	public class DocumentEventArgs : EventArgs
	{
	}

	public interface ISegment
	{
		int Offset { get; }
		int Length { get; }
	}

	public interface IDocument
	{
		event DocumentEventHandler DocumentChanged;
		ISegment GetLineSegment(int lineNumber);
		int GetLineNumberForOffset(int offset);
		Point OffsetToPosition(int offset);
		int PositionToOffset(Point position);
	}

	/// <summary>A line without its line break.</summary>
	public class LineSegment : ISegment
	{
		public LineSegment(int offset, int length)
		{
			Offset = offset;
			Length = length;
		}

		public int Offset { get; private set; }
		public int Length { get; private set; }
	}

	internal class TextDocument : IDocument
	{
		private readonly XmlEditorControl editor;

		public TextDocument(XmlEditorControl editor)
		{
			this.editor = editor;
		}

		public event DocumentEventHandler DocumentChanged;

		internal void OnDocumentChanged()
		{
			if (DocumentChanged != null)
				DocumentChanged(this, new DocumentEventArgs());
		}

		/// <summary>The text shown: the folded view while folded.</summary>
		private string Text
		{
			get { return editor.ViewText; }
		}

		public int GetLineNumberForOffset(int offset)
		{
			string text = Text;
			int line = 0;
			for (int i = 0; i < offset && i < text.Length; i++)
			{
				if (text[i] == '\n')
					line++;
			}
			return line;
		}

		public ISegment GetLineSegment(int lineNumber)
		{
			string text = Text;
			int start = 0;
			for (int line = 0; line < lineNumber; line++)
			{
				int next = text.IndexOf('\n', start);
				if (next == -1)
					throw new ArgumentOutOfRangeException("lineNumber");
				start = next + 1;
			}
			int end = text.IndexOf('\n', start);
			if (end == -1)
				end = text.Length;
			if (end > start && text[end - 1] == '\r')
				end--;
			return new LineSegment(start, end - start);
		}

		public Point OffsetToPosition(int offset)
		{
			string text = Text;
			offset = Math.Min(offset, text.Length);
			int lineStart = offset == 0 ? 0 : text.LastIndexOf('\n', offset - 1) + 1;
			return new Point(offset - lineStart, GetLineNumberForOffset(offset));
		}

		public int PositionToOffset(Point position)
		{
			ISegment segment = GetLineSegment(position.Y);
			return segment.Offset + Math.Min(position.X, segment.Length);
		}
	}
}
