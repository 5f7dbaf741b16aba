/*
 * Drives a tab's editor through simulated keys, menus and context-menu items: undo and redo,
 * clipboard commands, folding, schema-based element completion and the Find and Replace dialog.
 * Keys go through ProcessCmdKey and WndProc, and protected handlers are invoked by reflection, so
 * the control sees input much as it would from the message loop; each check then reads the
 * editor's text, caret or selection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.XmlEditor;
using Xunit;

namespace WALK_Compiler2.Tests
{
	public class EditorTests : GuiTest
	{
		private static void Raise(Control control, string method, object e)
		{
			// Calls a non-public instance method by reflection, since handlers such as OnKeyPress
			// and WndProc are protected.
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { e });
			Events();
		}

		/// <summary>Sends the key as the message loop does: its shortcuts first, then the key and its character.</summary>
		private static void Key(Control box, Keys key, char character = '\0')
		{
			// 0x100 is WM_KEYDOWN; its wParam keeps only the key code, while ProcessCmdKey gets
			// the full key with modifiers, so Ctrl+Z sends Keys.Z in the message and Control|Z as
			// the key data.
			Message down = Message.Create(box.Handle, 0x100, (IntPtr)(key & Keys.KeyCode), IntPtr.Zero);
			object[] args = { down, key };
			// A handled shortcut returns here, as in the message loop, so it never reaches
			// WndProc.
			if ((bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, args))
				return;
			Raise(box, "WndProc", down);
			if (character != '\0')
				Raise(box, "WndProc", Message.Create(box.Handle, 0x102, (IntPtr)character, IntPtr.Zero));
		}

		[Fact]
		public void EditMenusUndoRedoCutCopyPasteAndSelectAll()
		{
			frmMain main = Start();
			frmAplicativo tab = main.NewTab();
			XmlEditorControl editor = tab.xmlEditorControlAplicativo;
			RichTextBox box = editor.Controls.OfType<RichTextBox>().Single();
			editor.Text = "<alert desc=\"a\"/>";
			editor.ActiveTextAreaControl.Caret.Position = new Point(17, 0);
			Key(box, Keys.Enter, '\r');
			foreach (char c in "ab")
				Key(box, (Keys)char.ToUpper(c), c);
			Assert.Equal("<alert desc=\"a\"/>\nab", editor.Text);

			Key(box, Keys.Control | Keys.Z);
			Assert.Equal("<alert desc=\"a\"/>\na", editor.Text);
			Click(main, "EditMenu", "UndoToolStripMenuItem");
			Assert.Equal("<alert desc=\"a\"/>\n", editor.Text);
			Assert.Equal(new Point(0, 1), editor.ActiveTextAreaControl.Caret.Position);
			tab.EditMenuStrip.Items["RedoMenuItem"].PerformClick();
			Key(box, Keys.Control | Keys.Y);
			Assert.Equal("<alert desc=\"a\"/>\nab", editor.Text);
			Key(box, Keys.Control | Keys.Z);
			Key(box, Keys.C, 'c');
			// Typing c after an undo clears the redo history, so this Ctrl+Y changes nothing.
			Key(box, Keys.Control | Keys.Y);
			Assert.Equal("<alert desc=\"a\"/>\nac", editor.Text);
			tab.EditMenuStrip.Items["UndoMenuItem"].PerformClick();
			Click(main, "EditMenu", "RedoToolStripMenuItem");
			Assert.Equal("<alert desc=\"a\"/>\nac", editor.Text);

			Click(main, "EditMenu", "SelectAllToolStripMenuItem");
			Assert.Equal(editor.Text, tab.GetSelectedText());
			// Cut empties the text and keeps it on the clipboard, so the two pastes below, from
			// both menus, double it.
			tab.EditMenuStrip.Items["CutMenuItem"].PerformClick();
			Assert.Equal("", editor.Text);
			Click(main, "EditMenu", "PasteToolStripMenuItem");
			tab.EditMenuStrip.Items["PasteMenuItem"].PerformClick();
			Assert.Equal("<alert desc=\"a\"/>\nac<alert desc=\"a\"/>\nac", editor.Text);

			editor.ActiveTextAreaControl.SelectionManager.SetSelection(new Point(0, 0), new Point(17, 0));
			Click(main, "EditMenu", "CopyToolStripMenuItem");
			tab.EditMenuStrip.Items["SelectAllMenuItem"].PerformClick();
			tab.EditMenuStrip.Items["PasteMenuItem"].PerformClick();
			Assert.Equal("<alert desc=\"a\"/>", editor.Text);
			Assert.True(tab.Changed);
			Assert.Equal("Application 1*", tab.TabText);

			editor.Text = "one\ntwo\n";
			// With the caret on the empty line after the final line break, Select All must still
			// cover the whole text.
			editor.ActiveTextAreaControl.Caret.Position = new Point(0, 2);
			Click(main, "EditMenu", "SelectAllToolStripMenuItem");
			Assert.Equal(editor.Text, tab.GetSelectedText());
		}

		[Fact]
		public void CollapseAllShowsOuterFoldsAndExpandAllTheText()
		{
			frmMain main = Start(Save("fold.xml", EnglishApp));
			frmAplicativo tab = Active(main);
			XmlEditorControl editor = tab.xmlEditorControlAplicativo;
			RichTextBox view = editor.Controls.OfType<RichTextBox>().Single();

			// Items 8 and 9 of the tab's context menu are collapse all and expand all.
			tab.EditMenuStrip.Items[8].PerformClick();
			Assert.Equal("<posxmlapplication xmlns=\"http://tempuri.org/posxml.xsd\"> ...\n", view.Text);
			Assert.True(view.ReadOnly);
			// Folding changes only the view: the editor's Text and the Changed flag stay as they
			// were.
			Assert.Equal(EnglishApp, editor.Text);
			Assert.False(tab.Changed);

			tab.EditMenuStrip.Items[9].PerformClick();
			Assert.Equal(EnglishApp, view.Text);
			Assert.False(view.ReadOnly);

			editor.Text = "<page name=\"main\">\n<alert desc=\"a\"/>\n</page>\n<page name=\"b\"><alert desc=\"b\"/></page>\n<page name=\"c\">\n</page>";
			editor.CloseAllFolding();
			// Multi-line pages fold to their first line plus " ...", while page b, on one line,
			// stays whole.
			Assert.Equal("<page name=\"main\"> ...\n<page name=\"b\"><alert desc=\"b\"/></page>\n<page name=\"c\"> ...", view.Text);
			// Finding in a folded view opens the folds and leaves the view editable, with the
			// match selected.
			Assert.True(tab.Find("b", false, true));
			Assert.False(view.ReadOnly);
			Assert.Equal("b", tab.GetSelectedText());
		}

		[Fact]
		public void LessThanOffersTheElementsOfTheTabSchema()
		{
			frmMain main = Start();
			frmAplicativo tab = main.NewTab();
			RichTextBox view = tab.xmlEditorControlAplicativo.Controls.OfType<RichTextBox>().Single();
			ListBox list = tab.xmlEditorControlAplicativo.Controls.OfType<ListBox>().Single();

			Raise(view, "OnKeyPress", new KeyPressEventArgs('<'));
			Assert.True(list.Visible);
			// A new tab offers the English schema's elements, not the Portuguese ones.
			Assert.Contains("callfunction", list.Items.Cast<string>());
			Assert.DoesNotContain("chamafuncao", list.Items.Cast<string>());

			list.SelectedItem = "alert";
			Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.False(list.Visible);
			Assert.Equal("alert", tab.xmlEditorControlAplicativo.Text);
		}

		[Fact]
		public void FindAndReplaceWalkTheActiveTab()
		{
			frmMain main = Start();
			frmAplicativo tab = main.NewTab();
			tab.xmlEditorControlAplicativo.Text = "<alert desc=\"a\"/>\n<alert desc=\"b\"/>\n<alert desc=\"c\"/>";
			tab.xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.SetSelection(new Point(1, 0), new Point(6, 0));

			Click(main, "EditMenu", "findToolStripMenuItem");
			frmFindReplace find = (frmFindReplace)main.OwnedForms.Single();
			Assert.True(find.Visible);
			Assert.Equal("alert", find.textBoxFind.Text);

			find.FindNext();
			Assert.Equal(new Point(1, 0), tab.xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position);
			find.FindNext();
			find.FindNext();
			Assert.Equal(new Point(1, 2), tab.xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position);
			find.FindNext();
			Assert.Equal("\"alert\" not found.", find.labelStatus.Text);
			find.radioButtonUp.Checked = true;
			find.FindNext();
			Assert.Equal(new Point(1, 1), tab.xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position);
			Assert.Equal("", find.labelStatus.Text);

			find.textBoxReplace.Text = "al";
			find.Replace();
			Assert.Equal("<alert desc=\"a\"/>\n<al desc=\"b\"/>\n<alert desc=\"c\"/>", tab.xmlEditorControlAplicativo.Text);
			Assert.Equal(new Point(1, 0), tab.xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position);

			// Close only hides, so opening Find again shows the same instance.
			find.Close();
			Assert.False(find.Visible);
			Click(main, "EditMenu", "findToolStripMenuItem");
			Assert.Same(find, main.OwnedForms.Single());
			Assert.True(find.Visible);
		}
	}
}
