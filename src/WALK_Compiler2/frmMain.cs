/*
 * The main window of an XML application editor: an MDI container whose DockPanel holds one
 * frmAplicativo tab per application plus a single output pane. New tabs take their schema and
 * title from the "language" app setting, while opened files take their dialect from the root tag
 * found on their first line. Most menu and toolbar handlers resolve the focused tab through
 * GetFormAplicativo and then call into its editor control, SaveTab or Compilar. Build, Deploy and
 * Refresh all save before compiling.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Configuration;
using WeifenLuo.WinFormsUI;

namespace WALK_Compiler2
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Counts tabs made by NewTab and is used only in their titles; it never goes down, so
		/// closing tabs does not free a number.
		/// </summary>
		int m_ChildFormNumber = 0;
		/// <summary>
		/// Single output pane created with the form; frmMain_Shown docks it auto-hidden at the
		/// bottom and the View menu shows this same instance again.
		/// </summary>
		internal frmOutputWindow m_outputWindow = new frmOutputWindow();
        /// <summary>
        /// Created on the first Find and reused after that.
        /// </summary>
        private frmFindReplace frmFindAndReplace;
        /// <summary>
        /// File path handed in at start-up; the empty string means none, which frmMain_Shown checks
        /// before opening.
        /// </summary>
        private string filenameFromWindows = "";
        /// <summary>
        /// Null when the setting is missing; NewTab then takes its non-"pt-br" branch and builds
        /// the schema name "posxml_.xsd".
        /// </summary>
        private string language = "";
        
		public frmMain()
		{
            InitializeComponent();
            this.language = ConfigurationManager.AppSettings["language"];
            
		}
		
		/// <summary>
		/// The path is only stored here and is opened later in frmMain_Shown, after the output pane
		/// has been docked.
		/// </summary>
		public frmMain(string fileName)
		{
			this.InitializeComponent();
			this.filenameFromWindows = fileName;
            this.language = ConfigurationManager.AppSettings["language"];
		}
        
        /// <summary>
        /// For language "en" on the third call, this gives schema "posxml_en.xsd" and title
        /// "Application 3"; "pt-br" always uses "posxml.xsd".
        /// </summary>
        public frmAplicativo NewTab()
        {
        	frmAplicativo NovaForma = null;
            
        	m_ChildFormNumber++;

            //Carrega conforme a linguagem
        	if(this.language == "pt-br")
            {
                NovaForma = new frmAplicativo(this.language, "posxml.xsd");
                NovaForma.TabText = "Aplicativo " + m_ChildFormNumber;
            }
            else
            {
                string strXSD = "posxml_" + this.language + ".xsd";
                NovaForma = new frmAplicativo(this.language, strXSD);
                NovaForma.TabText = "Application " + m_ChildFormNumber;
            }

        	// Setting MdiParent puts the tab in MdiChildren, which is the collection that CloseAll
        	// and CloseAllButActive walk.
        	NovaForma.MdiParent = this;
            NovaForma.Show(this.DockMain, DockState.Document);

            return NovaForma;
        }

        /// <summary>
        /// Only the editor text is copied; Changed is set so the copy counts as unsaved. The
        /// counter is not bumped when there is no source tab, because NewTab runs after the null
        /// check.
        /// </summary>
        public frmAplicativo DuplicateTab()
        {
            frmAplicativo NovaForma = null;
            frmAplicativo formAplicativo = this.GetFormAplicativo();

            if(formAplicativo == null)
            {
                MessageBox.Show("No active content set ...");
                return null;
            }

            NovaForma = this.NewTab();
            NovaForma.xmlEditorControlAplicativo.Text = formAplicativo.xmlEditorControlAplicativo.Text;
            NovaForma.Changed = true;

            // Any language other than "pt-br" or "en" keeps the "Application N" title that NewTab
            // set.
            if(this.language == "pt-br")
                NovaForma.TabText = "Cópia de " + formAplicativo.TabText;
            else if(this.language == "en")
                NovaForma.TabText = "Copy of " + formAplicativo.TabText;

            return NovaForma;
        }

        /// <summary>
        /// Reads back the editor's own FileName, not SavedAs, then saves (showing the dialog if
        /// SavedAs is empty) and compiles without deploying; a blank or whitespace name does
        /// nothing.
        /// </summary>
        public void RefreshTab(frmAplicativo formAplicativo)
        {
            if(formAplicativo == null)
                return;

            if(formAplicativo.xmlEditorControlAplicativo.FileName != null && formAplicativo.xmlEditorControlAplicativo.FileName.Trim() != "")
            {
                formAplicativo.xmlEditorControlAplicativo.LoadFile(formAplicativo.xmlEditorControlAplicativo.FileName);
                this.SaveTab(formAplicativo, false);
                formAplicativo.Compilar(false);
            }
        }
        
        /// <summary>
        /// With ForceSaveAs false and a known path, it writes silently and removes every "*" from
        /// the title. Otherwise it asks for a path, and cancelling leaves Changed, SavedAs and the
        /// title as they were.
        /// </summary>
        public void SaveTab(frmAplicativo formAplicativo, bool ForceSaveAs)
        {
            if (formAplicativo == null)
                return;
            
            if(!ForceSaveAs && formAplicativo.SavedAs != "")
            {
                formAplicativo.xmlEditorControlAplicativo.SaveFile(formAplicativo.SavedAs);
                formAplicativo.Changed = false;
                formAplicativo.TabText = formAplicativo.TabText.Replace("*","");
            }
            else
            {
            	SaveFileDialog theDialog = new SaveFileDialog();
                theDialog.Filter = "XML Files (*.xml)|*.xml|All files (*.*)|*.*";
                if (theDialog.ShowDialog(this) == DialogResult.OK)
	            {
	                string theFileName = theDialog.FileName;
                    // One past the last backslash, or 0 when there is none, so then the whole path
                    // counts as the name.
                    int iName = theFileName.LastIndexOf("\\")+1;

	                formAplicativo.xmlEditorControlAplicativo.SaveFile(theFileName); 
	                formAplicativo.Changed = false;
	                formAplicativo.SavedAs = theFileName;
	                // Drops the extension, if any. For "C:\apps\pay.xml", iName is 8 and the length
	                // is 15, so Substring(8, 3) gives "pay".
	                formAplicativo.TabText = theFileName.Substring(iName, theFileName.Length-iName-Path.GetExtension(theFileName).Length);
	            }
            }
        }

        public void CloseAll()
        {
            // Walks the documents (MDI children), not Contents, which also holds the output pane.
            foreach (Form childForm in this.MdiChildren)
            {
                frmAplicativo formAplicativo = (frmAplicativo)childForm;
                formAplicativo.Close();
            }
        }

        public void CloseAllButActive()
        {
            // The active content may be the output pane; in that case it matches no document, so
            // every document closes.
            IDockContent activeContent = DockMain.ActiveContent;
            frmAplicativo formAplicativo;

            if(activeContent != null)
            {
                // MdiChildren is a copy of the documents, so closing one does not move the others.
                foreach (Form childForm in this.MdiChildren)
                {
                    formAplicativo = (frmAplicativo)childForm;

                    if(!formAplicativo.Equals(activeContent))
                        formAplicativo.Close();
                }
            }
        }
        
        #region Métodos
        /// <summary>
        /// Shared by File &gt; New, Window &gt; New Window and the New toolbar button.
        /// </summary>
        void ShowNewForm(object sender, EventArgs e)
        {
            this.NewTab();
        }

        /// <summary>
        /// Cancelling the dialog opens nothing.
        /// </summary>
        void OpenFile(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XML Files (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.OpenFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// The dialect of the file itself picks the schema here; the configured language plays no
        /// part. A root tag matching neither name returns without any message.
        /// </summary>
        void OpenFile(string FileName)
        {
            frmAplicativo formAplicativo = null;
        	FileInfo theFile = new FileInfo(FileName);
        	StreamReader sr = theFile.OpenText();
        	// Only the first line is read to pick the dialect, so the root element name must
        	// appear on it, or on the second line after an XML declaration alone on the first.
        	// An empty file gives null and opens nothing.
        	string inputTest = sr.ReadLine();
        	if (inputTest != null && inputTest.StartsWith("<?xml") && inputTest.TrimEnd().EndsWith("?>"))
        		inputTest = sr.ReadLine();
        	sr.Close();
        	
            if (inputTest == null)
                return;

            //Verifica o idioma
            if (inputTest.IndexOf("aplicativoposxml") != -1)
        	{
        		//Português
                formAplicativo = new frmAplicativo("pt-br", "posxml.xsd");
        	}
        	else if(inputTest.IndexOf("posxmlapplication") != -1)
        	{
                //Inglês
                formAplicativo = new frmAplicativo("en", "posxml_en.xsd");
        	}
        	else
        	{
                return;
        	}

            // Same title rule as in SaveTab: text after the last backslash, without its extension.
            int iName = FileName.LastIndexOf("\\") + 1;
            
            formAplicativo.MdiParent = this;
            // Same title rule as in SaveTab: the text after the last backslash, minus its
            // extension.
            formAplicativo.TabText = FileName.Substring(iName, FileName.Length-iName-Path.GetExtension(FileName).Length);
            formAplicativo.xmlEditorControlAplicativo.LoadFile(FileName);
            formAplicativo.SavedAs = FileName;

            formAplicativo.Show(this.DockMain, DockState.Document);
        }

        /// <summary>
        /// Always shows the dialog, even when the tab already has a path.
        /// </summary>
        void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
            	this.SaveTab(formAplicativo, true);
            }
        }

        /// <summary>
        /// Also bound to the Save toolbar button; it opens a dialog only for a tab that has never
        /// been saved.
        /// </summary>
        void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                this.SaveTab(formAplicativo, false);
            }
        }

        void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        void CutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                // Cut, Copy, Paste and Select All go through the active text area's clipboard
                // handler, while Undo and Redo call the editor control directly.
                formAplicativo.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Cut(sender, e);
            }
        }

        void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                formAplicativo.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Copy(sender, e);
            }
        }

        void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                formAplicativo.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(sender, e);
            }
        }

        /// <summary>
        /// Closes every MDI child directly, without casting it to frmAplicativo as CloseAll does.
        /// </summary>
        void CloseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
            {
                childForm.Close();
            }
        }
        #endregion

		/// <summary>
		/// Order: dock the output pane, put the assembly version in the title, open any start-up
		/// file, then take focus.
		/// </summary>
		void frmMain_Shown(object sender, EventArgs e)
		{
			this.m_outputWindow.Show(this.DockMain, DockState.DockBottomAutoHide);
            this.Text = "WALK Compiler " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		
            if(this.filenameFromWindows != "")
				this.OpenFile(this.filenameFromWindows);
			
			this.Focus();
		}
		
		#region MENU EDIT
		void UndoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
		    if(formAplicativo != null)
			    formAplicativo.xmlEditorControlAplicativo.Undo();
		}
		
		void RedoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
		    if(formAplicativo != null)
			    formAplicativo.xmlEditorControlAplicativo.Redo();
		}
		
		void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                formAplicativo.xmlEditorControlAplicativo.ActiveTextAreaControl.TextArea.ClipboardHandler.SelectAll(sender, e);
            }
		}
		#endregion
		
		#region MENU VIEW
		/// <summary>
		/// Brings back the pane created with the form instead of making a new one.
		/// </summary>
		void outputWindowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.m_outputWindow.Show(this.DockMain);
		}
        #endregion
        
        #region MENU BUILD
		/// <summary>
		/// F7. Saves first; if the save dialog is cancelled, Compilar still runs on the tab as it
		/// is.
		/// </summary>
		void compilarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
			
			if(formAplicativo != null)
			{
				this.SaveTab(formAplicativo, false);
				formAplicativo.Compilar(false);
			}
		}
		#endregion
        
        #region MENU TOOLS
		/// <summary>
		/// Returns null when nothing is active, or when the active content is not a frmAplicativo
		/// (for example the output pane) and the cast throws. Handlers therefore do nothing while
		/// the output pane has focus.
		/// </summary>
		private frmAplicativo GetFormAplicativo()
		{
			try
			{
				return (frmAplicativo)this.DockMain.ActiveContent;
			}
			catch
			{
				return null;
			}
		}
        
        /// <summary>
        /// Uses ActiveDocument rather than ActiveContent, so the current document tab is still
        /// found while other content, such as the output pane, has focus.
        /// </summary>
        public frmAplicativo GetFormAplicativoInBackground()
		{
			try
			{
				return (frmAplicativo)this.DockMain.ActiveDocument;
			}
			catch
			{
				return null;
			}
		}
			
		/// <summary>
		/// The target XSD is picked from the application folder. The source text is reread from the
		/// editor's FileName on disk, so unsaved edits are not translated;
		/// formAplicativo.schemaFile is passed as the source schema.
		/// </summary>
		void translateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
			
			if(formAplicativo != null)
			{
                string strContentTranslate = "";
	    		FileDialog fileDialog = new OpenFileDialog();
		    	fileDialog.Filter = "XSD Files (*.xsd)|*.xsd";
		    	fileDialog.InitialDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                if (fileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        strContentTranslate = formAplicativo.compilador.TranslateApplication(formAplicativo.compilador.OpenFileString(formAplicativo.xmlEditorControlAplicativo.FileName), formAplicativo.schemaFile, fileDialog.FileName);

                        // An empty result ends the command with no message; any exception is shown
                        // in an error box.
                        if(strContentTranslate != "")
                        {
                            SaveFileDialog theDialog = new SaveFileDialog();
                            theDialog.Filter = "XML Files (*.xml)|*.xml|All files (*.*)|*.*";

                            if (theDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                formAplicativo.compilador.SaveDataString(theDialog.FileName, strContentTranslate, Encoding.UTF8);
                                // Reopening lets OpenFile detect the new dialect from the file's
                                // root start tag and use the matching schema.
                                this.OpenFile(theDialog.FileName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Walk Compiler 2: Translate error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
			}
		}
		
		/// <summary>
		/// The single dialog gets this form as Owner again on each use and is shown and focused
		/// before GetSelectedText is called.
		/// </summary>
		void findToolStripMenuItem_Click(object sender, EventArgs e)
		{
		    if (this.frmFindAndReplace == null)
			    this.frmFindAndReplace = new frmFindReplace();
			
			this.frmFindAndReplace.Owner = this;
			this.frmFindAndReplace.Show();
			this.frmFindAndReplace.Focus();
			this.frmFindAndReplace.GetSelectedText();
		}
		#endregion

        /// <summary>
        /// Closing is never blocked here.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = false;
		}

        /// <summary>
        /// F8. Same as Build except that Compilar gets true.
        /// </summary>
        private void deployToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAplicativo formAplicativo = this.GetFormAplicativo();

			if(formAplicativo != null)
			{
				this.SaveTab(formAplicativo, false);
				formAplicativo.Compilar(true);
			}
        }

        /// <summary>
        /// Does nothing when no application tab is active.
        /// </summary>
        private void RefreshToolStripButton_Click(object sender, EventArgs e)
        {
            frmAplicativo formAplicativo = this.GetFormAplicativo();
            if(formAplicativo != null)
            {
                this.RefreshTab(formAplicativo);
            }
        }
	}
}
