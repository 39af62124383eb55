using System.Windows.Forms;
using Xunit;

namespace Whiz.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensNewComparisonAtOnceAndClosesCleanly()
		{
			bool bShown = false;
			Ui.When<NewDialog>(dlg =>
			{
				bShown = true;
				dlg.CancelButton.PerformClick();
			});
			Whiz frmWhiz = new Whiz();
			frmWhiz.Show();
			Ui.Check();
			Assert.True(bShown);
			Assert.Equal("Database", ((Label)Ui.Field(frmWhiz, "lblComparision")).Text);
			Assert.Equal(0, Ui.Tree(frmWhiz).Nodes.Count);
			frmWhiz.Close();
			Assert.True(frmWhiz.IsDisposed);
		}

		[Fact]
		public void NewComparisonFillsTheTree()
		{
			Whiz frmWhiz = Ui.Start();
			Assert.Equal("A = " + Ui.Server + "." + Ui.Login + ".whiz_a                B = " + Ui.Server + "." + Ui.Login + ".whiz_b", ((Label)Ui.Field(frmWhiz, "lblComparision")).Text);
			frmWhiz.Close();
		}
	}
}
