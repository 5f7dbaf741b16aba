/*
 * Base class for the xUnit GUI tests: each test instance gets its own temp folder, Start builds
 * and shows frmMain windows and records them, and Dispose, which xUnit calls after every test,
 * closes and disposes each recorded window before deleting the folder. Events pumps the Windows
 * Forms message queue, so that shown windows and clicked menu items have settled before a test
 * asserts on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WALK_Compiler2;

namespace WALK_Compiler2.Tests
{
	/// <summary>
	/// Starts frmMain as Program.Main does, under Xvfb, and closes what a test opened.
	/// </summary>
	public abstract class GuiTest : IDisposable
	{
		/// <summary>
		/// Small English-dialect application with two pages, a while loop around an if/else with
		/// break, an XML comment, and a function called before it is defined; a string value also
		/// holds a \x byte escape. Tests save it to disk and compare it back verbatim, so its exact
		/// text matters, trailing newline included.
		/// </summary>
		public const string EnglishApp =
			"<posxmlapplication xmlns=\"http://tempuri.org/posxml.xsd\">\n" +
			"  <page name=\"main\">\n" +
			"    <integer name=\"i\" value=\"0\"/>\n" +
			"    <string name=\"s\" value=\"A\\x42C\"/>\n" +
			"    <while variable=\"$(i)\" operator=\"lessthan\" value=\"3\">\n" +
			"      <if variable=\"$(i)\" operator=\"equalto\" value=\"1\">\n" +
			"        <alert desc=\"one\"/>\n" +
			"      <else/>\n" +
			"        <break/>\n" +
			"      </if>\n" +
			"      <add variable=\"$(i)\" value=\"1\"/>\n" +
			"    </while>\n" +
			"    <!-- a comment -->\n" +
			"    <callfunction name=\"f\"/>\n" +
			"    <function name=\"f\">\n" +
			"      <alert desc=\"$(s)\"/>\n" +
			"    </function>\n" +
			"  </page>\n" +
			"  <page name=\"other\">\n" +
			"    <alert desc=\"other\"/>\n" +
			"  </page>\n" +
			"</posxmlapplication>\n";

		/// <summary>
		/// Test output directory, where PosXMLTests looks for the schema files.
		/// </summary>
		public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Every window made by Start, so that Dispose can close it.
		/// </summary>
		private readonly List<frmMain> started = new List<frmMain>();
		/// <summary>
		/// A new Guid per instance keeps tests from sharing files.
		/// </summary>
		protected readonly string TempFolder = Path.Combine(Path.GetTempPath(), "walk-tests-" + Guid.NewGuid().ToString("N"));

		protected GuiTest()
		{
			Directory.CreateDirectory(TempFolder);
		}

		protected frmMain Start(string fileName = null, string language = null)
		{
			// A file name picks the constructor that opens that file.
			frmMain main = fileName == null ? new frmMain() : new frmMain(fileName);
			// The field is non-public, so it is set through reflection, before Show and before any
			// tab is made by the test.
			if (language != null)
				typeof(frmMain).GetField("language", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, language);
			started.Add(main);
			main.Show();
			Events();
			return main;
		}

		protected static void Events()
		{
			// A fixed ten passes, not a wait on any condition.
			for (int i = 0; i < 10; i++)
				Application.DoEvents();
		}

		protected string Save(string name, string text)
		{
			string path = Path.Combine(TempFolder, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// menu and item are control Name keys, not visible texts; a missing name leaves the
		/// indexer null and the call throws.
		/// </summary>
		protected static void Click(frmMain main, string menu, string item)
		{
			((ToolStripMenuItem)main.MenuStrip.Items[menu]).DropDownItems[item].PerformClick();
			Events();
		}

		protected static frmAplicativo Active(frmMain main)
		{
			return main.GetFormAplicativoInBackground();
		}

		public void Dispose()
		{
			foreach (frmMain main in started)
			{
				// The cast expects every MDI child to be a frmAplicativo; clearing Changed keeps
				// Close from treating a tab as holding unsaved work.
				foreach (Form child in main.MdiChildren)
					((frmAplicativo)child).Changed = false;
				main.Close();
				main.Dispose();
			}
			// Runs only after the windows are closed, and removes the folder with everything in
			// it.
			Directory.Delete(TempFolder, true);
		}
	}
}
