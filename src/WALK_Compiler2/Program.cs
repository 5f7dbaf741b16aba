namespace WALK_Compiler2
{
	using System;
	using System.Windows.Forms;
	using System.Reflection;

	/// <summary>
	/// Punto de entrada principal de la aplicación.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Punto de entrada principal de la aplicación.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Lanza el compilador como en análisis de sólo sintaxis
			if (args.Length == 2 && args[0] == "console")
			{
				// Returns before any window is created, so console mode never starts the message
				// loop.
				Console.WriteLine(Program.CompilePosXml(args[1]));
				return;
			}

			// Lanza el compilador en modo gráfico
			if (args.Length != 0)
			{
				Application.Run(new frmMain(args[0]));
			}
			else
			{
				Application.Run(new frmMain());
			}
		}

		/// <summary>
		/// Compilador de PosXML desde línea de comandos con argumentos. El resultado de la compilación es un JSON
		/// que se envía por el canal de salida estándar
		/// </summary>
		/// <param name="filename">Path to the file with the PosXML code to compile</param>
		private static string CompilePosXml(string filename)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// Only an exact "WALK_Compiler2.exe" in the path is replaced; a renamed executable
			// leaves the path pointing at the executable itself.
			string xsdurl = assembly.Location.Replace("WALK_Compiler2.exe", "posxml_en.xsd");

			var compiler = new BRIVONOR.POSXML.PosXML("en");
			var posxml = "";
			// Cargamos el archivo y le añadimos una etiqueta <page> precediéndolo
			var filedata = compiler.OpenFileString(filename);
			try
			{
				// The wrapper tag makes the file a single rooted document, so reported line and
				// position refer to the wrapped text.
				posxml = compiler.Compile(string.Format("<page name=\"main\">{0}</page>", filedata), xsdurl);
			}
			catch (System.Xml.XmlException ex)
			{
				// The message is escaped as a JSON string; the report always sets posxml to null on
				// error.
				return $"{{\"err\":{{\"line\": {ex.LineNumber}, \"position\": {ex.LinePosition}, \"message\": \"{System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)}\"}}, \"posxml\": null}}";
			}
			var buffer = new byte[posxml.ToCharArray().Length];
			var counter = 0;
			foreach (char ch in posxml.ToCharArray())
			{
				// The cast keeps only the low byte of each char, so chars above 255 lose their
				// high bits; the Base64 therefore encodes one byte per char of the compiled
				// program.
				buffer[counter] = (byte)ch;
				counter++;
			}
			var base64 = Convert.ToBase64String(buffer);
			return $"{{\"err\": null,\"posxml\":{{ \"base64\": \"{base64}\", \"size\": {posxml.Length}, \"integers\": {compiler.GetNumberOfVariablesInteger}, \"strings\": {compiler.GetNumberOfVariablesString}, \"maxvars\": {compiler.GetNumberOfMaxVariables}, \"functions\": {compiler.GetNumberOfFunctions}, \"maxfuncs\": {compiler.GetNumberOfMaxFunctions}}}}}";
		}
	}
}
