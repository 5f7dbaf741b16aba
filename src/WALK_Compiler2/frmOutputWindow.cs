/*
 * Shows the compiler's messages in a read-only rich text box that fills a pane, which can dock
 * only at the bottom and starts auto-hidden.
 */
using System;
using System.Windows.Forms;

namespace WALK_Compiler2
{
	/// <summary>
	/// Output pane: the compiler's messages, docked at the bottom of frmMain.
	/// </summary>
	public class frmOutputWindow : WeifenLuo.WinFormsUI.DockContent
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Internal so frmMain and the tests can reach the message text directly.
		/// </summary>
		internal System.Windows.Forms.RichTextBox richTextBoxOutput;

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
			this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richTextBoxOutput
			// 
			this.richTextBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxOutput.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxOutput.Name = "richTextBoxOutput";
			this.richTextBoxOutput.ReadOnly = true;
			this.richTextBoxOutput.Size = new System.Drawing.Size(629, 150);
			this.richTextBoxOutput.TabIndex = 0;
			this.richTextBoxOutput.Text = "";
			// 
			// frmOutputWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(629, 150);
			this.Controls.Add(this.richTextBoxOutput);
			this.DockableAreas = WeifenLuo.WinFormsUI.DockAreas.DockBottom;
			this.Name = "frmOutputWindow";
			this.ShowHint = WeifenLuo.WinFormsUI.DockState.DockBottomAutoHide;
			this.ShowInTaskbar = false;
			this.TabText = "Output";
			this.Text = "Output";
			this.ResumeLayout(false);

		}
		#endregion

		public frmOutputWindow()
		{
			InitializeComponent();
		}
	}
}
