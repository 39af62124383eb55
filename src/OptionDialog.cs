/*
 * Shows a fixed-size modal Options dialog with three color swatches and two check boxes. The
 * swatches and check boxes are public, so the caller can set them before showing the dialog and
 * read them after ShowDialog returns OK. Clicking a swatch opens the single shared ColorDialog
 * through GetColor, and the swatch's background changes only when a color was chosen. Enter and
 * Escape map to Ok and Cancel through AcceptButton and CancelButton, and both buttons set
 * DialogResult before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	/// <summary>
	/// Summary description for OptionDialog.
	/// </summary>
	public class OptionDialog : Form
	{
		#region CodeGen
		public CheckBox chkHideSysObjects;
		public CheckBox chkShowDiffOnly;
		public PictureBox pbObjDiffers;
		public PictureBox pbObjInAButNotInB;
		public PictureBox pbObjInBButNotInA;
		private Button btnCancel;
		private Button btnOk;
		private Label lblObjInAButNotInB;
		private Label lblObjInBButNotInA;
		private Label lblObjDiffers;
		private ColorDialog dlgColor;
		private GroupBox grpColor;
		private GroupBox grpOthers;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(OptionDialog));

			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.grpColor = new GroupBox();
			this.lblObjDiffers = new Label();
			this.pbObjDiffers = new PictureBox();
			this.lblObjInBButNotInA = new Label();
			this.pbObjInBButNotInA = new PictureBox();
			this.lblObjInAButNotInB = new Label();
			this.pbObjInAButNotInB = new PictureBox();
			this.dlgColor = new ColorDialog();
			this.grpOthers = new GroupBox();
			this.chkHideSysObjects = new CheckBox();
			this.chkShowDiffOnly = new CheckBox();
			this.grpColor.SuspendLayout();
			this.grpOthers.SuspendLayout();
			this.SuspendLayout();
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatStyle = FlatStyle.System;
			this.btnCancel.Location = new Point(202, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 24);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.FlatStyle = FlatStyle.System;
			this.btnOk.Location = new Point(116, 224);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 24);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.grpColor.Controls.Add(this.lblObjDiffers);
			this.grpColor.Controls.Add(this.pbObjDiffers);
			this.grpColor.Controls.Add(this.lblObjInBButNotInA);
			this.grpColor.Controls.Add(this.pbObjInBButNotInA);
			this.grpColor.Controls.Add(this.lblObjInAButNotInB);
			this.grpColor.Controls.Add(this.pbObjInAButNotInB);
			this.grpColor.FlatStyle = FlatStyle.System;
			this.grpColor.Location = new Point(10, 14);
			this.grpColor.Name = "grpColor";
			this.grpColor.Size = new Size(271, 105);
			this.grpColor.TabIndex = 2;
			this.grpColor.TabStop = false;
			this.grpColor.Text = "Colors";
			this.lblObjDiffers.FlatStyle = FlatStyle.System;
			this.lblObjDiffers.Location = new Point(39, 73);
			this.lblObjDiffers.Name = "lblObjDiffers";
			this.lblObjDiffers.Size = new Size(175, 15);
			this.lblObjDiffers.TabIndex = 5;
			this.lblObjDiffers.Text = "Object in both A and B but differs";
			this.pbObjDiffers.BorderStyle = BorderStyle.Fixed3D;
			this.pbObjDiffers.Location = new Point(13, 70);
			this.pbObjDiffers.Name = "pbObjDiffers";
			this.pbObjDiffers.Size = new Size(20, 18);
			this.pbObjDiffers.TabIndex = 4;
			this.pbObjDiffers.TabStop = false;
			this.pbObjDiffers.Click += new EventHandler(this.pbObjDiffers_Click);
			this.lblObjInBButNotInA.FlatStyle = FlatStyle.System;
			this.lblObjInBButNotInA.Location = new Point(39, 48);
			this.lblObjInBButNotInA.Name = "lblObjInBButNotInA";
			this.lblObjInBButNotInA.Size = new Size(164, 15);
			this.lblObjInBButNotInA.TabIndex = 3;
			this.lblObjInBButNotInA.Text = "Object in B but not in A";
			this.pbObjInBButNotInA.BorderStyle = BorderStyle.Fixed3D;
			this.pbObjInBButNotInA.Location = new Point(13, 45);
			this.pbObjInBButNotInA.Name = "pbObjInBButNotInA";
			this.pbObjInBButNotInA.Size = new Size(20, 18);
			this.pbObjInBButNotInA.TabIndex = 2;
			this.pbObjInBButNotInA.TabStop = false;
			this.pbObjInBButNotInA.Click += new EventHandler(this.pbObjInBButNotInA_Click);
			this.lblObjInAButNotInB.FlatStyle = FlatStyle.System;
			this.lblObjInAButNotInB.Location = new Point(39, 23);
			this.lblObjInAButNotInB.Name = "lblObjInAButNotInB";
			this.lblObjInAButNotInB.Size = new Size(164, 15);
			this.lblObjInAButNotInB.TabIndex = 1;
			this.lblObjInAButNotInB.Text = "Object in A but not in B";
			this.pbObjInAButNotInB.BorderStyle = BorderStyle.Fixed3D;
			this.pbObjInAButNotInB.Location = new Point(13, 20);
			this.pbObjInAButNotInB.Name = "pbObjInAButNotInB";
			this.pbObjInAButNotInB.Size = new Size(20, 18);
			this.pbObjInAButNotInB.TabIndex = 0;
			this.pbObjInAButNotInB.TabStop = false;
			this.pbObjInAButNotInB.Click += new EventHandler(this.pbObjInAButNotInB_Click);
			this.grpOthers.Controls.Add(this.chkShowDiffOnly);
			this.grpOthers.Controls.Add(this.chkHideSysObjects);
			this.grpOthers.Location = new Point(12, 127);
			this.grpOthers.Name = "grpOthers";
			this.grpOthers.Size = new Size(265, 79);
			this.grpOthers.TabIndex = 4;
			this.grpOthers.TabStop = false;
			this.grpOthers.Text = "Others";
			this.chkHideSysObjects.Location = new Point(13, 18);
			this.chkHideSysObjects.Name = "chkHideSysObjects";
			this.chkHideSysObjects.Size = new Size(144, 24);
			this.chkHideSysObjects.TabIndex = 4;
			this.chkHideSysObjects.Text = "Hide SysObjects";
			this.chkShowDiffOnly.Location = new Point(13, 42);
			this.chkShowDiffOnly.Name = "chkShowDiffOnly";
			this.chkShowDiffOnly.Size = new Size(136, 24);
			this.chkShowDiffOnly.TabIndex = 5;
			this.chkShowDiffOnly.Text = "Show changes only";
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(292, 260);
			this.Controls.Add(this.grpOthers);
			this.Controls.Add(this.grpColor);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			this.grpColor.ResumeLayout(false);
			this.grpOthers.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void pbObjInAButNotInB_Click(object sender, EventArgs e)
		{
			// GetColor returns Color.Empty when the user cancels, so the check below keeps the
			// swatch's current color.
			System.Drawing.Color cObjInAButNotInB = GetColor();

			if ( !cObjInAButNotInB.Equals(System.Drawing.Color.Empty) )
				pbObjInAButNotInB.BackColor = cObjInAButNotInB;
		}

		private void pbObjInBButNotInA_Click(object sender, EventArgs e)
		{
			System.Drawing.Color cObjInBButNotInA = GetColor();

			if ( !cObjInBButNotInA.Equals(System.Drawing.Color.Empty) )
				pbObjInBButNotInA.BackColor = cObjInBButNotInA;
		}

		private void pbObjDiffers_Click(object sender, EventArgs e)
		{
			System.Drawing.Color cObjDiffers = GetColor();

			if ( !cObjDiffers.Equals(System.Drawing.Color.Empty) )
				pbObjDiffers.BackColor = cObjDiffers;
		}

		private System.Drawing.Color GetColor()
		{
			System.Drawing.Color cRetval;

			// dlgColor is shared by every swatch, so it opens on the color last picked rather than
			// on this swatch's own color.
			if ( dlgColor.ShowDialog() == DialogResult.OK )
				cRetval = dlgColor.Color;
			else
				cRetval = System.Drawing.Color.Empty;

			return cRetval;
		}
	}
}
