using WeifenLuo.WinFormsUI;

namespace WALK_Compiler2
{
    partial class frmMain : global::System.Windows.Forms.Form
    {
    	
    	#region Windows Form Designer generated code
    	
    	[global::System.Diagnostics.DebuggerNonUserCode()]protected override void Dispose(bool disposing)
    	{
    		if (disposing && components != null) {
    			components.Dispose();
    		}
    		base.Dispose(disposing);
    	}
    	
    	//Required by the Windows Form Designer
    	private global::System.ComponentModel.IContainer components = null;
    	
    	//NOTE: The following procedure is required by the Windows Form Designer
    	//It can be modified using the Windows Form Designer.  
    	//Do not modify it using the code editor.
    	[global::System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
    	{
    		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.MenuStrip = new global::System.Windows.Forms.MenuStrip();
            this.FileMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            this.NewToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.SaveToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.EditMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            this.UndoToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.RedoToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator6 = new global::System.Windows.Forms.ToolStripSeparator();
            this.CutToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.PasteToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.findToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator7 = new global::System.Windows.Forms.ToolStripSeparator();
            this.SelectAllToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            this.outputWindowToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.buildToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.compilarToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.deployToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.WindowsMenu = new global::System.Windows.Forms.ToolStripMenuItem();
            this.NewWindowToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.CloseAllToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.translateToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolStrip = new global::System.Windows.Forms.ToolStrip();
            this.NewToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.OpenToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.SaveToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.RefreshToolStripButton = new global::System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.DockMain = new global::WeifenLuo.WinFormsUI.DockPanel();
            this.MenuStrip.SuspendLayout();
            this.ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.EditMenu,
            this.ViewMenu,
            this.buildToolStripMenuItem,
            this.WindowsMenu,
            this.toolsToolStripMenuItem});
            this.MenuStrip.Location = new global::System.Drawing.Point(0, 0);
            this.MenuStrip.MdiWindowListItem = this.WindowsMenu;
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new global::System.Drawing.Size(698, 24);
            this.MenuStrip.TabIndex = 16;
            this.MenuStrip.Text = "MenuStrip";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.NewToolStripMenuItem,
            this.OpenToolStripMenuItem,
            this.ToolStripSeparator3,
            this.SaveToolStripMenuItem,
            this.SaveAsToolStripMenuItem,
            this.ToolStripSeparator4,
            this.ExitToolStripMenuItem});
            this.FileMenu.ImageTransparentColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new global::System.Drawing.Size(35, 20);
            this.FileMenu.Text = "&File";
            // 
            // NewToolStripMenuItem
            // 
            this.NewToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("NewToolStripMenuItem.Image"));
            this.NewToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            this.NewToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.N | global::System.Windows.Forms.Keys.Control))));
            this.NewToolStripMenuItem.Size = new global::System.Drawing.Size(151, 22);
            this.NewToolStripMenuItem.Text = "&New";
            this.NewToolStripMenuItem.Click += new global::System.EventHandler(this.ShowNewForm);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("OpenToolStripMenuItem.Image"));
            this.OpenToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.O | global::System.Windows.Forms.Keys.Control))));
            this.OpenToolStripMenuItem.Size = new global::System.Drawing.Size(151, 22);
            this.OpenToolStripMenuItem.Text = "&Open";
            this.OpenToolStripMenuItem.Click += new global::System.EventHandler(this.OpenFile);
            // 
            // ToolStripSeparator3
            // 
            this.ToolStripSeparator3.Name = "ToolStripSeparator3";
            this.ToolStripSeparator3.Size = new global::System.Drawing.Size(148, 6);
            // 
            // SaveToolStripMenuItem
            // 
            this.SaveToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("SaveToolStripMenuItem.Image"));
            this.SaveToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.S | global::System.Windows.Forms.Keys.Control))));
            this.SaveToolStripMenuItem.Size = new global::System.Drawing.Size(151, 22);
            this.SaveToolStripMenuItem.Text = "&Save";
            this.SaveToolStripMenuItem.Click += new global::System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // SaveAsToolStripMenuItem
            // 
            this.SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
            this.SaveAsToolStripMenuItem.Size = new global::System.Drawing.Size(151, 22);
            this.SaveAsToolStripMenuItem.Text = "Save &As";
            this.SaveAsToolStripMenuItem.Click += new global::System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            // 
            // ToolStripSeparator4
            // 
            this.ToolStripSeparator4.Name = "ToolStripSeparator4";
            this.ToolStripSeparator4.Size = new global::System.Drawing.Size(148, 6);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new global::System.Drawing.Size(151, 22);
            this.ExitToolStripMenuItem.Text = "E&xit";
            this.ExitToolStripMenuItem.Click += new global::System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // EditMenu
            // 
            this.EditMenu.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.UndoToolStripMenuItem,
            this.RedoToolStripMenuItem,
            this.ToolStripSeparator6,
            this.CutToolStripMenuItem,
            this.CopyToolStripMenuItem,
            this.PasteToolStripMenuItem,
            this.toolStripSeparator2,
            this.findToolStripMenuItem,
            this.ToolStripSeparator7,
            this.SelectAllToolStripMenuItem});
            this.EditMenu.Name = "EditMenu";
            this.EditMenu.Size = new global::System.Drawing.Size(37, 20);
            this.EditMenu.Text = "&Edit";
            // 
            // UndoToolStripMenuItem
            // 
            this.UndoToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("UndoToolStripMenuItem.Image"));
            this.UndoToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.UndoToolStripMenuItem.Name = "UndoToolStripMenuItem";
            this.UndoToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.Z | global::System.Windows.Forms.Keys.Control))));
            this.UndoToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.UndoToolStripMenuItem.Text = "&Undo";
            this.UndoToolStripMenuItem.Click += new global::System.EventHandler(this.UndoToolStripMenuItem_Click);
            // 
            // RedoToolStripMenuItem
            // 
            this.RedoToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("RedoToolStripMenuItem.Image"));
            this.RedoToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.RedoToolStripMenuItem.Name = "RedoToolStripMenuItem";
            this.RedoToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.Y | global::System.Windows.Forms.Keys.Control))));
            this.RedoToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.RedoToolStripMenuItem.Text = "&Redo";
            this.RedoToolStripMenuItem.Click += new global::System.EventHandler(this.RedoToolStripMenuItem_Click);
            // 
            // ToolStripSeparator6
            // 
            this.ToolStripSeparator6.Name = "ToolStripSeparator6";
            this.ToolStripSeparator6.Size = new global::System.Drawing.Size(164, 6);
            // 
            // CutToolStripMenuItem
            // 
            this.CutToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("CutToolStripMenuItem.Image"));
            this.CutToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.CutToolStripMenuItem.Name = "CutToolStripMenuItem";
            this.CutToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.X | global::System.Windows.Forms.Keys.Control))));
            this.CutToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.CutToolStripMenuItem.Text = "Cu&t";
            this.CutToolStripMenuItem.Click += new global::System.EventHandler(this.CutToolStripMenuItem_Click);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("CopyToolStripMenuItem.Image"));
            this.CopyToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.C | global::System.Windows.Forms.Keys.Control))));
            this.CopyToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.CopyToolStripMenuItem.Text = "&Copy";
            this.CopyToolStripMenuItem.Click += new global::System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            this.PasteToolStripMenuItem.Image = (global::System.Drawing.Image)(resources.GetObject("PasteToolStripMenuItem.Image"));
            this.PasteToolStripMenuItem.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.V | global::System.Windows.Forms.Keys.Control))));
            this.PasteToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.PasteToolStripMenuItem.Text = "&Paste";
            this.PasteToolStripMenuItem.Click += new global::System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(164, 6);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.Control | global::System.Windows.Forms.Keys.F))));
            this.findToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.findToolStripMenuItem.Text = "Find...";
            this.findToolStripMenuItem.Click += new global::System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // ToolStripSeparator7
            // 
            this.ToolStripSeparator7.Name = "ToolStripSeparator7";
            this.ToolStripSeparator7.Size = new global::System.Drawing.Size(164, 6);
            // 
            // SelectAllToolStripMenuItem
            // 
            this.SelectAllToolStripMenuItem.Name = "SelectAllToolStripMenuItem";
            this.SelectAllToolStripMenuItem.ShortcutKeys = ( ((global::System.Windows.Forms.Keys)((global::System.Windows.Forms.Keys.A | global::System.Windows.Forms.Keys.Control))));
            this.SelectAllToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.SelectAllToolStripMenuItem.Text = "Select &All";
            this.SelectAllToolStripMenuItem.Click += new global::System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // ViewMenu
            // 
            this.ViewMenu.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.outputWindowToolStripMenuItem});
            this.ViewMenu.Name = "ViewMenu";
            this.ViewMenu.Size = new global::System.Drawing.Size(41, 20);
            this.ViewMenu.Text = "&View";
            // 
            // outputWindowToolStripMenuItem
            // 
            this.outputWindowToolStripMenuItem.Name = "outputWindowToolStripMenuItem";
            this.outputWindowToolStripMenuItem.Size = new global::System.Drawing.Size(160, 22);
            this.outputWindowToolStripMenuItem.Text = "Output Window";
            this.outputWindowToolStripMenuItem.Click += new global::System.EventHandler(this.outputWindowToolStripMenuItem_Click);
            // 
            // buildToolStripMenuItem
            // 
            this.buildToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.compilarToolStripMenuItem,
            this.deployToolStripMenuItem});
            this.buildToolStripMenuItem.Name = "buildToolStripMenuItem";
            this.buildToolStripMenuItem.Size = new global::System.Drawing.Size(41, 20);
            this.buildToolStripMenuItem.Text = "&Build";
            // 
            // compilarToolStripMenuItem
            // 
            this.compilarToolStripMenuItem.Name = "compilarToolStripMenuItem";
            this.compilarToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F7;
            this.compilarToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
            this.compilarToolStripMenuItem.Text = "Compile&r";
            this.compilarToolStripMenuItem.Click += new global::System.EventHandler(this.compilarToolStripMenuItem_Click);
            // 
            // deployToolStripMenuItem
            // 
            this.deployToolStripMenuItem.Name = "deployToolStripMenuItem";
            this.deployToolStripMenuItem.ShortcutKeys = global::System.Windows.Forms.Keys.F8;
            this.deployToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
            this.deployToolStripMenuItem.Text = "Deploy";
            this.deployToolStripMenuItem.Click += new global::System.EventHandler(this.deployToolStripMenuItem_Click);
            // 
            // WindowsMenu
            // 
            this.WindowsMenu.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.NewWindowToolStripMenuItem,
            this.CloseAllToolStripMenuItem});
            this.WindowsMenu.Name = "WindowsMenu";
            this.WindowsMenu.Size = new global::System.Drawing.Size(57, 20);
            this.WindowsMenu.Text = "&Window";
            // 
            // NewWindowToolStripMenuItem
            // 
            this.NewWindowToolStripMenuItem.Name = "NewWindowToolStripMenuItem";
            this.NewWindowToolStripMenuItem.Size = new global::System.Drawing.Size(147, 22);
            this.NewWindowToolStripMenuItem.Text = "&New Window";
            this.NewWindowToolStripMenuItem.Click += new global::System.EventHandler(this.ShowNewForm);
            // 
            // CloseAllToolStripMenuItem
            // 
            this.CloseAllToolStripMenuItem.Name = "CloseAllToolStripMenuItem";
            this.CloseAllToolStripMenuItem.Size = new global::System.Drawing.Size(147, 22);
            this.CloseAllToolStripMenuItem.Text = "C&lose All";
            this.CloseAllToolStripMenuItem.Click += new global::System.EventHandler(this.CloseAllToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.translateToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new global::System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // translateToolStripMenuItem
            // 
            this.translateToolStripMenuItem.Name = "translateToolStripMenuItem";
            this.translateToolStripMenuItem.Size = new global::System.Drawing.Size(130, 22);
            this.translateToolStripMenuItem.Text = "&Translate";
            this.translateToolStripMenuItem.Click += new global::System.EventHandler(this.translateToolStripMenuItem_Click);
            // 
            // ToolStrip
            // 
            this.ToolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.NewToolStripButton,
            this.OpenToolStripButton,
            this.SaveToolStripButton,
            this.RefreshToolStripButton,
            this.ToolStripSeparator1});
            this.ToolStrip.Location = new global::System.Drawing.Point(0, 24);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new global::System.Drawing.Size(698, 25);
            this.ToolStrip.TabIndex = 17;
            this.ToolStrip.Text = "ToolStrip";
            // 
            // NewToolStripButton
            // 
            this.NewToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NewToolStripButton.Image = (global::System.Drawing.Image)(resources.GetObject("NewToolStripButton.Image"));
            this.NewToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.NewToolStripButton.Name = "NewToolStripButton";
            this.NewToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.NewToolStripButton.Text = "New";
            this.NewToolStripButton.Click += new global::System.EventHandler(this.ShowNewForm);
            // 
            // OpenToolStripButton
            // 
            this.OpenToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenToolStripButton.Image = (global::System.Drawing.Image)(resources.GetObject("OpenToolStripButton.Image"));
            this.OpenToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.OpenToolStripButton.Name = "OpenToolStripButton";
            this.OpenToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.OpenToolStripButton.Text = "Open";
            this.OpenToolStripButton.Click += new global::System.EventHandler(this.OpenFile);
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveToolStripButton.Image = (global::System.Drawing.Image)(resources.GetObject("SaveToolStripButton.Image"));
            this.SaveToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Black;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.SaveToolStripButton.Text = "Save";
            this.SaveToolStripButton.Click += new global::System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // RefreshToolStripButton
            // 
            this.RefreshToolStripButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshToolStripButton.Image = (global::System.Drawing.Image)(resources.GetObject("RefreshToolStripButton.Image"));
            this.RefreshToolStripButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.RefreshToolStripButton.Name = "RefreshToolStripButton";
            this.RefreshToolStripButton.Size = new global::System.Drawing.Size(23, 22);
            this.RefreshToolStripButton.Text = "Refresh";
            this.RefreshToolStripButton.Click += new global::System.EventHandler(this.RefreshToolStripButton_Click);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            // 
            // DockMain
            // 
            this.DockMain.ActiveAutoHideContent = null;
            this.DockMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.DockMain.Font = new global::System.Drawing.Font("Tahoma", 11F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.World);
            this.DockMain.Location = new global::System.Drawing.Point(0, 49);
            this.DockMain.Name = "DockMain";
            this.DockMain.ShowDocumentIcon = true;
            this.DockMain.Size = new global::System.Drawing.Size(698, 528);
            this.DockMain.TabIndex = 20;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(698, 577);
            this.Controls.Add(this.DockMain);
            this.Controls.Add(this.ToolStrip);
            this.Controls.Add(this.MenuStrip);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.WindowState = global::System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new global::System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
    	}
    	internal System.Windows.Forms.MenuStrip MenuStrip;
    	internal System.Windows.Forms.ToolStripMenuItem FileMenu;
    	internal System.Windows.Forms.ToolStripMenuItem NewToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator3;
    	internal System.Windows.Forms.ToolStripMenuItem SaveToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem SaveAsToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator4;
    	internal System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem EditMenu;
    	internal System.Windows.Forms.ToolStripMenuItem UndoToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem RedoToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator6;
    	internal System.Windows.Forms.ToolStripMenuItem CutToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator7;
    	internal System.Windows.Forms.ToolStripMenuItem SelectAllToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem WindowsMenu;
    	internal System.Windows.Forms.ToolStripMenuItem NewWindowToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripMenuItem CloseAllToolStripMenuItem;
    	internal System.Windows.Forms.ToolStrip ToolStrip;
    	internal System.Windows.Forms.ToolStripButton NewToolStripButton;
    	internal System.Windows.Forms.ToolStripButton OpenToolStripButton;
    	internal System.Windows.Forms.ToolStripButton SaveToolStripButton;
    	internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
    	internal WeifenLuo.WinFormsUI.DockPanel DockMain;
    	internal System.Windows.Forms.ToolStripMenuItem ViewMenu;
    	private System.Windows.Forms.ToolStripMenuItem outputWindowToolStripMenuItem;
    	private System.Windows.Forms.ToolStripMenuItem buildToolStripMenuItem;
    	private System.Windows.Forms.ToolStripMenuItem compilarToolStripMenuItem;
    	private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
    	private System.Windows.Forms.ToolStripMenuItem translateToolStripMenuItem;
    	internal System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    	internal System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
    	private System.Windows.Forms.ToolStripMenuItem deployToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton RefreshToolStripButton;
    	
    	#endregion
    	
    }
}
