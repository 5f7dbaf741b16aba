/*
 * Hosts an XML editor for one PosXML application source, with edit and tab context menus,
 * compilation and optional deployment. The constructor stores the language ("pt-br" or "en") and
 * schema file name and creates the PosXML compiler. Load attaches schema completion from the XSD
 * beside the executable and hooks document changes to a dirty flag. Compilar compiles the editor
 * text for the output window; for a saved document it also writes a .posxml of the main page and,
 * via CompilarWSXML, a .wsxml bundle of every page, which HttpPost can send to a configured URL.
 * Tab menu actions are forwarded to the MDI parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Actions;
using System.IO;
using ICSharpCode.XmlEditor;
using System.Xml;
using System.Text;
using BRIVONOR.POSXML;
using System.Net;

namespace WALK_Compiler2
{
	/// <summary>
	/// Summary description for frmAplicativo.
	/// </summary>
	public class frmAplicativo : WeifenLuo.WinFormsUI.DockContent
	{
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.ContextMenuStrip EditMenuStrip;
		internal System.Windows.Forms.ToolStripMenuItem UndoMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem RedoMenuItem;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator3;
		internal System.Windows.Forms.ToolStripMenuItem CutMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
		internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator4;
		internal System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        internal System.Windows.Forms.ContextMenuStrip TabMenuStrip;
        internal System.Windows.Forms.ToolStripMenuItem NewPageToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem RenameTabToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem DuplicateToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator9;
        internal System.Windows.Forms.ToolStripMenuItem SaveToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem SaveAsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator10;
        internal System.Windows.Forms.ToolStripMenuItem CloseToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem CloseAllToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem CloseAllButActiveToolStripMenuItem;
		/// <summary>
		/// The edit menu is its context menu; Compilar, Find and the clipboard, undo and folding
		/// handlers all work on this control's active text area.
		/// </summary>
		internal ICSharpCode.XmlEditor.XmlEditorControl xmlEditorControlAplicativo;
		private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
		/// <summary>
		/// Backing field for SavedAs; an empty string means the document has no file yet, and
		/// Compilar then skips every file output and deployment.
		/// </summary>
		private string strSavedAs = "";
		/// <summary>
		/// Dirty flag, set on the first document change and read by FormFormClosing to decide
		/// whether to offer saving; exposed through Changed.
		/// </summary>
		private bool bQueryChanged;

		/// <summary>
		/// Only "pt-br" and "en" are tested anywhere; any other value leaves the output, tab and
		/// closing messages empty.
		/// </summary>
		public string language = "";
		/// <summary>
		/// A file name relative to the running assembly's directory; Load, Compilar and
		/// CompilarWSXML all join it to that directory with a backslash.
		/// </summary>
		public string schemaFile = "";
		/// <summary>
		/// One compiler instance per window, shared by Compilar and CompilarWSXML;
		/// LimpaMemoriaFuncoesVariaveis is called on it before each compile run.
		/// </summary>
		public PosXML compilador;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAplicativo));
			this.EditMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.UndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TabMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.NewPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.CloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CloseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CloseAllButActiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.xmlEditorControlAplicativo = new ICSharpCode.XmlEditor.XmlEditorControl();
			this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EditMenuStrip.SuspendLayout();
			this.TabMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// EditMenuStrip
			// 
			this.EditMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UndoMenuItem,
            this.RedoMenuItem,
            this.ToolStripSeparator3,
            this.CutMenuItem,
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.ToolStripSeparator4,
            this.SelectAllMenuItem,
            this.collapseAllToolStripMenuItem,
            this.expandAllToolStripMenuItem});
			this.EditMenuStrip.Name = "EditMenuStrip";
			this.EditMenuStrip.Size = new System.Drawing.Size(168, 214);
			this.EditMenuStrip.Text = "&Edit";
			// 
			// UndoMenuItem
			// 
			this.UndoMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("UndoMenuItem.Image")));
			this.UndoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.UndoMenuItem.Name = "UndoMenuItem";
			this.UndoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
			this.UndoMenuItem.Size = new System.Drawing.Size(167, 22);
			this.UndoMenuItem.Text = "&Undo";
			this.UndoMenuItem.Click += new System.EventHandler(this.UndoMenuItem_Click);
			// 
			// RedoMenuItem
			// 
			this.RedoMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("RedoMenuItem.Image")));
			this.RedoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.RedoMenuItem.Name = "RedoMenuItem";
			this.RedoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
			this.RedoMenuItem.Size = new System.Drawing.Size(167, 22);
			this.RedoMenuItem.Text = "&Redo";
			this.RedoMenuItem.Click += new System.EventHandler(this.RedoMenuItem_Click);
			// 
			// ToolStripSeparator3
			// 
			this.ToolStripSeparator3.Name = "ToolStripSeparator3";
			this.ToolStripSeparator3.Size = new System.Drawing.Size(164, 6);
			// 
			// CutMenuItem
			// 
			this.CutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CutMenuItem.Image")));
			this.CutMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.CutMenuItem.Name = "CutMenuItem";
			this.CutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
			this.CutMenuItem.Size = new System.Drawing.Size(167, 22);
			this.CutMenuItem.Text = "Cu&t";
			this.CutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
			// 
			// CopyMenuItem
			// 
			this.CopyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CopyMenuItem.Image")));
			this.CopyMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.CopyMenuItem.Name = "CopyMenuItem";
			this.CopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.CopyMenuItem.Size = new System.Drawing.Size(167, 22);
			this.CopyMenuItem.Text = "&Copy";
			this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
			// 
			// PasteMenuItem
			// 
			this.PasteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PasteMenuItem.Image")));
			this.PasteMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.PasteMenuItem.Name = "PasteMenuItem";
			this.PasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
			this.PasteMenuItem.Size = new System.Drawing.Size(167, 22);
			this.PasteMenuItem.Text = "&Paste";
			this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
			// 
			// ToolStripSeparator4
			// 
			this.ToolStripSeparator4.Name = "ToolStripSeparator4";
			this.ToolStripSeparator4.Size = new System.Drawing.Size(164, 6);
			// 
			// SelectAllMenuItem
			// 
			this.SelectAllMenuItem.Name = "SelectAllMenuItem";
			this.SelectAllMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
			this.SelectAllMenuItem.Size = new System.Drawing.Size(167, 22);
			this.SelectAllMenuItem.Text = "Select &All";
			this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
			// 
			// TabMenuStrip
			// 
			this.TabMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewPageToolStripMenuItem,
            this.RenameTabToolStripMenuItem,
            this.DuplicateToolStripMenuItem,
            this.ToolStripSeparator9,
            this.SaveToolStripMenuItem,
            this.SaveAsToolStripMenuItem,
            this.ToolStripSeparator10,
            this.CloseToolStripMenuItem,
            this.CloseAllToolStripMenuItem,
            this.CloseAllButActiveToolStripMenuItem});
			this.TabMenuStrip.Name = "TabMenuStrip";
			this.TabMenuStrip.Size = new System.Drawing.Size(176, 192);
			// 
			// NewPageToolStripMenuItem
			// 
			this.NewPageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("NewPageToolStripMenuItem.Image")));
			this.NewPageToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.NewPageToolStripMenuItem.Name = "NewPageToolStripMenuItem";
			this.NewPageToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.NewPageToolStripMenuItem.Text = "&New Page";
			this.NewPageToolStripMenuItem.Click += new System.EventHandler(this.NewPageToolStripMenuItem_Click);
			// 
			// RenameTabToolStripMenuItem
			// 
			this.RenameTabToolStripMenuItem.Name = "RenameTabToolStripMenuItem";
			this.RenameTabToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.RenameTabToolStripMenuItem.Text = "Rename Page";
			this.RenameTabToolStripMenuItem.Click += new System.EventHandler(this.RenameTabToolStripMenuItem_Click);
			// 
			// DuplicateToolStripMenuItem
			// 
			this.DuplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("DuplicateToolStripMenuItem.Image")));
			this.DuplicateToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.DuplicateToolStripMenuItem.Name = "DuplicateToolStripMenuItem";
			this.DuplicateToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.DuplicateToolStripMenuItem.Text = "&Duplicate";
			this.DuplicateToolStripMenuItem.Click += new System.EventHandler(this.DuplicateToolStripMenuItem_Click);
			// 
			// ToolStripSeparator9
			// 
			this.ToolStripSeparator9.Name = "ToolStripSeparator9";
			this.ToolStripSeparator9.Size = new System.Drawing.Size(172, 6);
			// 
			// SaveToolStripMenuItem
			// 
			this.SaveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolStripMenuItem.Image")));
			this.SaveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
			this.SaveToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.SaveToolStripMenuItem.Text = "&Save";
			this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
			// 
			// SaveAsToolStripMenuItem
			// 
			this.SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
			this.SaveAsToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.SaveAsToolStripMenuItem.Text = "Save &As";
			this.SaveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
			// 
			// ToolStripSeparator10
			// 
			this.ToolStripSeparator10.Name = "ToolStripSeparator10";
			this.ToolStripSeparator10.Size = new System.Drawing.Size(172, 6);
			// 
			// CloseToolStripMenuItem
			// 
			this.CloseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CloseToolStripMenuItem.Image")));
			this.CloseToolStripMenuItem.Name = "CloseToolStripMenuItem";
			this.CloseToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.CloseToolStripMenuItem.Text = "&Close";
			this.CloseToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
			// 
			// CloseAllToolStripMenuItem
			// 
			this.CloseAllToolStripMenuItem.Name = "CloseAllToolStripMenuItem";
			this.CloseAllToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.CloseAllToolStripMenuItem.Text = "Close A&ll";
			this.CloseAllToolStripMenuItem.Click += new System.EventHandler(this.CloseAllToolStripMenuItem_Click);
			// 
			// CloseAllButActiveToolStripMenuItem
			// 
			this.CloseAllButActiveToolStripMenuItem.Name = "CloseAllButActiveToolStripMenuItem";
			this.CloseAllButActiveToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.CloseAllButActiveToolStripMenuItem.Text = "Close all &but active";
			this.CloseAllButActiveToolStripMenuItem.Click += new System.EventHandler(this.CloseAllButActiveToolStripMenuItem_Click);
			// 
			// xmlEditorControlAplicativo
			// 
			this.xmlEditorControlAplicativo.AllowDrop = true;
			this.xmlEditorControlAplicativo.ContextMenuStrip = this.EditMenuStrip;
			this.xmlEditorControlAplicativo.DefaultNamespacePrefix = "";
			this.xmlEditorControlAplicativo.DefaultSchemaCompletionData = null;
			this.xmlEditorControlAplicativo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xmlEditorControlAplicativo.Location = new System.Drawing.Point(0, 0);
			this.xmlEditorControlAplicativo.Name = "xmlEditorControlAplicativo";
			this.xmlEditorControlAplicativo.SchemaCompletionDataItems = ((ICSharpCode.XmlEditor.XmlSchemaCompletionDataCollection)(resources.GetObject("xmlEditorControlAplicativo.SchemaCompletionDataItems")));
			this.xmlEditorControlAplicativo.ShowEOLMarkers = true;
			this.xmlEditorControlAplicativo.ShowSpaces = true;
			this.xmlEditorControlAplicativo.ShowTabs = true;
			this.xmlEditorControlAplicativo.ShowVRuler = true;
			this.xmlEditorControlAplicativo.Size = new System.Drawing.Size(629, 402);
			this.xmlEditorControlAplicativo.TabIndex = 0;
			// 
			// collapseAllToolStripMenuItem
			// 
			this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
			this.collapseAllToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
			this.collapseAllToolStripMenuItem.Text = "Collapse All";
			this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
			// 
			// expandAllToolStripMenuItem
			// 
			this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
			this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
			this.expandAllToolStripMenuItem.Text = "Expand All";
			this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
			// 
			// frmAplicativo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(629, 402);
			this.Controls.Add(this.xmlEditorControlAplicativo);
			this.DockableAreas = ((WeifenLuo.WinFormsUI.DockAreas)(((((WeifenLuo.WinFormsUI.DockAreas.DockLeft | WeifenLuo.WinFormsUI.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.DockAreas.Document)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmAplicativo";
			this.ShowHint = WeifenLuo.WinFormsUI.DockState.Document;
			this.ShowInTaskbar = false;
			this.TabPageContextMenuStrip = this.TabMenuStrip;
			this.TabText = "Novo Aplicativo";
			this.Text = "Novo Aplicativo";
			this.Shown += new System.EventHandler(this.FormAplicativo_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAplicativo_FormClosing);
			this.Load += new System.EventHandler(this.FormAplicativo_Load);
			this.EditMenuStrip.ResumeLayout(false);
			this.TabMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// InitializeComponent runs before the fields are set, and the compiler is built with the
		/// language passed in, so a window's language is fixed for its lifetime.
		/// </summary>
		public frmAplicativo(string Language, string SchemaFile)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			language = Language;
            schemaFile = SchemaFile;
			
			compilador = new PosXML(language);
		}

		/// <summary>
		/// Builds the multi-page bundle from the saved file, not from the editor text: the page
		/// names are read from SavedAs, each page is compiled against the schema, turned into
		/// bytes, base64-encoded and wrapped in a pagina element. The result is written next to the
		/// source as .wsxml and also returned for deployment. Compilar only calls it when SavedAs
		/// is non-empty.
		/// </summary>
		internal string CompilarWSXML()
		{
			string sPagina = "";
			string sPaginas = "";
			string sOriginal = "";

			// The extension of SavedAs, if any, is replaced, so "app.xml" becomes "app.wsxml".
			string arquivoWSXML = Path.ChangeExtension(SavedAs, ".wsxml");
			
			// Called before AnalisaTagsPosXML, matching the order Compilar uses before its own
			// compile.
			compilador.LimpaMemoriaFuncoesVariaveis();
			
			compilador.AnalisaTagsPosXML(SavedAs, ref sOriginal);

			// The page names arrive comma-separated in sOriginal; an empty sOriginal still yields
			// one element, the empty string.
			string[] paginas = sOriginal.Split(',');
			
			sPaginas += "<aplicativoposxml xmlns=\"http://tempuri.org/posxml.xsd\">";

			foreach(string pagina in paginas)            
			{
				System.Reflection.Assembly CurrentAssembly;
				string szCodeBase, szFoundLocalAssemblyPath;
				byte[] byteArray;

				// The schema path is resolved from the directory of the running assembly, so the
				// XSD must sit beside the executable.
				CurrentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				szCodeBase = CurrentAssembly.Location;
				szFoundLocalAssemblyPath = Path.GetDirectoryName( szCodeBase ) ;
				
				sPagina = compilador.Compile(compilador.OpenAplicativo(SavedAs, pagina), szFoundLocalAssemblyPath + "\\" + schemaFile );
				
				byteArray = new byte[sPagina.ToCharArray().Length];
				
				int index = 0;

				// convert a string to byte array, ascii to byte
				foreach (char b in sPagina.ToCharArray())
				{
					// Each char becomes one byte holding its low 8 bits, e.g. 'A' (65) becomes 65;
					// a character above 255 keeps only those low bits.
					byteArray[index] = (byte)b;
					index++;
				}
				
				// Base64 turns the raw bytes into text that can be placed inside the XML element
				// without escaping.
				string btext = Convert.ToBase64String(byteArray);
                
                // In English mode the page "main" is stored under the name "principal", so the
                // bundle always carries that name for the main page; e.g. pages "main,menu" give
                // entries "principal" and "menu".
                if (pagina == "main" && language == "en")
                {
                    sPaginas += String.Format("<pagina nome=\"{0}\">{1}</pagina>", "principal", btext);
                }
                else
                {
                    sPaginas += String.Format("<pagina nome=\"{0}\">{1}</pagina>", pagina, btext);
                }
			}

			sPaginas += "</aplicativoposxml>";

			// The bundle is saved with ASCII encoding; base64 and the markup written here use only
			// ASCII characters.
			compilador.SaveDataString(arquivoWSXML, sPaginas, System.Text.Encoding.ASCII);
			
			return sPaginas;
		}

		/// <summary>
		/// Posts the form-encoded parameters to uri and returns the trimmed response body, or null
		/// when no response could be read. A failure while writing the body is only shown in a
		/// message box, and the response is still requested afterwards.
		/// </summary>
		private string HttpPost( string uri, string parameters ) 
		{
			// parameters: name1=value1&name2=value2	
			WebRequest webRequest = WebRequest.Create (uri);
			webRequest.ContentType = "application/x-www-form-urlencoded";
			webRequest.Method = "POST";
			byte[] bytes = Encoding.ASCII.GetBytes (parameters);
			Stream os = null;

			try 
			{    
				// ContentLength is set before GetRequestStream opens the body stream, and the
				// stream is closed in finally even when Write throws.
				webRequest.ContentLength = bytes.Length;
				os = webRequest.GetRequestStream();
				os.Write (bytes, 0, bytes.Length);        
			}
			catch (WebException ex)
			{
				MessageBox.Show(ex.Message, "Walk Compiler 2: Deploy error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);   
			}
			finally 
			{
				if (os != null)
				{
					os.Close ();
				}
			}            
			try
			{                
				WebResponse webResponse = webRequest.GetResponse ();
				if (webResponse == null)
				{
					return null;
				}
				// Closing the reader closes the response stream, which releases the connection.
				using (StreamReader sr = new StreamReader (webResponse.GetResponseStream ()))
					return sr.ReadToEnd().Trim();
			}
			catch (WebException webExcp)
			{
				// A WebException while reading the response is reported here and the method falls
				// through to return null.
				MessageBox.Show(webExcp.Message, "Walk Compiler 2: Deploy error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return null;
		}

		/// <summary>
		/// Compiles the current editor text, including unsaved edits, and reports the result, the
		/// variable and function counts and the byte output in the MDI parent's output window. For
		/// a saved document it then writes the .posxml and .wsxml files from the file on disk, and
		/// when deploy is true posts the bundle. Only XmlException is caught; any other exception
		/// reaches the caller.
		/// </summary>
		internal void Compilar (bool deploy)
		{
			string novoArquivo = "";
			string sBtext = "";
            string szFoundLocalAssemblyPath;

            System.Reflection.Assembly CurrentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string szCodeBase = CurrentAssembly.Location;
            szFoundLocalAssemblyPath = Path.GetDirectoryName(szCodeBase);

			// The output window belongs to the MDI parent, which this cast takes as frmMain; the
			// previous output is cleared first.
			frmMain f = (frmMain) this.MdiParent;
			f.m_outputWindow.richTextBoxOutput.Text = "";

            if (language == "pt-br")
            {
                f.m_outputWindow.richTextBoxOutput.AppendText("Compilando ...\r\n");
            }
            else if(language == "en")
            {
                f.m_outputWindow.richTextBoxOutput.AppendText("Compiling ...\r\n");
			}
			
			try
			{
				compilador.LimpaMemoriaFuncoesVariaveis();
				novoArquivo = compilador.Compile(this.xmlEditorControlAplicativo.Text, szFoundLocalAssemblyPath + "\\" + schemaFile);
				if (language == "pt-br")
				{
					f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Compilação realizada com sucesso! ({0} bytes)\r\n", novoArquivo.Length));
					f.m_outputWindow.TabText = string.Format("Compilação realizada com sucesso! ({0} bytes)", novoArquivo.Length);
				}
				else if(language == "en")
				{
					f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Compile success! ({0} bytes)\r\n", novoArquivo.Length));
					f.m_outputWindow.TabText = string.Format("Compile success! ({0} bytes)", novoArquivo.Length);
				}
				// File outputs use the path in SavedAs, so edits not yet saved appear in the
				// messages above but not in the written files.
				if(SavedAs != "")
				{
					string arquivoPOSXML = Path.ChangeExtension(SavedAs, ".posxml");
					string arquivoWSXML = Path.ChangeExtension(SavedAs, ".wsxml");
                    
					string aplicativo = "";
                    // The main page is looked up as "principal" or "main" depending on the
                    // language; an empty result skips the .posxml step but not the bundle.
                    if (language == "pt-br")
                    {
                        aplicativo = compilador.OpenAplicativo(SavedAs, "principal");
                    }
                    else if (language == "en")
                    {
                        aplicativo = compilador.OpenAplicativo(SavedAs, "main");
                    }
					if (aplicativo != "")
					{
						sBtext = compilador.Compile(aplicativo, szFoundLocalAssemblyPath + "\\" + schemaFile);
						
						compilador.SaveByteArray(arquivoPOSXML, sBtext);
						
						if (language == "pt-br")
						{
							f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Arquivo compilado contendo pagina principal, criado com sucesso! ({0} bytes) ({1})\r\n", sBtext.Length, arquivoPOSXML));
						}
						else if (language == "en")
						{
							f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Compiled PosXml application with main page created! ({0} bytes) ({1})\r\n", sBtext.Length, arquivoPOSXML));
						}
					}
					string posxmlbin = CompilarWSXML();
					if (language == "pt-br")
					{
						f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Arquivo compilado contendo todas as paginas cifradas, criado com sucesso! ({0})\r\n", arquivoWSXML));
					}
					else if (language == "en")
					{
						f.m_outputWindow.richTextBoxOutput.AppendText(string.Format("Compiled file with all pages created! ({0})\r\n", arquivoWSXML));
					}

					if (deploy == true)
					{
						// The file name is the part after the last backslash, e.g.
						// "C:\apps\demo.wsxml" gives "demo.wsxml".
						string [] fileTmp = arquivoWSXML.Split('\\');
						string fileNameWSXML = fileTmp[fileTmp.Length-1];
						// Both values are URL-encoded because the bundle holds markup characters
						// and base64 text, whose '+' and '/' must be escaped in a form body.
						string parameters = String.Format("filename={0}&data={1}" ,WebUtility.UrlEncode(fileNameWSXML), WebUtility.UrlEncode(posxmlbin));
						string webReturn = HttpPost(System.Configuration.ConfigurationManager.AppSettings["deployUrl"], parameters);
						f.m_outputWindow.richTextBoxOutput.AppendText(" Deploying application to walk services \r\n");
						// When HttpPost returns null, the line shows only the ">>" prefix.
						f.m_outputWindow.richTextBoxOutput.AppendText(String.Format(">> {0} \r\n", webReturn));
					}
				}
				f.m_outputWindow.richTextBoxOutput.AppendText(" --------------- Variables --------------- \r\n");
				f.m_outputWindow.richTextBoxOutput.AppendText(String.Format("Int:{0} String:{1} Total:{2} of {3}\r\n", compilador.GetNumberOfVariablesInteger, compilador.GetNumberOfVariablesString, compilador.GetNumberOfVariablesInteger + compilador.GetNumberOfVariablesString, compilador.GetNumberOfMaxVariables-1));

				f.m_outputWindow.richTextBoxOutput.AppendText(" --------------- Functions --------------- \r\n");
				f.m_outputWindow.richTextBoxOutput.AppendText(String.Format("Total:{0} of {1}\r\n", compilador.GetNumberOfFunctions, compilador.GetNumberOfMaxFunctions-1));

				// Line breaks in the compiled text are shown as visible markers so the byte dump
				// stays readable; "\n" is replaced first, so "\r\n" becomes " \x0D  \x0A ", and
				// the inserted text contains no raw \r or \n to be replaced again.
				novoArquivo = novoArquivo.Replace("\n", " \\x0A ");
				novoArquivo = novoArquivo.Replace("\r", " \\x0D ");

				f.m_outputWindow.richTextBoxOutput.AppendText(" --------------- Byte Mode --------------- \r\n");
				f.m_outputWindow.richTextBoxOutput.AppendText(novoArquivo);
			}
			catch(XmlException ex)
			{
				f.m_outputWindow.richTextBoxOutput.AppendText(ex.Message);

				// Exibe a linha de erro na tela e a posiciona na area visivel da Tela ( Scroll )
				IDocument document = xmlEditorControlAplicativo.ActiveTextAreaControl.Document;
				// XmlException line numbers start at 1 while the editor's lines start at 0, so
				// both the selection and the scroll use LineNumber - 1. The whole offending line
				// is selected and scrolled into view.
				ISegment segment = document.GetLineSegment(ex.LineNumber - 1);				
				xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.ClearSelection();
				Point start = document.OffsetToPosition(segment.Offset);
				Point end   = document.OffsetToPosition(segment.Offset + segment.Length);
				xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.SetSelection(start,end);		
				int lineNumber = ex.LineNumber - 1;
				xmlEditorControlAplicativo.ActiveTextAreaControl.ScrollTo(lineNumber);

                if (language == "pt-br")
                {
                    f.m_outputWindow.TabText = string.Format("Erro na compilação! (Linha:{0} Posição:{1})", ex.LineNumber, ex.LinePosition);
                }
                else if (language == "en")
                {
                    f.m_outputWindow.TabText = string.Format("Compilation error! (Line:{0} Position:{1})", ex.LineNumber, ex.LinePosition);
                }
			}
		}
		
		/// <summary>
		/// Searches the plain editor text from the caret offset, forward with IndexOf or backward
		/// with LastIndexOf, and on a match moves the caret to it, selects it and scrolls to its
		/// line. Returns false when the start offset is outside the text or nothing is found.
		/// </summary>
		public bool Find(string search, bool findNext, bool directionDown)
		{	
			string output = xmlEditorControlAplicativo.Text;
			int index = -1;
			int caret = xmlEditorControlAplicativo.Document.PositionToOffset(xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position);

			// For "find next" the start moves one character past the caret, e.g. caret 10
			// searching down starts at 11, so a match already under the caret is not found again.
			if (findNext)
			{
				if (directionDown)
					caret = caret + 1;
				else
					caret = caret - 1;
			}

			if (caret < 0 || caret > output.Length)
				return false;

			if (directionDown)
				index = output.IndexOf(search, caret);
			else
				index = output.LastIndexOf(search, caret);

			if (index != -1)
			{
				xmlEditorControlAplicativo.ActiveTextAreaControl.Caret.Position = xmlEditorControlAplicativo.Document.OffsetToPosition(index);							
				
				// Selecao da palavra na tela
				int lineNumber = xmlEditorControlAplicativo.Document.GetLineNumberForOffset(index);
				IDocument document = xmlEditorControlAplicativo.ActiveTextAreaControl.Document;
				xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.ClearSelection();
				Point start = document.OffsetToPosition(index);
				Point end   = document.OffsetToPosition(index + search.Length);
				xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.SetSelection(start,end);		
				xmlEditorControlAplicativo.ActiveTextAreaControl.ScrollTo(lineNumber);
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the current selection and inserts text at the caret; after Find has selected a
		/// match, this replaces exactly that match.
		/// </summary>
		public void ReplaceSelectedText(string text)
		{
			xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.RemoveSelectedText();
			xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.InsertString(text);
		}

		public string GetSelectedText()
		{
			return xmlEditorControlAplicativo.ActiveTextAreaControl.SelectionManager.SelectedText;
		}

		/// <summary>
		/// Builds schema completion from the XSD beside the executable and makes it the default
		/// schema, so the file must exist when the window loads. The display settings here override
		/// the designer's, which turned on EOL markers, spaces, tabs and the ruler.
		/// </summary>
		private void FormAplicativo_Load(object sender, System.EventArgs e)
		{
			System.Reflection.Assembly CurrentAssembly;
			string szCodeBase, szFoundLocalAssemblyPath;
			
			CurrentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			szCodeBase = CurrentAssembly.Location;
			szFoundLocalAssemblyPath = Path.GetDirectoryName( szCodeBase ) ;
			
			string xsdFile = szFoundLocalAssemblyPath + "\\" + schemaFile;
			XmlSchemaCompletionDataCollection schemaCompletionData = new XmlSchemaCompletionDataCollection();

			XmlSchemaCompletionData Schema = new XmlSchemaCompletionData(new XmlTextReader(xsdFile));
			schemaCompletionData.Add(Schema);

			xmlEditorControlAplicativo.SchemaCompletionDataItems = schemaCompletionData;
			xmlEditorControlAplicativo.DefaultSchemaCompletionData = Schema;

			//Habilitando opções do Editor
			xmlEditorControlAplicativo.AllowDrop = true;
			xmlEditorControlAplicativo.ShowEOLMarkers = false;
			xmlEditorControlAplicativo.ShowInvalidLines = false;
			xmlEditorControlAplicativo.ShowSpaces = false;
			xmlEditorControlAplicativo.ShowTabs = false;
			xmlEditorControlAplicativo.ShowVRuler = false;
			xmlEditorControlAplicativo.ShowHRuler = false;
			xmlEditorControlAplicativo.IsIconBarVisible = false;
			xmlEditorControlAplicativo.ShowLineNumbers = true;
			xmlEditorControlAplicativo.AutoScroll = true;
			// Publicando um evento para saber quando o DOCUMENTO foi alterado
			xmlEditorControlAplicativo.ActiveTextAreaControl.Document.DocumentChanged += new DocumentEventHandler(this.Document_DocumentChanged);
		}

		/// <summary>
		/// Only the first change after the flag is cleared appends "*" to the tab title; later
		/// changes leave it alone. Setting Changed to false does not remove a star already added.
		/// </summary>
		private void Document_DocumentChanged(object sender, ICSharpCode.TextEditor.Document.DocumentEventArgs e)
		{
			// Dispara o evento apenas se o documento tiver sido realmente alterado
			if (bQueryChanged == false)
			{
				bQueryChanged = true;	
				this.TabText += "*";
			}

			return;
		}

		private void FormAplicativo_Shown(object sender, System.EventArgs e)
		{
			// Takes over the container's context menu, so Parent must be set by the time the
			// window is shown.
			this.ContextMenuStrip = this.Parent.ContextMenuStrip;
		}

		/// <summary>
		/// Cut, copy, paste and select all are passed to the active text area's clipboard handler,
		/// which works on its current selection.
		/// </summary>
		private void CutMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Cut(sender,e);
		}

		private void CopyMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Copy(sender,e);
		}

		private void PasteMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(sender,e);
		}

		private void SelectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.SelectAll(sender,e);
		}

		private void UndoMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.Undo();
		}

		private void RedoMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.Redo();
		}

		/// <summary>
		/// Read and cleared from outside; clearing it lets the next edit mark the window dirty
		/// again.
		/// </summary>
		public bool Changed
		{
			get
			{
				return(bQueryChanged);
			}
			set
			{
				bQueryChanged = value;
			}
		}

		/// <summary>
		/// Empty until a file path is assigned; Compilar and CompilarWSXML derive the .posxml and
		/// .wsxml paths from it with Path.ChangeExtension.
		/// </summary>
		public string SavedAs
		{
			get
			{
				return(strSavedAs);
			}
			set
			{
				strSavedAs = value;
			}
		}

		/// <summary>
		/// Each tab menu action is forwarded to the MDI parent and does nothing when the window has
		/// no parent.
		/// </summary>
		private void NewPageToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.NewTab();
			}
		}

		private void DuplicateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.DuplicateTab();
			}
		}

		private void CloseToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Offers to save only when the document is dirty and its text is not blank. Either answer
		/// lets the close go ahead, since the event is never cancelled; with "Yes" the parent saves
		/// in plain Save mode first.
		/// </summary>
		private void FormAplicativo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (this.bQueryChanged == true && this.xmlEditorControlAplicativo.Text.Trim() != "")
			{
				string message = "";

				if(language == "pt-br")
				{
					message = "Deseja salvar as alterações antes de fechar?";
				}
				else if(language == "en")
				{
					message = "Do you like save changes before close ?";
				}

				// Activating this window before the prompt shows the user which tab is being asked
				// about.
				this.ActivateMdiChild(this);
				if (MessageBox.Show(message, "Walk Compiler", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					frmMain m = (frmMain) this.MdiParent;
					if (m != null)
					{
						m.SaveTab(this, false);
					}
				}
			}
		}

		private void SaveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.SaveTab(this, false);
			}
		}

		/// <summary>
		/// Passes true where the Save item passes false, which is the only difference between the
		/// two save actions.
		/// </summary>
		private void SaveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.SaveTab(this, true);
			}
		}

		private void CloseAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.CloseAll();
			}
		}

		private void CloseAllButActiveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmMain m = (frmMain)this.MdiParent;
			if (m != null)
			{
				m.CloseAllButActive();
			}
		}

		private void RenameTabToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The current title is offered as the default; cancelling the input box returns an
			// empty string, which RenameTab ignores.
			this.RenameTab(Microsoft.VisualBasic.Interaction.InputBox("Page name:", "Rename Page", this.TabText));
		}

		/// <summary>
		/// An empty name leaves the title as it is.
		/// </summary>
		internal void RenameTab(string name)
		{
			if (name != "")
				this.TabText = name;
		}

		
		/// <summary>
		/// Collapse All and Expand All act on every fold region the editor control holds.
		/// </summary>
		private void collapseAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.CloseAllFolding();
		}

		private void expandAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.xmlEditorControlAplicativo.ExpandAllFolding();
		}
		
	}
}
