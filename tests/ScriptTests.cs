/*
 * These tests check the scripts the form writes into scContents for the objects ticked in its
 * tree, read back through Ui.Script with CRLF turned into LF. Update scripts make one side like
 * the other, and create and drop scripts list each side's checked objects. A double-click shows
 * both create scripts in a DiffDialog, read through a Ui.When handler. The last test confirms the
 * subtree checking that the other tests rely on when they tick a whole section.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Whiz.Tests
{
	public class ScriptTests
	{
		/// <summary>
		/// Checking a node also checks its subtree, so ticking "Tables" selects every table with
		/// its columns and indexes.
		/// </summary>
		private static void Check(Whiz frmWhiz, params string[] arrPaths)
		{
			foreach (string strPath in arrPaths)
				Ui.Node(frmWhiz, strPath).Checked = true;
		}

		[Fact]
		public void UpdateWritesTheScriptThatMakesTheTargetLikeTheSource()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					Check(frmWhiz, "Tables", "Views", "Stored Procedures");
					// A to B makes B like A. The script adds the column only A has (phone), drops
					// the one only B has (created), creates only_in_a and drops only_in_b, while
					// the unchanged orders table gets no statement. The NULL \n\t\t\n fragments
					// pin the exact layout between consecutive ALTERs.
					Ui.Click(frmWhiz, "mnuActionUpdateAToB");
					string strScript = Ui.Script(frmWhiz);
					Assert.Contains("ALTER TABLE customers\n\tADD phone\n\tvarchar(20)", strScript);
					Assert.Contains("NULL \n\t\t\nALTER TABLE customers\n\tALTER COLUMN name\n\tvarchar(50)", strScript);
					Assert.Contains("NULL \n\t\t\nALTER TABLE customers\n\tDROP COLUMN created\n", strScript);
					Assert.Contains("ALTER TABLE stock\n\tALTER COLUMN amount\n\tint\n", strScript);
					Assert.Contains("DROP TABLE only_in_b", strScript);
					Assert.Contains("CREATE TABLE `only_in_a`", strScript);
					Assert.DoesNotContain("TABLE orders", strScript);
					Assert.Contains("VIEW `v_only_a` AS select `customers`.`id`", strScript);
					Assert.Contains("MERGE IS NOT IMPLMENTED */\n\n\nCREATE ALGORITHM", strScript);
					Assert.Contains("PROCEDURE `p_count`()\nSELECT COUNT(*) FROM whiz_a.customers\n", strScript);
					Assert.DoesNotContain("v_products", strScript);

					// The context item's name uses a lower-case t in BtoA and must match the field
					// exactly. The expected statements are the mirror image of the A to B ones.
					Ui.Click(frmWhiz, "ctmUpdateBtoA");
					strScript = Ui.Script(frmWhiz);
					Assert.Contains("ALTER TABLE customers\n\tADD created\n\tdate", strScript);
					Assert.Contains("ALTER COLUMN name\n\tvarchar(80)", strScript);
					Assert.Contains("ALTER COLUMN amount\n\tdecimal(12,3)\n", strScript);
					Assert.Contains("CREATE TABLE `only_in_b`", strScript);
					Assert.Contains("DROP COLUMN phone\n", strScript);
					Assert.Contains("DROP TABLE only_in_a", strScript);
					Assert.Contains("DROP VIEW v_only_a\n", strScript);
					Assert.Contains("FROM whiz_b.orders\n", strScript);
				}
			});
		}

		[Fact]
		public void ToolbarButtonsWriteTheUpdateScripts()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					Check(frmWhiz, "Tables");
					ToolBar tbr = (ToolBar)Ui.Field(frmWhiz, "TBar");
					// OnButtonClick is protected on ToolBar, so reflection raises the same event a
					// real click on the Update button would.
					MethodInfo miClick = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic);
					foreach (string strSide in new[] { "AToB", "BToA" })
					{
						Ui.Click(frmWhiz, "mnuActionUpdate" + strSide);
						string strMenuScript = Ui.Script(frmWhiz);
						((Control)Ui.Field(frmWhiz, "scContents")).Text = "";
						miClick.Invoke(tbr, new object[] { new ToolBarButtonClickEventArgs((ToolBarButton)Ui.Field(frmWhiz, "Update" + strSide)) });
						Assert.Contains("ALTER TABLE customers", strMenuScript);
						Assert.Equal(strMenuScript, Ui.Script(frmWhiz));
					}
				}
			});
		}

		[Fact]
		public void ScriptCreateAndDropWriteTheCheckedObjectsOfEachSide()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					// Only one object of each kind is ticked, so the unticked orders table must
					// not appear in the create script.
					Check(frmWhiz, @"Tables\customers", @"Views\v_orders", @"Stored Procedures\p_count");
					Ui.Click(frmWhiz, "mnuActionScriptCreateA");
					string strScript = Ui.Script(frmWhiz);
					Assert.Contains("CREATE TABLE `customers`", strScript);
					Assert.Contains("`phone` varchar(20)", strScript);
					Assert.Contains("VIEW `v_orders` AS select `orders`.`id` AS `id`,`orders`.`total`", strScript);
					Assert.Contains("FROM whiz_a.customers", strScript);
					Assert.DoesNotContain("`orders` (", strScript);

					Ui.Click(frmWhiz, "ctmScriptCreateB");
					strScript = Ui.Script(frmWhiz);
					Assert.Contains("`created` date", strScript);
					Assert.Contains("FROM whiz_b.orders", strScript);

					foreach (string strDrop in new[] { "mnuActionScriptDropA", "mnuActionScriptDropB", "ctmScriptDropA", "ctmScriptDropB" })
					{
						Ui.Click(frmWhiz, strDrop);
						// Drop scripts are the same for both sides and both menus: a leading
						// newline, then one DROP per object by name, with procedures written as
						// DROP PROC.
						Assert.Equal("\nDROP TABLE customers\nDROP VIEW v_orders\nDROP PROC p_count", Ui.Script(frmWhiz));
					}
				}
			});
		}

		[Fact]
		public void DoubleClickShowsBothCreateScriptsSideBySideWithKeywordsColoured()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					TreeView trv = Ui.Tree(frmWhiz);
					MethodInfo miDoubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
					// No handler is registered yet, so this double-click with nothing selected
					// must open no dialog. Otherwise the thread would block until Run's timeout.
					trv.SelectedNode = null;
					miDoubleClick.Invoke(trv, new object[] { EventArgs.Empty });
					trv.SelectedNode = Ui.Node(frmWhiz, @"Tables\customers");
					string strA = null, strB = null;
					Color clrKeyword = Color.Empty, clrName = Color.Empty;
					Ui.When<DiffDialog>(dlg =>
					{
						strA = dlg.scObjAContent.Text;
						strB = dlg.scObjBContent.Text;
						// In "CREATE TABLE `customers`", characters 0 to 5 are CREATE and
						// characters 14 to 22 are customers, so this compares a keyword's colour
						// with the table name's colour.
						dlg.scObjBContent.Select(0, 6);
						clrKeyword = dlg.scObjBContent.SelectionColor;
						dlg.scObjBContent.Select(14, 9);
						clrName = dlg.scObjBContent.SelectionColor;
						dlg.Close();
					});
					miDoubleClick.Invoke(trv, new object[] { EventArgs.Empty });
					Ui.Check();
					Assert.StartsWith("CREATE TABLE `customers`", strA);
					Assert.Contains("`phone` varchar(20)", strA);
					Assert.Contains("`created` date", strB);
					Assert.NotEqual(clrName.ToArgb(), clrKeyword.ToArgb());
				}
			});
		}

		[Fact]
		public void CheckingANodeChecksItsWholeSubtree()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					TreeNode oTables = Ui.Node(frmWhiz, "Tables");
					// fnAll is declared null first so that the lambda can call itself to collect
					// every descendant.
					Func<TreeNode, System.Collections.Generic.IEnumerable<TreeNode>> fnAll = null;
					fnAll = n => n.Nodes.Cast<TreeNode>().SelectMany(c => new[] { c }.Concat(fnAll(c)));
					oTables.Checked = true;
					// More than 20 descendants shows that the check reached columns and indexes,
					// not just the table nodes.
					Assert.True(fnAll(oTables).Count() > 20);
					Assert.All(fnAll(oTables), n => Assert.True(n.Checked, n.FullPath));
					// Unchecking customers clears its own subtree but leaves siblings such as
					// orders checked.
					Ui.Node(frmWhiz, @"Tables\customers").Checked = false;
					Assert.All(fnAll(Ui.Node(frmWhiz, @"Tables\customers")), n => Assert.False(n.Checked, n.FullPath));
					Assert.True(Ui.Node(frmWhiz, @"Tables\orders\Columns\id").Checked);
				}
			});
		}
	}
}
