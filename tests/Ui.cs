using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Whiz.Tests
{
	/// <summary>
	/// Drives the program as a user does: its modal dialogs are answered from a timer that runs in
	/// their message loop.
	/// </summary>
	public static class Ui
	{
		public static readonly string Server = Environment.GetEnvironmentVariable("WHIZ_SERVER") ?? "localhost";
		public static readonly string Login = Environment.GetEnvironmentVariable("WHIZ_LOGIN") ?? "whiz";
		public static readonly string Password = Environment.GetEnvironmentVariable("WHIZ_PASSWORD") ?? "whiz";

		private static readonly BlockingCollection<Action> oWork = new BlockingCollection<Action>();

		static Ui()
		{
			Execute(new StreamReader(typeof(Ui).Assembly.GetManifestResourceStream("Fixture.sql")).ReadToEnd().Split(';'));
			Thread thrUi = new Thread(() =>
			{
				foreach (Action act in oWork.GetConsumingEnumerable())
					act();
			});
			thrUi.IsBackground = true;
			thrUi.SetApartmentState(ApartmentState.STA);
			thrUi.Start();
		}

		/// <summary>
		/// Runs a test on the one thread that all the tests' windows live on, as the program's own
		/// windows live on its main thread.
		/// </summary>
		public static void Run(Action act)
		{
			Exception exFailure = null;
			ManualResetEvent evtDone = new ManualResetEvent(false);
			oWork.Add(() =>
			{
				try
				{
					act();
					Check();
				}
				catch (Exception ex)
				{
					exFailure = ex;
				}
				foreach (System.Windows.Forms.Timer tmr in oTimers)
					tmr.Dispose();
				oTimers.Clear();
				oFailures.Clear();
				evtDone.Set();
			});
			if (!evtDone.WaitOne(TimeSpan.FromMinutes(2)))
				throw new TimeoutException("The windows' thread is stuck, most likely in a dialog that nothing answers");
			if (exFailure != null)
				ExceptionDispatchInfo.Capture(exFailure).Throw();
		}

		public static void Execute(params string[] arrStatements)
		{
			MySqlConnectionStringBuilder oBuilder = new MySqlConnectionStringBuilder();
			string[] arrServer = Server.Split(':');
			oBuilder.Server = arrServer[0];
			if (arrServer.Length > 1)
				oBuilder.Port = uint.Parse(arrServer[1]);
			oBuilder.UserID = Login;
			oBuilder.Password = Password;
			using (MySqlConnection oConnection = new MySqlConnection(oBuilder.ConnectionString))
			{
				oConnection.Open();
				foreach (string strStatement in arrStatements)
					new MySqlCommand(strStatement, oConnection).ExecuteNonQuery();
			}
		}

		public static object Field(object o, string strName)
		{
			return o.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		public static void Click(object o, string strMenuItem)
		{
			((MenuItem)Field(o, strMenuItem)).PerformClick();
		}

		/// <summary>
		/// Runs act on the first form that matches once it is shown; what act throws is thrown again
		/// by Check.
		/// </summary>
		public static void When(Func<Form, bool> fnMatch, Action<Form> act)
		{
			System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
			oTimers.Add(tmr);
			tmr.Interval = 50;
			tmr.Tick += delegate
			{
				Form frm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && fnMatch(f));
				if (frm == null)
					return;
				tmr.Stop();
				try
				{
					act(frm);
				}
				catch (Exception ex)
				{
					oFailures.Add(ex);
					frm.Close();
				}
			};
			tmr.Start();
		}

		private static List<Exception> oFailures = new List<Exception>();
		private static List<System.Windows.Forms.Timer> oTimers = new List<System.Windows.Forms.Timer>();

		public static void When<T>(Action<T> act) where T : Form
		{
			When(f => f is T, f => act((T)f));
		}

		/// <summary>
		/// Answers the next message box, and returns through the list what it said.
		/// </summary>
		public static List<string> OnMessageBox()
		{
			List<string> oTexts = new List<string>();
			When(f => f.GetType().Name == "MessageBoxForm", f =>
			{
				oTexts.Add((string)Field(f, "msgbox_text"));
				f.Close();
			});
			return oTexts;
		}

		public static void Check()
		{
			if (oFailures.Count > 0)
			{
				Exception ex = oFailures[0];
				oFailures.Clear();
				throw new Exception("A dialog's handler failed", ex);
			}
		}

		/// <summary>
		/// Types the server, login and password of one side into the New Comparison dialog and
		/// presses its Connect button.
		/// </summary>
		public static void Connect(NewDialog dlg, string strSide, string strPassword)
		{
			((TextBox)Field(dlg, "txtServer" + strSide)).Text = Server;
			((TextBox)Field(dlg, "txtLogin" + strSide)).Text = Login;
			((TextBox)Field(dlg, "txtPassword" + strSide)).Text = strPassword;
			((Button)Field(dlg, "btnConnect" + strSide)).PerformClick();
		}

		/// <summary>
		/// Fills in the New Comparison dialog and presses Ok.
		/// </summary>
		public static void Compare(string strDatabaseA, string strDatabaseB)
		{
			When<NewDialog>(dlg =>
			{
				Connect(dlg, "A", Password);
				((ListBox)Field(dlg, "lstDatabasesA")).SelectedItem = strDatabaseA;
				Connect(dlg, "B", Password);
				((ListBox)Field(dlg, "lstDatabasesB")).SelectedItem = strDatabaseB;
				((Button)dlg.AcceptButton).PerformClick();
			});
		}

		/// <summary>
		/// Starts the program as Main does, comparing the two databases.
		/// </summary>
		public static Whiz Start(string strDatabaseA = "whiz_a", string strDatabaseB = "whiz_b")
		{
			Compare(strDatabaseA, strDatabaseB);
			Whiz frmWhiz = new Whiz();
			frmWhiz.Show();
			Check();
			return frmWhiz;
		}

		public static TreeView Tree(Whiz frmWhiz)
		{
			return (TreeView)Field(frmWhiz, "trvWhiz");
		}

		/// <summary>
		/// The node at that path, a column named by its first word; null where there is none.
		/// </summary>
		public static TreeNode Node(Whiz frmWhiz, string strPath)
		{
			TreeNodeCollection oNodes = Tree(frmWhiz).Nodes;
			TreeNode oNode = null;
			foreach (string strName in strPath.Split('\\'))
			{
				oNode = oNodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == strName || n.Text.StartsWith(strName + " "));
				if (oNode == null)
					return null;
				oNodes = oNode.Nodes;
			}
			return oNode;
		}

		public static string Script(Whiz frmWhiz)
		{
			return ((Control)Field(frmWhiz, "scContents")).Text.Replace("\r\n", "\n");
		}
	}
}
