/*
 * A fixed-size About dialog showing Application.ProductName and ProductVersion; its one Ok button
 * is both AcceptButton and CancelButton, so Enter and Escape alike close it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	/// <summary>
	/// The About box: the program's product name and version, from the assembly's attributes.
	/// </summary>
	public class About : Form
	{
		#region CodeGen
		private Label lblProduct;
		private Label lblVersion;
		private Button btnOk;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			InitializeComponent();
			// The labels exist only after InitializeComponent, so these lines must follow it.
			lblProduct.Text = Application.ProductName;
			lblVersion.Text = "Version " + Application.ProductVersion;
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
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.btnOk = new Button();
			this.SuspendLayout();
			this.lblProduct.FlatStyle = FlatStyle.System;
			this.lblProduct.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.lblProduct.Location = new Point(16, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new Size(260, 24);
			this.lblProduct.TabIndex = 0;
			this.lblVersion.FlatStyle = FlatStyle.System;
			this.lblVersion.Location = new Point(16, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(260, 16);
			this.lblVersion.TabIndex = 1;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.FlatStyle = FlatStyle.System;
			this.btnOk.Location = new Point(108, 80);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.btnOk;
			this.ClientSize = new Size(292, 118);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
