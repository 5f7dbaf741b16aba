// Stand-in for walk services, the server that Build>Deploy posts an application to. It serves
// POST /apps/create_from_walk_compiler on this machine, reads the body as the compiler sends it
// (filename=NAME&data=BUNDLE, URL-encoded as a form), decodes each page of the bundle, stores the bundle
// under its file name and answers with what it stored.
//   mono WalkServices.exe [FOLDER] [PREFIX]   (defaults: a folder in the temp directory, http://localhost:3001/)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace WalkServices
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "walkservices"));
			string prefix = args.Length > 1 ? args[1] : "http://localhost:3001/";
			Directory.CreateDirectory(folder);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("Walk services stand-in listening on {0}, storing bundles in {1}", prefix, folder);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				int status = 200;
				string answer;
				try
				{
					if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/apps/create_from_walk_compiler")
					{
						status = 404;
						answer = "Not found: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
					}
					else
					{
						using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
							answer = Store(reader.ReadToEnd(), folder);
					}
				}
				catch (Exception ex)
				{
					if (!(ex is FormatException || ex is XmlException))
						throw;
					status = 400;
					answer = "Bundle refused: " + ex.Message;
				}
				Console.WriteLine("{0} {1}", status, answer);
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/plain; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// Checks and stores the bundle: &lt;aplicativoposxml&gt; with one &lt;pagina nome&gt; of Base64 a page.
		/// </summary>
		private static string Store(string body, string folder)
		{
			int data = body.IndexOf("&data=");
			if (!body.StartsWith("filename=") || data == -1)
				throw new FormatException("the body is not filename=...&data=...");
			string fileName = Path.GetFileName(WebUtility.UrlDecode(body.Substring(9, data - 9)));
			string bundle = WebUtility.UrlDecode(body.Substring(data + 6));
			if (fileName == "")
				throw new FormatException("the file name is empty");

			XmlDocument document = new XmlDocument();
			document.LoadXml(bundle);
			if (document.DocumentElement.LocalName != "aplicativoposxml")
				throw new FormatException("the root element is not aplicativoposxml");
			StringBuilder answer = new StringBuilder("Stored " + fileName + ":");
			foreach (XmlNode page in document.DocumentElement.ChildNodes)
			{
				if (page.LocalName != "pagina" || page.Attributes["nome"] == null)
					throw new FormatException("expected <pagina nome=\"...\">, found " + page.Name);
				answer.AppendFormat(" page {0} ({1} bytes)", page.Attributes["nome"].Value, Convert.FromBase64String(page.InnerText).Length);
			}
			File.WriteAllText(Path.Combine(folder, fileName), bundle, Encoding.ASCII);
			return answer.ToString();
		}
	}
}
