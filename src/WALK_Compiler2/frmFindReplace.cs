/*
 * Drives searching and replacing in the active editor tab of the owner frmMain, passing the typed
 * text, a repeat flag and the direction to that tab's Find and ReplaceSelectedText. A close by the
 * user is turned into hiding, so the one instance and its remembered last search survive between
 * uses.
 */
using System;
using System.Windows.Forms;

namespace WALK_Compiler2
{
	/// <summary>
	/// Find and Replace dialog. It searches the active tab of its owner, frmMain, and only hides on
	/// close, so frmMain can show the same instance again.
	/// </summary>
	public class frmFindReplace : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.Label labelFind;
		internal System.Windows.Forms.TextBox textBoxFind;
		internal System.Windows.Forms.Label labelReplace;
		internal System.Windows.Forms.TextBox textBoxReplace;
		internal System.Windows.Forms.GroupBox groupBoxDirection;
		internal System.Windows.Forms.RadioButton radioButtonUp;
		internal System.Windows.Forms.RadioButton radioButtonDown;
		internal System.Windows.Forms.Button buttonFindNext;
		internal System.Windows.Forms.Button buttonReplace;
		internal System.Windows.Forms.Button buttonClose;
		internal System.Windows.Forms.Label labelStatus;
		/// <summary>
		/// Null until the first search, so the first Find Next never counts as a repeat and starts
		/// at the caret.
		/// </summary>
		private string lastSearch = null;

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
			this.labelFind = new System.Windows.Forms.Label();
			this.textBoxFind = new System.Windows.Forms.TextBox();
			this.labelReplace = new System.Windows.Forms.Label();
			this.textBoxReplace = new System.Windows.Forms.TextBox();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.radioButtonUp = new System.Windows.Forms.RadioButton();
			this.radioButtonDown = new System.Windows.Forms.RadioButton();
			this.buttonFindNext = new System.Windows.Forms.Button();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelStatus = new System.Windows.Forms.Label();
			this.groupBoxDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFind
			// 
			this.labelFind.Location = new System.Drawing.Point(12, 15);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(80, 20);
			this.labelFind.Text = "Find what:";
			// 
			// textBoxFind
			// 
			this.textBoxFind.Location = new System.Drawing.Point(95, 12);
			this.textBoxFind.Name = "textBoxFind";
			this.textBoxFind.Size = new System.Drawing.Size(200, 20);
			this.textBoxFind.TabIndex = 0;
			// 
			// labelReplace
			// 
			this.labelReplace.Location = new System.Drawing.Point(12, 43);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(80, 20);
			this.labelReplace.Text = "Replace with:";
			// 
			// textBoxReplace
			// 
			this.textBoxReplace.Location = new System.Drawing.Point(95, 40);
			this.textBoxReplace.Name = "textBoxReplace";
			this.textBoxReplace.Size = new System.Drawing.Size(200, 20);
			this.textBoxReplace.TabIndex = 1;
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.radioButtonUp);
			this.groupBoxDirection.Controls.Add(this.radioButtonDown);
			this.groupBoxDirection.Location = new System.Drawing.Point(95, 68);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(200, 45);
			this.groupBoxDirection.TabIndex = 2;
			this.groupBoxDirection.TabStop = false;
			this.groupBoxDirection.Text = "Direction";
			// 
			// radioButtonUp
			// 
			this.radioButtonUp.Location = new System.Drawing.Point(10, 17);
			this.radioButtonUp.Name = "radioButtonUp";
			this.radioButtonUp.Size = new System.Drawing.Size(60, 20);
			this.radioButtonUp.TabIndex = 0;
			this.radioButtonUp.Text = "&Up";
			// 
			// radioButtonDown
			// 
			this.radioButtonDown.Checked = true;
			this.radioButtonDown.Location = new System.Drawing.Point(80, 17);
			this.radioButtonDown.Name = "radioButtonDown";
			this.radioButtonDown.Size = new System.Drawing.Size(70, 20);
			this.radioButtonDown.TabIndex = 1;
			this.radioButtonDown.TabStop = true;
			this.radioButtonDown.Text = "&Down";
			// 
			// buttonFindNext
			// 
			this.buttonFindNext.Location = new System.Drawing.Point(305, 10);
			this.buttonFindNext.Name = "buttonFindNext";
			this.buttonFindNext.Size = new System.Drawing.Size(90, 23);
			this.buttonFindNext.TabIndex = 3;
			this.buttonFindNext.Text = "&Find Next";
			this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Location = new System.Drawing.Point(305, 38);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(90, 23);
			this.buttonReplace.TabIndex = 4;
			this.buttonReplace.Text = "&Replace";
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(305, 66);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(90, 23);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "&Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(12, 120);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(383, 20);
			// 
			// frmFindReplace
			// 
			this.AcceptButton = this.buttonFindNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(407, 145);
			this.Controls.Add(this.labelFind);
			this.Controls.Add(this.textBoxFind);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.textBoxReplace);
			this.Controls.Add(this.groupBoxDirection);
			this.Controls.Add(this.buttonFindNext);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmFindReplace";
			this.ShowInTaskbar = false;
			this.Text = "Find and Replace";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFindReplace_FormClosing);
			this.groupBoxDirection.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public frmFindReplace()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The owner's active tab, even while this dialog has the focus.
		/// </summary>
		private frmAplicativo GetFormAplicativo()
		{
			// Owner must be a frmMain or the cast throws; with no owner there is no tab to search,
			// and callers just return.
			frmMain m = (frmMain)this.Owner;
			return m == null ? null : m.GetFormAplicativoInBackground();
		}

		/// <summary>
		/// Puts the active tab's selected text, if any, into "Find what".
		/// </summary>
		public void GetSelectedText()
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
			if (formAplicativo != null && formAplicativo.GetSelectedText() != "")
				this.textBoxFind.Text = formAplicativo.GetSelectedText();
		}

		/// <summary>
		/// The first search of a text starts at the caret; repeating it moves past the last match.
		/// </summary>
		internal void FindNext()
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
			if (formAplicativo == null)
				return;

			// Passing true when the text equals the previous search makes Find continue past the
			// last match, so three clicks on "alert" walk three successive matches, while editing
			// the text restarts from the caret.
			bool found = formAplicativo.Find(this.textBoxFind.Text, this.textBoxFind.Text == this.lastSearch, this.radioButtonDown.Checked);
			this.lastSearch = this.textBoxFind.Text;
			this.labelStatus.Text = found ? "" : string.Format("\"{0}\" not found.", this.textBoxFind.Text);
		}

		/// <summary>
		/// Replaces the selection when it is the searched text, then finds the next one.
		/// </summary>
		internal void Replace()
		{
			frmAplicativo formAplicativo = this.GetFormAplicativo();
			if (formAplicativo == null)
				return;

			// The string comparison is exact, so when the selection is not the searched text the
			// first click only searches and a second click replaces.
			if (formAplicativo.GetSelectedText() == this.textBoxFind.Text)
				formAplicativo.ReplaceSelectedText(this.textBoxReplace.Text);
			this.FindNext();
		}

		private void buttonFindNext_Click(object sender, EventArgs e)
		{
			this.FindNext();
		}

		private void buttonReplace_Click(object sender, EventArgs e)
		{
			this.Replace();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		private void frmFindReplace_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Other close reasons, such as the application exiting, are let through so the form
			// can really close.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}
	}
}
