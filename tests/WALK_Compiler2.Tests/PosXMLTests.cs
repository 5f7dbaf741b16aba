/*
 * Compiles PosXML source with the PosXML class and compares the exact output, in which each
 * instruction ends in \r and its fields are separated by \n. Also checks the variable and function
 * counts, page listing and extraction, declaration and limit errors, and \x byte escapes; compile
 * errors surface as an XmlException whose message is matched by its start.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using BRIVONOR.POSXML;
using Xunit;

namespace WALK_Compiler2.Tests
{
	public class PosXMLTests
	{
		private static readonly string SchemaEn = Path.Combine(GuiTest.Folder, "posxml_en.xsd");

		/// <summary>
		/// Wraps a page body in a page named "main" and compiles it in the English dialect.
		/// </summary>
		private static string CompileEn(string page)
		{
			return new PosXML("en").Compile("<page name=\"main\">" + page + "</page>", SchemaEn);
		}

		/// <summary>
		/// Fails the test if no XmlException is thrown.
		/// </summary>
		private static string Error(string page)
		{
			return Assert.Throws<XmlException>(() => CompileEn(page)).Message;
		}

		[Fact]
		public void CompileWithTheEmbeddedSchemaCountsAndListsPages()
		{
			// Default constructor: Portuguese tags and the embedded schema.
			PosXML compiler = new PosXML();
			string source = "<aplicativoposxml xmlns=\"http://tempuri.org/posxml.xsd\"><pagina nome=\"principal\"><inteiro nome=\"n\" valor=\"1\"/>"
				+ "<texto nome=\"t\" valor=\"x\"/><funcao nome=\"f\"><al desc=\"$(t)\"/></funcao></pagina><pagina nome=\"outra\"><chamafuncao nome=\"f\"/></pagina></aplicativoposxml>";
			// Variable references come out as numbers, so $(t) becomes $(2).
			Assert.Equal("m1\n1\n\r>x\n2\n\rl26\n1\n\rd$(2)\n\rr\rg12\n1\n\r", compiler.Compile(source));
			Assert.Equal(1, compiler.GetNumberOfVariablesInteger);
			Assert.Equal(1, compiler.GetNumberOfVariablesString);
			Assert.Equal(1, compiler.GetNumberOfFunctions);

			string file = Path.GetTempFileName();
			File.WriteAllText(file, source);
			string pages = "";
			// Returns the page count and fills pages with the names, comma-joined in order.
			Assert.Equal(2, compiler.AnalisaTagsPosXML(file, ref pages));
			Assert.Equal("principal,outra", pages);
			// Returns the page element's markup, or "" for an unknown page.
			Assert.Equal("<pagina nome=\"outra\"><chamafuncao nome=\"f\"/></pagina>", compiler.OpenAplicativo(file, "outra"));
			Assert.Equal("", compiler.OpenAplicativo(file, "nenhuma"));
			File.Delete(file);
		}

		[Fact]
		public void NestedWhileIfElseBreakAndFunctionJumps()
		{
			string page = "<integer name=\"i\" value=\"0\"/><while variable=\"$(i)\" operator=\"lessthan\" value=\"3\">"
				+ "<if variable=\"$(i)\" operator=\"equalto\" value=\"1\"><alert desc=\"one\"/><else/><break/></if>"
				+ "<add variable=\"$(i)\" value=\"1\"/></while><callfunction name=\"f\"/><function name=\"f\"><alert desc=\"f\"/></function>";
			// V and Z land on v, v on the end of the instruction before V, I on the else, the else
			// on E, g on l and l on r.
			Assert.Equal("m0\n1\n\rV74\n$(1)\nlessthan\n3\n\rI53\n$(1)\nequalto\n1\n\rdone\n\r,63\n\rZ74\n\rE\r+$(1)\n1\n\rv5\n\rg85\n1\n\rl96\n1\n\rdf\n\rr\r",
				CompileEn(page));
		}

		[Fact]
		public void VariablesMustBeDeclaredOnceCountedAndWithinTheStringLimit()
		{
			Assert.StartsWith("Variable y not declared!", Error("<add variable=\"$(y)\" value=\"1\"/>"));
			Assert.StartsWith("Váriavel y não declarada!", Assert.Throws<XmlException>(() =>
				new PosXML("pt-br").Compile("<pagina nome=\"p\"><soma variavel=\"$(y)\" valor=\"1\"/></pagina>", Path.Combine(GuiTest.Folder, "posxml.xsd"))).Message);

			PosXML compiler = new PosXML("en");
			// A redeclared name emits a second instruction but is counted once.
			Assert.Equal("m0\n1\n\rm2\n1\n\r", compiler.Compile("<page name=\"main\"><integer name=\"x\" value=\"0\"/><integer name=\"x\" value=\"2\"/></page>", SchemaEn));
			Assert.Equal(1, compiler.GetNumberOfVariablesInteger);

			StringBuilder strings = new StringBuilder();
			// s0 to s255, 256 strings, compile; the 257th fails and is named in the message.
			for (int i = 0; i < 256; i++)
				strings.AppendFormat("<string name=\"s{0}\" value=\"\"/>", i);
			Assert.Contains("\n256\n\r", CompileEn(strings.ToString()));
			Assert.StartsWith("Max number of variables string exceeded in the variable 's256'!", Error(strings + "<string name=\"s256\" value=\"\"/>"));
		}

		[Fact]
		public void ByteLiteralsBecomeBytesInPlace()
		{
			// \xFF becomes the single char U+00FF in place; a bad hex pair gives a Portuguese
			// message even from the English compiler.
			Assert.Equal("dA\u00ffC\n\r", CompileEn("<alert desc=\"A\\xFFC\"/>"));
			Assert.Equal("dOK\n\n\r", CompileEn("<alert desc=\"OK\\x0A\"/>"));
			Assert.StartsWith("Erro no byte especificado na string", Error("<alert desc=\"\\xZZ\"/>"));
		}
	}
}
