/*
 * Exercises compilation end to end, both through the command-line console mode, whose JSON result
 * is parsed here, and through frmMain's menus, whose messages are read back from the output pane.
 * Compiled files are checked byte for byte by decoding each Base64 page of the .wsxml bundle and
 * comparing it with the .posxml file or with a direct PosXML compile. Other tests cover refresh
 * from disk, deploying to a local server process, and translating an application between the
 * English and Portuguese schemas without changing its bytecode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Xml;
using BRIVONOR.POSXML;
using Xunit;

namespace WALK_Compiler2.Tests
{
	public class CompileTests : GuiTest
	{
		private static string Run(string exe, string arguments)
		{
			// Runs the executable from the build folder under mono; stdout is read to the end
			// before WaitForExit, since waiting first can block once the pipe's buffer fills.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, exe) + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		private static Dictionary<string, object> Console(string file)
		{
			// The console mode prints one JSON object; JavaScriptSerializer turns its numbers into
			// int and nested objects into dictionaries, which the casts and int comparisons below
			// rely on.
			return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Run("WALK_Compiler2.exe", "console \"" + file + "\""));
		}

		private static string Output(frmMain main)
		{
			return main.m_outputWindow.richTextBoxOutput.Text;
		}

		/// <summary>Each page of a .wsxml bundle, decoded.</summary>
		private static Dictionary<string, string> Pages(string bundle)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(bundle);
			Dictionary<string, string> pages = new Dictionary<string, string>();
			foreach (XmlElement page in document.DocumentElement.ChildNodes)
				pages[page.GetAttribute("nome")] = Encoding.GetEncoding(28591).GetString(Convert.FromBase64String(page.InnerText));
			return pages;
		}

		[Fact]
		public void ConsolePrintsTheResultOrTheErrorAsJson()
		{
			Dictionary<string, object> result = Console(Save("good.xml", "<integer name=\"i\" value=\"1\"/>\n<alert desc=\"$(i)\"/>"));
			Assert.Null(result["err"]);
			Dictionary<string, object> posxml = (Dictionary<string, object>)result["posxml"];
			Assert.Equal("m1\n1\n\rd$(1)\n\r", Encoding.ASCII.GetString(Convert.FromBase64String((string)posxml["base64"])));
			// Size 13 matches the decoded text: 6 chars before d, then d, the four chars of $(1)
			// and the final line feed and carriage return.
			Assert.Equal(13, posxml["size"]);
			Assert.Equal(1, posxml["integers"]);
			Assert.Equal(512, posxml["maxvars"]);

			result = Console(Save("bad.xml", "<alert desc=\"a\"/>\n<alert desc=x/>"));
			Assert.Null(result["posxml"]);
			Dictionary<string, object> err = (Dictionary<string, object>)result["err"];
			Assert.Equal(2, err["line"]);
			Assert.Equal(13, err["position"]);
			Assert.Contains("'\"'", (string)err["message"]);
		}

		[Fact]
		public void CompileWritesPosxmlAndWsxmlBesideTheSavedFile()
		{
			string path = Save("demo.xml", EnglishApp);
			frmMain main = Start(path);
			Click(main, "buildToolStripMenuItem", "compilarToolStripMenuItem");

			string output = Output(main);
			Assert.StartsWith("Compiling ...\r\nCompile success! (", output);
			Assert.StartsWith("Compile success! (", main.m_outputWindow.TabText);
			Assert.Contains("Compiled PosXml application with main page created! (", output);
			Assert.Contains("Int:1 String:1 Total:2 of 511", output);
			Assert.Contains("Total:1 of 127", output);
			Assert.Contains("m0 \\x0A 1 \\x0A  \\x0D ", output);

			string posxml = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(TempFolder, "demo.posxml")));
			Dictionary<string, string> pages = Pages(File.ReadAllText(Path.Combine(TempFolder, "demo.wsxml")));
			Assert.Equal(new[] { "principal", "other" }, pages.Keys);
			// The .posxml file holds exactly the bytecode of the principal page inside the .wsxml
			// bundle written beside it.
			Assert.Equal(posxml, pages["principal"]);
			Assert.Equal("m0\n1\n\r>ABC\n2\n\rV", posxml.Substring(0, 15));
			Assert.Equal("dother\n\r", pages["other"]);
		}

		[Fact]
		public void CompileErrorSelectsTheLineAndTitlesThePane()
		{
			frmMain main = Start();
			frmAplicativo tab = main.NewTab();
			// The tab is new and has no file; the source uses an undeclared variable on its third
			// line.
			tab.xmlEditorControlAplicativo.Text = "<posxmlapplication xmlns=\"http://tempuri.org/posxml.xsd\">\n<page name=\"main\">\n  <add variable=\"$(y)\" value=\"1\"/>\n</page>\n</posxmlapplication>";
			tab.Compilar(false);

			Assert.StartsWith("Compiling ...\r\nVariable y not declared!", Output(main));
			// The error selects the whole offending line, without its line break.
			Assert.Equal("  <add variable=\"$(y)\" value=\"1\"/>", tab.GetSelectedText());
			Assert.Equal("Compilation error! (Line:3 Position:4)", main.m_outputWindow.TabText);
		}

		[Fact]
		public void PortugueseApplicationCompilesItsPrincipalPage()
		{
			PosXML english = new PosXML("en");
			// Translating to the Portuguese schema and renaming page main to principal gives the
			// same program, so its .posxml must equal the English compile of page main.
			string source = english.TranslateApplication(EnglishApp, Path.Combine(Folder, "posxml_en.xsd"), Path.Combine(Folder, "posxml.xsd"))
				.Replace("<pagina nome=\"main\">", "<pagina nome=\"principal\">");
			frmMain main = Start(Save("ola.xml", source), "pt-br");
			Click(main, "buildToolStripMenuItem", "compilarToolStripMenuItem");

			Assert.StartsWith("Compilando ...\r\nCompilação realizada com sucesso! (", Output(main));
			Assert.Contains("Arquivo compilado contendo pagina principal, criado com sucesso!", Output(main));
			Assert.Equal(english.Compile(english.OpenAplicativo(Save("en.xml", EnglishApp), "main"), Path.Combine(Folder, "posxml_en.xsd")),
				Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(TempFolder, "ola.posxml"))));
		}

		[Fact]
		public void RefreshReloadsSavesAndCompiles()
		{
			string path = Save("refresh.xml", EnglishApp);
			frmMain main = Start(path);
			string edited = EnglishApp.Replace("desc=\"other\"", "desc=\"new\"");
			// The file changes on disk after it was opened, so only a reload can bring desc="new"
			// into the editor.
			File.WriteAllText(path, edited);
			main.ToolStrip.Items["RefreshToolStripButton"].PerformClick();
			Events();

			Assert.Equal(edited, Active(main).xmlEditorControlAplicativo.Text);
			// Changed being false shows the reloaded text was saved, and the regenerated bundle
			// shows it was compiled.
			Assert.False(Active(main).Changed);
			Assert.Equal("dnew\n\r", Pages(File.ReadAllText(Path.Combine(TempFolder, "refresh.wsxml")))["other"]);
		}

		[Fact]
		public void DeployPostsTheBundleToWalkServices()
		{
			string stored = Path.Combine(TempFolder, "stored");
			// Starts the server storing bundles in TempFolder/stored, listening on port 3001 of
			// localhost.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "WalkServices.exe") + "\" \"" + stored + "\" http://localhost:3001/");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process server = Process.Start(start))
			{
				try
				{
					// Reading its first line waits until the listener has started, so the deploy
					// cannot race the server.
					Assert.StartsWith("Walk services stand-in listening", server.StandardOutput.ReadLine());
					// "~~~" gives "+" in the Base64 text, which a form decodes as a space unless encoded.
					frmMain main = Start(Save("deploy.xml", EnglishApp.Replace("desc=\"other\"", "desc=\"~~~\"")));
					Click(main, "buildToolStripMenuItem", "deployToolStripMenuItem");

					string bundle = File.ReadAllText(Path.Combine(TempFolder, "deploy.wsxml"));
					// The server's answer is echoed after >>; page other is 6 bytes: d, three
					// tildes, line feed and carriage return.
					Assert.Contains(" Deploying application to walk services \r\n>> Stored deploy.wsxml: page principal (" + Pages(bundle)["principal"].Length + " bytes) page other (6 bytes) \r\n", Output(main));
					Assert.Contains("ZH5+fgoN", bundle);
					// Equal files on both sides show the + in the Base64 text survived the form
					// encoding.
					Assert.Equal(bundle, File.ReadAllText(Path.Combine(stored, "deploy.wsxml")));
				}
				finally
				{
					// The server loops forever, so it must be killed even when an assertion fails.
					server.Kill();
				}
			}
		}

		[Fact]
		public void TranslateBothWaysKeepsTheBytecode()
		{
			string english = Save("app.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + EnglishApp);
			frmMain main = Start(english);
			frmAplicativo tab = Active(main);
			Environment.CurrentDirectory = Folder;

			string portuguese = tab.compilador.TranslateApplication(tab.compilador.OpenFileString(tab.xmlEditorControlAplicativo.FileName), tab.schemaFile, Path.Combine(Folder, "posxml.xsd"));
			// The translation keeps the XML declaration, the comment and the attribute order of
			// each element.
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<aplicativoposxml xmlns=\"http://tempuri.org/posxml.xsd\">\n  <pagina nome=\"main\">\n    <inteiro valor=\"0\" nome=\"i\" />", portuguese);
			Assert.Contains("<!--  a comment  -->", portuguese);
			Assert.Contains("<se variavel=\"$(i)\" operador=\"equalto\" valor=\"1\" >", portuguese);
			string translated = Path.Combine(TempFolder, "traduzido.xml");
			tab.compilador.SaveDataString(translated, portuguese, Encoding.UTF8);

			frmAplicativo opened = Active(Start(translated));
			Assert.Equal("pt-br", opened.language);
			string back = opened.compilador.TranslateApplication(portuguese, opened.schemaFile, Path.Combine(Folder, "posxml_en.xsd"));

			// For every page, the English source, its Portuguese translation and the translation
			// back to English must compile to the same bytecode.
			foreach (string page in new[] { "main", "other" })
			{
				string bytecode = new PosXML("en").Compile(tab.compilador.OpenAplicativo(english, page), Path.Combine(Folder, "posxml_en.xsd"));
				Assert.Equal(bytecode, new PosXML("pt-br").Compile(opened.compilador.OpenAplicativo(translated, page), Path.Combine(Folder, "posxml.xsd")));
				Assert.Equal(bytecode, new PosXML("en").Compile(new PosXML("en").OpenAplicativo(Save("back.xml", back), page), Path.Combine(Folder, "posxml_en.xsd")));
			}

			// An element that the new schema lacks stops the translation.
			string noAdd = Save("noadd.xsd", Regex.Replace(File.ReadAllText(Path.Combine(Folder, "posxml.xsd")), "<xs:element name=\"soma\">.*?</xs:element>", "", RegexOptions.Singleline));
			Assert.StartsWith("Element add has no counterpart in the new schema!", Assert.Throws<XmlException>(() => tab.compilador.TranslateApplication(EnglishApp, tab.schemaFile, noAdd)).Message);
		}
	}
}
