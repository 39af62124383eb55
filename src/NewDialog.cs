/*
 * Lets the user connect two SQLDMO server objects and pick one database on each. The server
 * objects are shared with the caller through the fields, so a Connect made here changes the
 * caller's servers too. The chosen names go back only through the public fields, which btnOk_Click
 * sets before closing with DialogResult.OK. On opening, ShowServer lists the databases of a server
 * that is already connected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	/// <summary>
	/// New Comparison: connects the main form's two servers and takes one database of each.
	/// </summary>
	public class NewDialog : Form
	{
		#region CodeGen
		/// <summary>
		/// The caller reads these after an OK result. They start as the values passed in, so Cancel
		/// leaves them unchanged.
		/// </summary>
		public string strDatabase1;
		public string strDatabase2;
		private SQLDMO.SQLServerClass oSQLServer1;
		private SQLDMO.SQLServerClass oSQLServer2;

		private GroupBox grpServerA;
		private Label lblServerA;
		private TextBox txtServerA;
		private Label lblLoginA;
		private TextBox txtLoginA;
		private Label lblPasswordA;
		private TextBox txtPasswordA;
		private Button btnConnectA;
		private Label lblDatabaseA;
		private ListBox lstDatabasesA;
		private GroupBox grpServerB;
		private Label lblServerB;
		private TextBox txtServerB;
		private Label lblLoginB;
		private TextBox txtLoginB;
		private Label lblPasswordB;
		private TextBox txtPasswordB;
		private Button btnConnectB;
		private Label lblDatabaseB;
		private ListBox lstDatabasesB;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewDialog(ref SQLDMO.SQLServerClass oSQLServer1, ref SQLDMO.SQLServerClass oSQLServer2, ref string strDatabase1, ref string strDatabase2)
		{
			InitializeComponent();
			this.oSQLServer1 = oSQLServer1;
			this.oSQLServer2 = oSQLServer2;
			// The ref on the string parameters has no effect past this copy: later writes reach
			// only the fields, not the caller's variables.
			this.strDatabase1 = strDatabase1;
			this.strDatabase2 = strDatabase2;

			// A server still connected from the last comparison lists its databases again, with
			// the one chosen then selected.
			ShowServer(oSQLServer1, txtServerA, txtLoginA, lstDatabasesA, strDatabase1);
			ShowServer(oSQLServer2, txtServerB, txtLoginB, lstDatabasesB, strDatabase2);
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
			this.grpServerA = new GroupBox();
			this.lblServerA = new Label();
			this.txtServerA = new TextBox();
			this.lblLoginA = new Label();
			this.txtLoginA = new TextBox();
			this.lblPasswordA = new Label();
			this.txtPasswordA = new TextBox();
			this.btnConnectA = new Button();
			this.lblDatabaseA = new Label();
			this.lstDatabasesA = new ListBox();
			this.grpServerB = new GroupBox();
			this.lblServerB = new Label();
			this.txtServerB = new TextBox();
			this.lblLoginB = new Label();
			this.txtLoginB = new TextBox();
			this.lblPasswordB = new Label();
			this.txtPasswordB = new TextBox();
			this.btnConnectB = new Button();
			this.lblDatabaseB = new Label();
			this.lstDatabasesB = new ListBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.grpServerA.SuspendLayout();
			this.grpServerB.SuspendLayout();
			this.SuspendLayout();
			this.grpServerA.Controls.Add(this.lblServerA);
			this.grpServerA.Controls.Add(this.txtServerA);
			this.grpServerA.Controls.Add(this.lblLoginA);
			this.grpServerA.Controls.Add(this.txtLoginA);
			this.grpServerA.Controls.Add(this.lblPasswordA);
			this.grpServerA.Controls.Add(this.txtPasswordA);
			this.grpServerA.Controls.Add(this.btnConnectA);
			this.grpServerA.Controls.Add(this.lblDatabaseA);
			this.grpServerA.Controls.Add(this.lstDatabasesA);
			this.grpServerA.Location = new Point(10, 10);
			this.grpServerA.Name = "grpServerA";
			this.grpServerA.Size = new Size(270, 222);
			this.grpServerA.TabIndex = 0;
			this.grpServerA.TabStop = false;
			this.grpServerA.Text = "Server A";
			this.lblServerA.Location = new Point(12, 24);
			this.lblServerA.Name = "lblServerA";
			this.lblServerA.Size = new Size(64, 16);
			this.lblServerA.TabIndex = 0;
			this.lblServerA.Text = "Server";
			this.txtServerA.Location = new Point(80, 21);
			this.txtServerA.Name = "txtServerA";
			this.txtServerA.Size = new Size(175, 20);
			this.txtServerA.TabIndex = 1;
			this.lblLoginA.Location = new Point(12, 50);
			this.lblLoginA.Name = "lblLoginA";
			this.lblLoginA.Size = new Size(64, 16);
			this.lblLoginA.TabIndex = 2;
			this.lblLoginA.Text = "Login";
			this.txtLoginA.Location = new Point(80, 47);
			this.txtLoginA.Name = "txtLoginA";
			this.txtLoginA.Size = new Size(175, 20);
			this.txtLoginA.TabIndex = 3;
			this.lblPasswordA.Location = new Point(12, 76);
			this.lblPasswordA.Name = "lblPasswordA";
			this.lblPasswordA.Size = new Size(64, 16);
			this.lblPasswordA.TabIndex = 4;
			this.lblPasswordA.Text = "Password";
			this.txtPasswordA.Location = new Point(80, 73);
			this.txtPasswordA.Name = "txtPasswordA";
			this.txtPasswordA.PasswordChar = '*';
			this.txtPasswordA.Size = new Size(175, 20);
			this.txtPasswordA.TabIndex = 5;
			this.btnConnectA.FlatStyle = FlatStyle.System;
			this.btnConnectA.Location = new Point(180, 100);
			this.btnConnectA.Name = "btnConnectA";
			this.btnConnectA.Size = new Size(75, 24);
			this.btnConnectA.TabIndex = 6;
			this.btnConnectA.Text = "Connect";
			this.btnConnectA.Click += new EventHandler(this.btnConnectA_Click);
			this.lblDatabaseA.Location = new Point(12, 132);
			this.lblDatabaseA.Name = "lblDatabaseA";
			this.lblDatabaseA.Size = new Size(64, 16);
			this.lblDatabaseA.TabIndex = 7;
			this.lblDatabaseA.Text = "Database";
			this.lstDatabasesA.Location = new Point(80, 130);
			this.lstDatabasesA.Name = "lstDatabasesA";
			this.lstDatabasesA.Size = new Size(175, 82);
			this.lstDatabasesA.TabIndex = 8;
			this.grpServerB.Controls.Add(this.lblServerB);
			this.grpServerB.Controls.Add(this.txtServerB);
			this.grpServerB.Controls.Add(this.lblLoginB);
			this.grpServerB.Controls.Add(this.txtLoginB);
			this.grpServerB.Controls.Add(this.lblPasswordB);
			this.grpServerB.Controls.Add(this.txtPasswordB);
			this.grpServerB.Controls.Add(this.btnConnectB);
			this.grpServerB.Controls.Add(this.lblDatabaseB);
			this.grpServerB.Controls.Add(this.lstDatabasesB);
			this.grpServerB.Location = new Point(290, 10);
			this.grpServerB.Name = "grpServerB";
			this.grpServerB.Size = new Size(270, 222);
			this.grpServerB.TabIndex = 1;
			this.grpServerB.TabStop = false;
			this.grpServerB.Text = "Server B";
			this.lblServerB.Location = new Point(12, 24);
			this.lblServerB.Name = "lblServerB";
			this.lblServerB.Size = new Size(64, 16);
			this.lblServerB.TabIndex = 0;
			this.lblServerB.Text = "Server";
			this.txtServerB.Location = new Point(80, 21);
			this.txtServerB.Name = "txtServerB";
			this.txtServerB.Size = new Size(175, 20);
			this.txtServerB.TabIndex = 1;
			this.lblLoginB.Location = new Point(12, 50);
			this.lblLoginB.Name = "lblLoginB";
			this.lblLoginB.Size = new Size(64, 16);
			this.lblLoginB.TabIndex = 2;
			this.lblLoginB.Text = "Login";
			this.txtLoginB.Location = new Point(80, 47);
			this.txtLoginB.Name = "txtLoginB";
			this.txtLoginB.Size = new Size(175, 20);
			this.txtLoginB.TabIndex = 3;
			this.lblPasswordB.Location = new Point(12, 76);
			this.lblPasswordB.Name = "lblPasswordB";
			this.lblPasswordB.Size = new Size(64, 16);
			this.lblPasswordB.TabIndex = 4;
			this.lblPasswordB.Text = "Password";
			this.txtPasswordB.Location = new Point(80, 73);
			this.txtPasswordB.Name = "txtPasswordB";
			this.txtPasswordB.PasswordChar = '*';
			this.txtPasswordB.Size = new Size(175, 20);
			this.txtPasswordB.TabIndex = 5;
			this.btnConnectB.FlatStyle = FlatStyle.System;
			this.btnConnectB.Location = new Point(180, 100);
			this.btnConnectB.Name = "btnConnectB";
			this.btnConnectB.Size = new Size(75, 24);
			this.btnConnectB.TabIndex = 6;
			this.btnConnectB.Text = "Connect";
			this.btnConnectB.Click += new EventHandler(this.btnConnectB_Click);
			this.lblDatabaseB.Location = new Point(12, 132);
			this.lblDatabaseB.Name = "lblDatabaseB";
			this.lblDatabaseB.Size = new Size(64, 16);
			this.lblDatabaseB.TabIndex = 7;
			this.lblDatabaseB.Text = "Database";
			this.lstDatabasesB.Location = new Point(80, 130);
			this.lstDatabasesB.Name = "lstDatabasesB";
			this.lstDatabasesB.Size = new Size(175, 82);
			this.lstDatabasesB.TabIndex = 8;
			this.btnOk.FlatStyle = FlatStyle.System;
			this.btnOk.Location = new Point(399, 244);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatStyle = FlatStyle.System;
			this.btnCancel.Location = new Point(485, 244);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(572, 280);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpServerB);
			this.Controls.Add(this.grpServerA);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Comparison";
			this.grpServerA.ResumeLayout(false);
			this.grpServerB.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void ShowServer(SQLDMO.SQLServerClass oServer, TextBox txtServer, TextBox txtLogin, ListBox lstDatabases, string strDatabase)
		{
			// A null Name is taken to mean the server was never connected, so its boxes and list
			// stay empty.
			if (oServer.Name == null)
				return;
			txtServer.Text = oServer.Name;
			// The password is not filled back in, so a new Connect needs it typed again.
			txtLogin.Text = oServer.Login;
			try
			{
				FillDatabases(oServer, lstDatabases);
				// The list was just cleared and refilled, so a name that is not in it leaves
				// nothing selected.
				lstDatabases.SelectedItem = strDatabase;
			}
			catch(Exception)
			{
				// The connection was lost since; Connect makes a new one.
			}
		}

		private void FillDatabases(SQLDMO.SQLServerClass oServer, ListBox lstDatabases)
		{
			// Clearing first keeps a second Connect from listing the databases twice.
			lstDatabases.Items.Clear();
			foreach(SQLDMO._Database oDatabase in oServer.Databases)
				lstDatabases.Items.Add(oDatabase.Name);
		}

		private void Connect(SQLDMO.SQLServerClass oServer, TextBox txtServer, TextBox txtLogin, TextBox txtPassword, ListBox lstDatabases)
		{
			try
			{
				// On failure the message box reports it, and the list keeps whatever it held
				// before, possibly another server's databases.
				oServer.Connect(txtServer.Text, txtLogin.Text, txtPassword.Text);
				FillDatabases(oServer, lstDatabases);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Unable to connect", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnConnectA_Click(object sender, EventArgs e)
		{
			Connect(oSQLServer1, txtServerA, txtLoginA, txtPasswordA, lstDatabasesA);
		}

		private void btnConnectB_Click(object sender, EventArgs e)
		{
			Connect(oSQLServer2, txtServerB, txtLoginB, txtPasswordB, lstDatabasesB);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Ok has no DialogResult of its own, so this handler must set one. While either list
			// has no selection, the dialog stays open.
			if (lstDatabasesA.SelectedItem == null || lstDatabasesB.SelectedItem == null)
			{
				MessageBox.Show("Choose a database of server A and one of server B.", "New Comparison", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The items are the database name strings that FillDatabases added.
			strDatabase1 = (string)lstDatabasesA.SelectedItem;
			strDatabase2 = (string)lstDatabasesB.SelectedItem;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
