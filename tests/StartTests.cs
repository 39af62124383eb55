/*
 * These tests cover starting the form without a comparison, the About box, and exiting through the
 * File menu, which runs in its own application domain.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Whiz.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensNewComparisonAtOnceAndClosesCleanly()
		{
			Ui.Run(() =>
			{
				bool bShown = false;
				Ui.When<NewDialog>(dlg =>
				{
					bShown = true;
					dlg.CancelButton.PerformClick();
				});
				// The test uses new Whiz instead of Ui.Start, so the cancelling handler is the
				// only answer to the New Comparison dialog.
				Whiz frmWhiz = new Whiz();
				frmWhiz.Show();
				Ui.Check();
				Assert.True(bShown);
				// With no comparison, the label keeps "Database" and a refresh has nothing to
				// fill.
				Assert.Equal("Database", ((Label)Ui.Field(frmWhiz, "lblComparision")).Text);
				Assert.Empty(Ui.Tree(frmWhiz).Nodes);
				Ui.Click(frmWhiz, "mnuActionRefresh");
				Assert.Empty(Ui.Tree(frmWhiz).Nodes);
				Assert.False(((Form)Ui.Field(frmWhiz, "dlgProgress")).Visible);
				frmWhiz.Close();
				// A form shown modelessly is disposed when it closes.
				Assert.True(frmWhiz.IsDisposed);
			});
		}

		[Fact]
		public void HelpAboutShowsTheAboutBox()
		{
			Ui.Run(() =>
			{
				using (Whiz frmWhiz = Ui.Start())
				{
					string strProduct = null;
					Ui.When<About>(dlg =>
					{
						strProduct = ((Label)Ui.Field(dlg, "lblProduct")).Text;
						dlg.AcceptButton.PerformClick();
					});
					Ui.Click(frmWhiz, "mnuHelpAbout");
					Ui.Check();
					Assert.Equal("Whiz", strProduct);
				}
			});
		}

		[Fact]
		public void FileExitClosesTheProgram()
		{
			// Application.Exit ends the message loops of the whole Windows Forms state, so this runs
			// in a domain of its own.
			AppDomain oDomain = AppDomain.CreateDomain("Exit", null, AppDomain.CurrentDomain.SetupInformation);
			oDomain.DoCallBack(ExitFromTheFileMenu);
			Assert.True((bool)oDomain.GetData("closed"));
		}

		private static void ExitFromTheFileMenu()
		{
			// The other domain has its own statics, so Ui's static constructor runs again there.
			Whiz frmWhiz = Ui.Start();
			Ui.Click(frmWhiz, "mnuFileExit");
			// The result crosses back to the test's domain as domain data.
			AppDomain.CurrentDomain.SetData("closed", frmWhiz.IsDisposed);
		}
	}
}
