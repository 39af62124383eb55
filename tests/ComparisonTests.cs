/*
 * These tests drive the main Whiz form against the fixture databases whiz_a and whiz_b through the
 * Ui helpers. Ui.Start answers the New Comparison dialog and shows the form, and each test then
 * reads the tree's nodes by path and checks their colours or presence. A dialog a test needs to
 * see is handled by registering Ui.When before the click that opens it, because the dialog is
 * modal and the click does not return until it closes. Option changes go through SetOptions, which
 * refreshes afterwards so that the next fill uses them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Whiz.Tests
{
	public class ComparisonTests
	{
		/// <summary>
		/// These are the default colours. An object only in A is drawn in clrNotInB, one only in B
		/// in clrNotInA, and one in both but different in clrDiffers; the option test maps them to
		/// pbObjInAButNotInB, pbObjInBButNotInA and pbObjDiffers.
		/// </summary>
		private static readonly Color clrNotInB = Color.Violet;
		private static readonly Color clrNotInA = Color.Red;
		private static readonly Color clrDiffers = Color.DodgerBlue;

		[Fact]
		public void NewComparisonShowsBothDatabasesColouredByDifference()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					// Once Start has returned the fill is over, so the progress dialog must be
					// hidden again.
					Assert.False(((Form)Ui.Field(frmWhiz, "dlgProgress")).Visible);
					// The label is compared verbatim, including the run of spaces between the two
					// sides.
					Assert.Equal("A = " + Ui.Server + "." + Ui.Login + ".whiz_a                B = " + Ui.Server + "." + Ui.Login + ".whiz_b", ((Label)Ui.Field(frmWhiz, "lblComparision")).Text);
					Assert.Equal(new[] { FirstLevelObjectNames.Tables, FirstLevelObjectNames.Views, FirstLevelObjectNames.StoredProcedures, "Users", "Roles", "Rules" },
						Ui.Tree(frmWhiz).Nodes.Cast<TreeNode>().Select(n => n.Text));

					// A parent holding a changed child is itself coloured as differing, as
					// Columns, Indexes and Triggers of customers show. A column path such as
					// Columns\phone finds its node by the first word of the node's text.
					var oExpected = new Dictionary<string, Color>
					{
						{ @"Tables\only_in_a", clrNotInB },
						{ @"Tables\only_in_b", clrNotInA },
						{ @"Tables\customers", clrDiffers },
						{ @"Tables\customers\Columns", clrDiffers },
						{ @"Tables\customers\Columns\phone", clrNotInB },
						{ @"Tables\customers\Columns\created", clrNotInA },
						{ @"Tables\customers\Columns\name", clrDiffers },
						{ @"Tables\customers\Indexes", clrDiffers },
						{ @"Tables\customers\Indexes\ix_customers_name", clrNotInB },
						{ @"Tables\customers\Triggers", clrDiffers },
						{ @"Tables\customers\Triggers\trg_customers", clrNotInA },
						{ @"Tables\stock", clrDiffers },
						{ @"Tables\stock\Columns", clrDiffers },
						{ @"Tables\stock\Columns\amount", clrDiffers },
						{ @"Views", clrDiffers },
						{ @"Views\v_orders", clrDiffers },
						{ @"Views\v_only_a", clrNotInB },
						{ @"Stored Procedures\p_count", clrDiffers },
						{ @"Users\only_a", clrNotInB },
						{ @"Users\only_b", clrNotInA },
					};
					foreach (var oPair in oExpected)
						Assert.True(oPair.Value == Ui.Node(frmWhiz, oPair.Key).ForeColor, oPair.Key + " is " + Ui.Node(frmWhiz, oPair.Key).ForeColor);
					// Unchanged nodes are compared by ToArgb because Color equality also compares
					// whether a colour is named, so a named and an ARGB colour of the same value
					// would not be equal.
					foreach (string strSame in new[] { @"Tables\orders", @"Tables\customers\Columns\id", @"Tables\stock\Indexes", @"Views\v_products", @"Stored Procedures\p_same", "Roles" })
						Assert.True(Ui.Node(frmWhiz, strSame).ForeColor.ToArgb() == Ui.Tree(frmWhiz).ForeColor.ToArgb(), strSame);

					// File > New Comparision opens with the servers still connected and the databases chosen again.
					object oChosenA = null, oChosenB = null;
					// The handler cancels the dialog. The comparison that was already filled must
					// stay, which the customers node proves.
					Ui.When<NewDialog>(dlg =>
					{
						oChosenA = ((ListBox)Ui.Field(dlg, "lstDatabasesA")).SelectedItem;
						oChosenB = ((ListBox)Ui.Field(dlg, "lstDatabasesB")).SelectedItem;
						dlg.CancelButton.PerformClick();
					});
					Ui.Click(frmWhiz, "mnuFileNew");
					Ui.Check();
					Assert.Equal("whiz_a", oChosenA);
					Assert.Equal("whiz_b", oChosenB);
					Assert.NotNull(Ui.Node(frmWhiz, @"Tables\customers"));
				}
			});
		}

		[Fact]
		public void NewComparisonWithAWrongPasswordShowsTheServersMessageAndFillsNothing()
		{
			Ui.Run(() =>
			{
				// Each OnMessageBox is registered just before the step that shows its box, so the
				// first list catches the connect error and the second the Ok complaint.
				// Assert.Single then proves that exactly one box appeared each time.
				List<string> oConnectMessages = null, oOkMessages = null;
				bool bStayedOpen = false;
				Ui.When<NewDialog>(dlg =>
				{
					oConnectMessages = Ui.OnMessageBox();
					Ui.Connect(dlg, "A", Ui.Password + "-wrong");
					oOkMessages = Ui.OnMessageBox();
					((Button)dlg.AcceptButton).PerformClick();
					// A DialogResult still at None after Ok means the dialog refused to close
					// while no database was chosen.
					bStayedOpen = dlg.Visible && dlg.DialogResult == DialogResult.None;
					dlg.CancelButton.PerformClick();
				});
				// The test uses new Whiz rather than Ui.Start, because Start would queue its own
				// answer for the New Comparison dialog.
				using (Whiz frmWhiz = new Whiz())
				{
					frmWhiz.Show();
					Ui.Check();
					Assert.Contains("Access denied", Assert.Single(oConnectMessages));
					Assert.Contains("Choose a database", Assert.Single(oOkMessages));
					Assert.True(bStayedOpen);
					Assert.Empty(Ui.Tree(frmWhiz).Nodes);
				}
			});
		}

		[Fact]
		public void RefreshReadsBothDatabasesAgain()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					// The table is created over the tests' own connection and dropped in finally,
					// so a failure does not leave it in the fixture for later tests. The
					// context-menu refresh after the drop must remove the node again.
					Ui.Execute("CREATE TABLE whiz_b.added_later (id INT)");
					try
					{
						Ui.Click(frmWhiz, "mnuActionRefresh");
						Assert.Equal(clrNotInA, Ui.Node(frmWhiz, @"Tables\added_later").ForeColor);
					}
					finally
					{
						Ui.Execute("DROP TABLE whiz_b.added_later");
					}
					Ui.Click(frmWhiz, "ctmRefresh");
					Assert.Null(Ui.Node(frmWhiz, @"Tables\added_later"));
				}
			});
		}

		/// <summary>
		/// Ui.Check rethrows anything the dialog handler threw. The refresh is needed because the
		/// options only take effect at the next fill.
		/// </summary>
		private static void SetOptions(Whiz frmWhiz, bool bOk, System.Action<OptionDialog> actSet)
		{
			Ui.When<OptionDialog>(dlg =>
			{
				actSet(dlg);
				(bOk ? dlg.AcceptButton : dlg.CancelButton).PerformClick();
			});
			Ui.Click(frmWhiz, "mnuHelpOptions");
			Ui.Check();
			Ui.Click(frmWhiz, "mnuActionRefresh");
		}

		[Fact]
		public void OptionsApplyAtTheNextFillOnOkAndNotOnCancel()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					// After Cancel, neither the colour nor the show-changes-only choice may take
					// effect.
					SetOptions(frmWhiz, false, dlg => { dlg.pbObjDiffers.BackColor = Color.Green; dlg.chkShowDiffOnly.Checked = true; });
					Assert.Equal(clrDiffers, Ui.Node(frmWhiz, @"Tables\customers").ForeColor);
					Assert.NotNull(Ui.Node(frmWhiz, @"Tables\orders"));

					SetOptions(frmWhiz, true, dlg =>
					{
						dlg.pbObjDiffers.BackColor = Color.Green;
						dlg.pbObjInAButNotInB.BackColor = Color.Orange;
						dlg.pbObjInBButNotInA.BackColor = Color.Brown;
					});
					Assert.Equal(Color.Green, Ui.Node(frmWhiz, @"Tables\customers").ForeColor);
					Assert.Equal(Color.Orange, Ui.Node(frmWhiz, @"Tables\only_in_a").ForeColor);
					Assert.Equal(Color.Brown, Ui.Node(frmWhiz, @"Tables\only_in_b").ForeColor);
				}
			});
		}

		[Fact]
		public void ShowChangesOnlyLeavesExactlyTheChangedObjects()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					// With show changes only, whole sections without differences disappear, such
					// as stock\Indexes and Roles. Inside a changed table only the changed children
					// stay, so customers\Columns\name remains while id goes.
					SetOptions(frmWhiz, true, dlg => dlg.chkShowDiffOnly.Checked = true);
					foreach (string strChanged in new[] { @"Tables\customers\Columns\name", @"Tables\customers\Indexes", @"Tables\customers\Triggers",
						@"Tables\only_in_a", @"Tables\only_in_b", @"Tables\stock\Columns\amount", @"Views\v_orders", @"Views\v_only_a", @"Stored Procedures\p_count", @"Users\only_b" })
						Assert.True(Ui.Node(frmWhiz, strChanged) != null, strChanged);
					foreach (string strSame in new[] { @"Tables\orders", @"Tables\products", @"Tables\customers\Columns\id", @"Tables\stock\Indexes",
						@"Tables\stock\Triggers", @"Views\v_products", "Roles", "Rules" })
						Assert.True(Ui.Node(frmWhiz, strSame) == null, strSame);
				}
			});
		}

		[Fact]
		public void HideSysObjectsHidesTheTablesOfMariaDbsOwnSchema()
		{
			Ui.Run(() =>
			{
				// Here the server's own mysql schema is compared with itself. Hiding system
				// objects is on by default, so Tables starts empty, and turning it off shows
				// tables such as db.
				using (Whiz frmWhiz = Ui.Start("mysql", "mysql"))
				{
					Assert.Empty(Ui.Node(frmWhiz, "Tables").Nodes);
					SetOptions(frmWhiz, true, dlg => dlg.chkHideSysObjects.Checked = false);
					Assert.NotNull(Ui.Node(frmWhiz, @"Tables\db"));
				}
			});
		}
	}
}
