/*
 * Shows a small tool window with a caption and a progress bar for work that runs on the thread
 * that displays it. A caller sets the range and position with the three-argument ShowProgress,
 * then advances one step per call with the caption-only overload. Each update forces an immediate
 * repaint through Repaint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	/// <summary>
	/// Summary description for Progress.
	/// </summary>
	public class Progress : Form
	{
		private ProgressBar prbWhiz;
		private Button btnCancel;
		private Label lblCaption;
		private System.ComponentModel.Container components = null;

		public Progress()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void ShowProgress(int iTotal, int iCurrent, string strCaption)
		{
			prbWhiz.Maximum = iTotal;
			prbWhiz.Value   = iCurrent;

			this.lblCaption.Text = strCaption;
			Repaint();
		}

		public void ShowProgress(string strCaption)
		{
			// Call the three-argument overload first, because ProgressBar throws
			// ArgumentOutOfRangeException once Value would pass Maximum.
			prbWhiz.Value = prbWhiz.Value + 1;
			this.lblCaption.Text = strCaption;
			Repaint();
		}

		/// <summary>
		/// Paints the dialog and its controls now: the thread that shows it is busy filling the
		/// tree and handles no messages until it is done.
		/// </summary>
		private void Repaint()
		{
			Refresh();
			foreach(Control ctl in Controls)
				ctl.Refresh();
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(Progress));

			this.prbWhiz = new ProgressBar();
			this.btnCancel = new Button();
			this.lblCaption = new Label();
			this.SuspendLayout();
			this.prbWhiz.Location = new Point(30, 44);
			this.prbWhiz.Name = "prbWhiz";
			this.prbWhiz.Size = new Size(288, 23);
			this.prbWhiz.TabIndex = 0;
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatStyle = FlatStyle.System;
			this.btnCancel.Location = new Point(133, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 26);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.lblCaption.FlatStyle = FlatStyle.System;
			this.lblCaption.Location = new Point(29, 10);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new Size(282, 29);
			this.lblCaption.TabIndex = 2;
			this.lblCaption.Text = "Loading...";
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(344, 125);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.prbWhiz);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Progress";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.ResumeLayout(false);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Cancel is not implemented");
		}

	}
}
