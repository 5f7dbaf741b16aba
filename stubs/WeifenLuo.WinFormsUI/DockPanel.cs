// Stand-in for the docking library (namespace WeifenLuo.WinFormsUI), whose served package cannot
// run this program under Mono (see shared/DESIGN.md). Documents stay real MDI children of the form,
// maximized in its MdiClient, which is laid over the document area under a tab strip; panes shown
// auto-hidden get a strip at the bottom that shows or hides them. Only the members the program
// calls are here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI
{
	/// <summary>
	/// Only four of the library's dock states exist here; the floating, hidden, left, right and top
	/// states are missing.
	/// </summary>
	public enum DockState
	{
		Unknown,
		Document,
		DockBottom,
		DockBottomAutoHide
	}

	/// <summary>
	/// The library's DockAreas also has Float, and the library limits a content's states to these
	/// areas, while this stub only stores DockableAreas and never checks it.
	/// </summary>
	[Flags]
	public enum DockAreas
	{
		DockLeft = 1,
		DockRight = 2,
		DockTop = 4,
		DockBottom = 8,
		Document = 16
	}

	public interface IDockContent
	{
	}

	public class DockPanel : Panel, IMessageFilter
	{
		private readonly List<IDockContent> contents = new List<IDockContent>();
		private readonly Dictionary<DockContent, ToolStripButton> buttons = new Dictionary<DockContent, ToolStripButton>();
		private readonly ToolStrip tabStrip = new ToolStrip();
		private readonly ToolStrip autoHideStrip = new ToolStrip();
		private IDockContent activeContent;
		private IDockContent activeDocument;
		private Form host;
		private Control frontChild;

		public DockPanel()
		{
			tabStrip.Dock = DockStyle.Top;
			tabStrip.GripStyle = ToolStripGripStyle.Hidden;
			tabStrip.Visible = false;
			autoHideStrip.Dock = DockStyle.Bottom;
			autoHideStrip.GripStyle = ToolStripGripStyle.Hidden;
			autoHideStrip.Visible = false;
			Controls.Add(tabStrip);
			Controls.Add(autoHideStrip);
		}

		/// <summary>Every shown content, in the order shown.</summary>
		public IList<IDockContent> Contents
		{
			get { return contents.AsReadOnly(); }
		}

		public IDockContent ActiveContent
		{
			get { return activeContent; }
		}

		public IDockContent ActiveDocument
		{
			get { return activeDocument; }
		}

		/// <summary>The auto-hidden pane that is open, if any; null closes it.</summary>
		public IDockContent ActiveAutoHideContent
		{
			get
			{
				foreach (IDockContent content in contents)
				{
					DockContent pane = (DockContent)content;
					if (pane.DockState == DockState.DockBottomAutoHide && pane.Visible)
						return pane;
				}
				return null;
			}
			set
			{
				foreach (IDockContent content in contents)
				{
					DockContent pane = (DockContent)content;
					if (pane.DockState == DockState.DockBottomAutoHide)
						pane.Visible = pane == value;
				}
			}
		}

		/// <summary>
		/// Only stored: the stub's tabs are plain ToolStrip buttons that show no icon.
		/// </summary>
		public bool ShowDocumentIcon { get; set; }

		internal void ShowContent(DockContent content, DockState state)
		{
			if (!contents.Contains(content))
			{
				contents.Add(content);
				ToolStripButton button = new ToolStripButton(content.TabText);
				button.MouseUp += delegate(object sender, MouseEventArgs e) { ButtonClicked(content, e); };
				buttons[content] = button;
				content.TabTextChanged += delegate { button.Text = content.TabText; };
				content.FormClosed += delegate { RemoveContent(content); };
				if (state == DockState.Document)
				{
					tabStrip.Items.Add(button);
					tabStrip.Visible = true;
				}
				else
				{
					autoHideStrip.Items.Add(button);
					autoHideStrip.Visible = true;
				}
			}
			content.DockState = state;
			if (state == DockState.Document)
			{
				AttachToHost();
				content.WindowState = FormWindowState.Maximized;
				content.Show();
				content.Activate();
				SetActive(content);
			}
			else
			{
				if (content.TopLevel)
				{
					content.TopLevel = false;
					// Unlike the library, a pane is never floated or docked left, right or top
					// here; any state but Document becomes a borderless child docked at the bottom
					// of this panel.
					content.FormBorderStyle = FormBorderStyle.None;
					content.Dock = DockStyle.Bottom;
					content.Height = Math.Max(ClientSize.Height / 3, 100);
					Controls.Add(content);
					autoHideStrip.SendToBack();
				}
				content.Visible = state == DockState.DockBottom;
			}
			PlaceDocumentArea();
		}

		private void ButtonClicked(DockContent content, MouseEventArgs e)
		{
			if (content.DockState == DockState.Document)
			{
				content.Activate();
				SetActive(content);
				if (e.Button == MouseButtons.Right && content.TabPageContextMenuStrip != null)
					content.TabPageContextMenuStrip.Show(Cursor.Position);
			}
			else if (e.Button == MouseButtons.Left)
			{
				content.Visible = !content.Visible;
			}
		}

		private void SetActive(DockContent content)
		{
			activeContent = content;
			if (content.DockState == DockState.Document)
			{
				activeDocument = content;
				foreach (KeyValuePair<DockContent, ToolStripButton> pair in buttons)
				{
					if (pair.Key.DockState == DockState.Document)
						pair.Value.Checked = pair.Key == content;
				}
			}
		}

		private void RemoveContent(DockContent content)
		{
			contents.Remove(content);
			ToolStripButton button = buttons[content];
			buttons.Remove(content);
			button.Owner.Items.Remove(button);
			tabStrip.Visible = tabStrip.Items.Count > 0;
			autoHideStrip.Visible = autoHideStrip.Items.Count > 0;
			if (activeDocument == content)
			{
				activeDocument = null;
				Form next = host == null ? null : host.ActiveMdiChild;
				if (next is DockContent && next != content && contents.Contains((DockContent)next))
					SetActive((DockContent)next);
				else
				{
					for (int i = contents.Count - 1; i >= 0 && activeDocument == null; i--)
					{
						if (((DockContent)contents[i]).DockState == DockState.Document)
							SetActive((DockContent)contents[i]);
					}
				}
			}
			if (activeContent == content)
				activeContent = activeDocument;
			PlaceDocumentArea();
		}

		/// <summary>
		/// Mono's MdiClient cannot be moved into this panel, so it is undocked and laid over the
		/// panel's document area instead.
		/// </summary>
		private void AttachToHost()
		{
			if (host != null)
				return;
			host = FindForm();
			Application.AddMessageFilter(this);
			host.FormClosed += delegate { Application.RemoveMessageFilter(this); };
			host.MdiChildActivate += delegate
			{
				DockContent child = host.ActiveMdiChild as DockContent;
				if (child != null && contents.Contains(child))
					SetActive(child);
			};
			// Mono's Window menu list activates an MDI child without MdiChildActivate; the child
			// it brings to the front is the active one.
			MdiClient client = FindMdiClient();
			client.Layout += delegate
			{
				Control front = client.Controls.Count > 0 ? client.Controls[0] : null;
				if (front == frontChild)
					return;
				frontChild = front;
				if (front is DockContent && contents.Contains((DockContent)front))
					SetActive((DockContent)front);
			};
		}

		/// <summary>A click into a content activates it.</summary>
		public bool PreFilterMessage(ref Message m)
		{
			const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204;
			if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
			{
				for (Control control = Control.FromChildHandle(m.HWnd); control != null; control = control.Parent)
				{
					DockContent content = control as DockContent;
					if (content != null && contents.Contains(content))
					{
						SetActive(content);
						break;
					}
				}
			}
			return false;
		}

		private MdiClient FindMdiClient()
		{
			if (host == null)
				return null;
			foreach (Control control in host.Controls)
			{
				if (control is MdiClient)
					return (MdiClient)control;
			}
			return null;
		}

		private void PlaceDocumentArea()
		{
			MdiClient client = FindMdiClient();
			if (client == null || Parent != host)
				return;
			int top = tabStrip.Visible ? tabStrip.Bottom : 0;
			int bottom = ClientSize.Height;
			foreach (Control control in Controls)
			{
				if (control.Visible && control.Dock == DockStyle.Bottom)
					bottom = Math.Min(bottom, control.Top);
			}
			client.Dock = DockStyle.None;
			client.Bounds = new Rectangle(Left, Top + top, ClientSize.Width, Math.Max(bottom - top, 0));
			client.BringToFront();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			PlaceDocumentArea();
		}
	}

	public class DockContent : Form, IDockContent
	{
		private string tabText;

		internal event EventHandler TabTextChanged;

		internal DockState DockState { get; set; }

		/// <summary>The title of the content's tab or strip, and of its window (the Window menu lists that).</summary>
		public string TabText
		{
			get { return tabText; }
			set
			{
				tabText = value;
				Text = value;
				if (TabTextChanged != null)
					TabTextChanged(this, EventArgs.Empty);
			}
		}

		public DockAreas DockableAreas { get; set; }

		public DockState ShowHint { get; set; }

		public ContextMenuStrip TabPageContextMenuStrip { get; set; }

		/// <summary>Shows a document as a tab; any other content docked and open.</summary>
		public void Show(DockPanel dockPanel)
		{
			// Any ShowHint other than Document, auto-hide included, is shown as DockBottom here,
			// where the library shows the content in its hinted state.
			dockPanel.ShowContent(this, ShowHint == DockState.Document ? DockState.Document : DockState.DockBottom);
		}

		public void Show(DockPanel dockPanel, DockState dockState)
		{
			dockPanel.ShowContent(this, dockState);
		}
	}
}
