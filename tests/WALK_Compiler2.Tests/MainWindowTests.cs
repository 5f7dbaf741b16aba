/*
 * Drives frmMain through its menus, its document tab strip and its public methods, checking the
 * title, the output pane, tab titles by language, opening files in the English or Portuguese
 * dialect, tab activation, duplicating, renaming and closing tabs, the Window menu, saving and
 * exit. Each test starts its windows through GuiTest.Start and calls Events after actions, so
 * docking and activation have settled before the asserts.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI;
using Xunit;

namespace WALK_Compiler2.Tests
{
	public class MainWindowTests : GuiTest
	{
		/// <summary>
		/// The document tabs are the ToolStrip docked at the top of DockMain; First throws if there
		/// is none, and the texts come back in tab order.
		/// </summary>
		private static string[] Tabs(frmMain main)
		{
			ToolStrip strip = main.DockMain.Controls.OfType<ToolStrip>().First(s => s.Dock == DockStyle.Top);
			return strip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
		}

		[Fact]
		public void StartShowsTitleAndAutoHiddenOutputPane()
		{
			frmMain main = Start();

			Assert.Equal("WALK Compiler " + typeof(frmMain).Assembly.GetName().Version, main.Text);
			// The output pane is the first docked content, present before any document.
			Assert.Same(main.m_outputWindow, main.DockMain.Contents[0]);
			Assert.False(main.m_outputWindow.Visible);

			// It stays hidden until the View menu item shows it.
			Click(main, "ViewMenu", "outputWindowToolStripMenuItem");
			Assert.True(main.m_outputWindow.Visible);
		}

		[Fact]
		public void NewTabsAreTitledByLanguage()
		{
			frmMain english = Start();
			// The menu item and NewTab both add a tab, numbered on from the last: 1, then 2.
			Click(english, "FileMenu", "NewToolStripMenuItem");
			english.NewTab();
			Assert.Equal(new[] { "Application 1", "Application 2" }, Tabs(english));
			// English tabs use posxml_en.xsd, Portuguese ones posxml.xsd.
			Assert.Equal("posxml_en.xsd", Active(english).schemaFile);

			frmMain portuguese = Start(null, "pt-br");
			portuguese.NewTab();
			Assert.Equal("Aplicativo 1", Active(portuguese).TabText);
			Assert.Equal("posxml.xsd", Active(portuguese).schemaFile);
		}

		[Fact]
		public void StartWithFileOpensItInTheDialectOfItsFirstLine()
		{
			// The dialect comes from the root element: posxmlapplication gives "en",
			// aplicativoposxml gives "pt-br"; an XML declaration before the root still gives "en",
			// and an unknown root opens no tab.
			string english = Save("hello.xml", EnglishApp);
			frmMain main = Start(english);
			frmAplicativo tab = Active(main);
			Assert.Equal(english, tab.SavedAs);
			Assert.Equal("en", tab.language);
			Assert.Equal(EnglishApp, tab.xmlEditorControlAplicativo.Text);
			Assert.False(tab.Changed);

			frmAplicativo portuguese = Active(Start(Save("ola.xml", "<aplicativoposxml xmlns=\"http://tempuri.org/posxml.xsd\">\n</aplicativoposxml>")));
			Assert.Equal("pt-br", portuguese.language);
			Assert.Equal("posxml.xsd", portuguese.schemaFile);

			Assert.Equal("en", Active(Start(Save("declared.xml", "<?xml version=\"1.0\"?>\n" + EnglishApp))).language);
			Assert.Empty(Start(Save("other.xml", "<note/>")).MdiChildren);
		}

		[Fact]
		public void TabsFollowTheActiveDocument()
		{
			frmMain main = Start();
			frmAplicativo first = main.NewTab();
			frmAplicativo second = main.NewTab();
			Events();
			Assert.Same(second, main.DockMain.ActiveDocument);
			// Contents holds the output pane first, then the documents in creation order.
			Assert.Equal(new IDockContent[] { main.m_outputWindow, first, second }, main.DockMain.Contents);

			ToolStrip strip = main.DockMain.Controls.OfType<ToolStrip>().First(s => s.Dock == DockStyle.Top);
			// OnMouseUp is protected, so reflection simulates a left click on the first tab
			// button.
			typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(strip.Items[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			Events();
			Assert.Same(first, main.GetFormAplicativoInBackground());

			// Closing the active tab removes its button and makes the remaining tab active.
			second.Close();
			Events();
			Assert.Equal(new[] { "Application 1" }, Tabs(main));
			Assert.Same(first, main.DockMain.ActiveDocument);
		}

		[Fact]
		public void TabMenuDuplicatesRenamesAndCloses()
		{
			frmMain main = Start();
			frmAplicativo first = main.NewTab();
			first.xmlEditorControlAplicativo.Text = "<alert desc=\"x\"/>";
			// The copy gets the same text, a "Copy of" title and the Changed mark "*".
			frmAplicativo copy = main.DuplicateTab();
			Assert.Equal(first.xmlEditorControlAplicativo.Text, copy.xmlEditorControlAplicativo.Text);
			Assert.Equal("Copy of Application 1*", copy.TabText);
			Assert.True(copy.Changed);

			// An empty name is ignored; "Menu" replaces the whole title, asterisk included.
			copy.RenameTab("");
			Assert.Equal("Copy of Application 1*", copy.TabText);
			copy.RenameTab("Menu");
			Assert.Equal("Menu", Tabs(main)[1]);

			main.NewTab();
			// Changed is cleared so closing is not held up, and first is activated so
			// CloseAllButActive keeps it.
			first.Changed = copy.Changed = false;
			first.Activate();
			Events();
			main.CloseAllButActive();
			Events();
			Assert.Equal(new[] { first }, main.MdiChildren);

			main.NewTab();
			// CloseAll leaves the output pane as the only docked content.
			main.CloseAll();
			Events();
			Assert.Empty(main.MdiChildren);
			Assert.Empty(Tabs(main));
			Assert.Same(main.m_outputWindow, main.DockMain.Contents.Single());
		}

		[Fact]
		public void WindowMenuListsAndClosesTheDocuments()
		{
			frmMain main = Start();
			Click(main, "WindowsMenu", "NewWindowToolStripMenuItem");
			frmAplicativo first = Active(main);
			first.xmlEditorControlAplicativo.Text = "<alert desc=\"1\"/>";
			frmAplicativo second = main.NewTab();
			// The drop-down is opened so that it lists one entry per document; clicking an entry
			// activates that document.
			main.WindowsMenu.ShowDropDown();
			Events();
			ToolStripItem[] items = main.WindowsMenu.DropDownItems.Cast<ToolStripItem>().ToArray();
			Assert.Contains(items, i => i.Text.Contains("Application 2"));
			items.Single(i => i.Text.Contains("Application 1")).PerformClick();
			main.WindowsMenu.HideDropDown();
			Events();
			Assert.Same(first, main.DockMain.ActiveContent);
			Assert.Same(first, main.DockMain.ActiveDocument);
			ToolStrip strip = main.DockMain.Controls.OfType<ToolStrip>().First(s => s.Dock == DockStyle.Top);
			// The active document's tab button is the checked one.
			Assert.True(((ToolStripButton)strip.Items[0]).Checked);
			Assert.False(((ToolStripButton)strip.Items[1]).Checked);
			// Select All acts only on the active tab.
			Click(main, "EditMenu", "SelectAllToolStripMenuItem");
			Assert.Equal("<alert desc=\"1\"/>", first.GetSelectedText());
			Assert.Equal("", second.GetSelectedText());
			first.Changed = false;

			Click(main, "WindowsMenu", "CloseAllToolStripMenuItem");
			Assert.Empty(main.MdiChildren);
		}

		[Fact]
		public void SaveWritesTheTabAndClearsTheChangedMark()
		{
			string path = Save("saved.xml", EnglishApp);
			frmMain main = Start(path);
			frmAplicativo tab = Active(main);
			// Inserting at the caret, which sits at the start, marks the tab changed and appends
			// "*" to its title.
			tab.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.InsertString("<!-- new -->");
			Assert.EndsWith("*", tab.TabText);

			Click(main, "FileMenu", "SaveToolStripMenuItem");
			// Save writes the edited text over the original file, inserted text first.
			Assert.Equal("<!-- new -->" + EnglishApp, File.ReadAllText(path));
			Assert.False(tab.Changed);
			Assert.DoesNotContain("*", tab.TabText);
		}

		[Fact]
		public void ClosingAnEmptyChangedTabDoesNotAskAndExitClosesTheWindow()
		{
			frmMain main = Start();
			frmAplicativo tab = main.NewTab();
			// Whitespace-only text still counts as a change, yet the tab menu's Close removes the
			// tab.
			tab.xmlEditorControlAplicativo.Text = "  ";
			Assert.True(tab.Changed);
			tab.TabMenuStrip.Items["CloseToolStripMenuItem"].PerformClick();
			Events();
			Assert.Empty(main.MdiChildren);

			main.NewTab();
			// Exit hides the main window even with a tab open.
			Click(main, "FileMenu", "ExitToolStripMenuItem");
			Assert.False(main.Visible);
		}
	}
}
