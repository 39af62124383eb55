/*
 * Compares the schema of two SQL Server databases, A and B, through the SQL-DMO COM objects. It
 * shows the result as a checkable tree beside a Scintilla SQL text pane. A comparison starts when
 * the New Comparison dialog returns OK, and that dialog also opens once on load.
 * FillDatabaseInformation then rebuilds the tree: each Fill method pairs objects by
 * case-insensitive name and colours nodes that are missing on one side or that differ, and
 * FormatTreeNodes spreads the differ colour upward and can prune unchanged nodes. Menu, toolbar
 * and context-menu handlers read the checked nodes' paths back into object names and write create,
 * drop or update scripts into the text pane. The SQL-DMO databases, the root node fields, and the
 * colour and filter options are form state shared by these paths.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	/// <summary>
	/// Whiz, The SQL Structure Compare Tool
	/// </summary>
	public class Whiz : System.Windows.Forms.Form
	{
		#region Variables
		/// <summary>
		/// The server objects for side A and side B. The constructor creates them once, and each
		/// new comparison hands them by reference to the New Comparison dialog.
		/// </summary>
		private SQLDMO.SQLServerClass oSQLServer1;
		private SQLDMO.SQLServerClass oSQLServer2;
		/// <summary>
		/// The databases being compared, resolved by name from the two servers after the dialog
		/// returns OK. The fill, lookup and script methods read them, so they are null until the
		/// first comparison.
		/// </summary>
		private SQLDMO._Database oDatabase1;
		private SQLDMO._Database oDatabase2;
		/// <summary>
		/// The database names last chosen. They are passed by reference into NewDialog and
		/// overwritten from it on OK.
		/// </summary>
		private string strDatabase1;
		private string strDatabase2;

		/// <summary>
		/// Root nodes of the tree, replaced by ClearTreeView on each fill. The Fill methods add
		/// object nodes under them.
		/// </summary>
		private TreeNode trvTables;
		private TreeNode trvViews;
		private TreeNode trvStoredProcedures;
		private TreeNode trvRules;
		private TreeNode trvRoles;
		private TreeNode trvUsers;

		/// <summary>
		/// Foreground colours that mark a node. NotInA marks objects found only in B, NotInB marks
		/// objects found only in A, and Differs marks paired objects that compare unequal or that
		/// contain such a node. The Options dialog can change them, but the tree is only recoloured
		/// at the next fill.
		/// </summary>
		private Color clrObjectNotInA;
		private Color clrObjectNotInB;
		private Color clrObjectDiffers;
		/// <summary>
		/// Both flags are read at fill time. bHideSysObjects skips tables, views and procedures
		/// whose SystemObject flag is set, but not users. bShowChangesOnly makes FormatTreeNodes
		/// remove every node that is still black.
		/// </summary>
		private bool bShowChangesOnly;
		private bool bHideSysObjects;
		/// <summary>
		/// One progress dialog is reused across fills; it is shown and hidden rather than
		/// recreated.
		/// </summary>
		private Progress dlgProgress;

		/// <summary>
		/// Script options passed to every SQL-DMO Script call. The hex literal is above int's
		/// range, so the cast to the enum needs unchecked.
		/// </summary>
		private const SQLDMO.SQLDMO_SCRIPT_TYPE ScriptOptions = unchecked((SQLDMO.SQLDMO_SCRIPT_TYPE)0x80000025);
		#endregion

		#region Designer Generated Variables
		private System.Windows.Forms.MainMenu WhizMenu;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuAction;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		private System.Windows.Forms.MenuItem mnuFileNew;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem mnuFilePrint;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuEditCut;
		private System.Windows.Forms.MenuItem mnuEditCopy;
		private System.Windows.Forms.MenuItem mnuEditPaste;
		private System.Windows.Forms.MenuItem mnuEditDelete;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem mnuEditSelectAll;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem mnuEditUndo;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem mnuActionUpdateAToB;
		private System.Windows.Forms.MenuItem mnuActionUpdateBToA;
		private System.Windows.Forms.StatusBar SBar;
		private System.Windows.Forms.StatusBarPanel StatusMessage;
		private System.Windows.Forms.ToolBar TBar;
		private System.Windows.Forms.ToolBarButton UpdateAToB;
		private System.Windows.Forms.ToolBarButton UpdateBToA;
		private System.Windows.Forms.ImageList TBarImageList;
		private System.Windows.Forms.TreeView trvWhiz;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList TreeViewImageList;
		private Chris.Beckett.MenuImageLib.MenuImage MenuExtender;
		private System.Windows.Forms.ImageList MenuImageList;
		private System.Windows.Forms.MenuItem mnuActionRefresh;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuActionScript;
		private System.Windows.Forms.MenuItem mnuActionScriptCreateA;
		private System.Windows.Forms.MenuItem mnuActionScriptDropA;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuActionScriptCreateB;
		private System.Windows.Forms.MenuItem mnuActionScriptDropB;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem mnuHelpOptions;
		private System.Windows.Forms.ContextMenu ctMenu;
		private System.Windows.Forms.MenuItem ctmUpdateAtoB;
		private System.Windows.Forms.MenuItem ctmUpdateBtoA;
		private System.Windows.Forms.MenuItem ctmScript;
		private System.Windows.Forms.MenuItem ctmScriptCreateA;
		private System.Windows.Forms.MenuItem ctmScriptCreateB;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem ctmScriptDropA;
		private System.Windows.Forms.MenuItem ctmScriptDropB;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem ctmRefresh;
		private Scintilla.ScintillaControl scContents;
		#endregion
		private System.Windows.Forms.Label lblComparision;
		/// <summary>
		/// Scintilla configuration, loaded once in the constructor and kept for the text pane.
		/// </summary>
		private Scintilla.Configuration.Scintilla config = null;

		#region Constructor
		public Whiz()
		{
			// This must run first, because the rest of the constructor uses the controls it
			// creates, scContents among them.
			InitializeComponent();
			oSQLServer1 = new SQLDMO.SQLServerClass();
			oSQLServer2 = new SQLDMO.SQLServerClass();

			strDatabase1 = "";
			strDatabase2 = "";

			clrObjectDiffers = Color.DodgerBlue;
			clrObjectNotInA = Color.Red;
			clrObjectNotInB = Color.Violet;

			bHideSysObjects = true;
			bShowChangesOnly = false;

			dlgProgress = new Progress();
			
			scContents.Text = "";
			// The configuration is read by the name ScintillaNET.xml through a utility bound to
			// this assembly. It must be assigned before the language is selected, so that the SQL
			// styles come from it.
			Scintilla.Configuration.ConfigurationUtility utility = new Scintilla.Configuration.ConfigurationUtility(this.GetType().Module.Assembly);
			config = (Scintilla.Configuration.Scintilla)utility.LoadConfiguration(typeof(Scintilla.Configuration.Scintilla), "ScintillaNET.xml");

			scContents.Configuration = config;
			scContents.ConfigurationLanguage = "SQL";

			scContents.CodePage = 65001;
			scContents.CaretFore = 0xFFFFFF;
			scContents.CharAdded += new Scintilla.CharAddedHandler(this.CharAdded);

		}
		#endregion

		#region Main Entry
		/// <summary>
		/// Application Main Entry Point
		/// </summary>
		[STAThread]
		static void Main() 
		{
			
			// The form runs on this STA thread, where both the Windows Forms message loop and the
			// COM-based SQL-DMO objects do their work.
			Application.Run(new Whiz());
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		private void Whiz_Load(object sender, System.EventArgs e)
		{
			// The New Comparison dialog opens as soon as the form loads. Cancelling it leaves
			// oDatabase1 null and the tree empty.
			mnuFileNew_Click(null, null);
		}


		/// <summary>
		/// Resets every style and the document's styling before switching the lexer language. It
		/// then sets the style bits and re-colours the whole text, where an end of -1 means the end
		/// of the document, so no highlighting from the old language remains.
		/// </summary>
		private void SwapLanguage(string language)
		{
			
			scContents.StyleClearAll();
			scContents.StyleResetDefault();
			scContents.ClearDocumentStyle();

			scContents.ConfigurationLanguage = language;

			scContents.StyleBits = 7;
			scContents.Colourise(0, -1);		
			scContents.Refresh();
		}

		private void CharAdded(Scintilla.ScintillaControl pSender, int ch)
		{
		}

		/// <summary>
		/// Builds the menus, the toolbar, the checkbox tree with its context menu, the splitter and
		/// the Scintilla pane. The only behaviour wired here is the event hookups, including Load,
		/// which starts the first comparison.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Whiz));
			this.WhizMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileNew = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFilePrint = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuEditUndo = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.mnuEditCut = new System.Windows.Forms.MenuItem();
			this.mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.mnuEditDelete = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.mnuEditSelectAll = new System.Windows.Forms.MenuItem();
			this.mnuAction = new System.Windows.Forms.MenuItem();
			this.mnuActionUpdateAToB = new System.Windows.Forms.MenuItem();
			this.mnuActionUpdateBToA = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuActionScript = new System.Windows.Forms.MenuItem();
			this.mnuActionScriptCreateA = new System.Windows.Forms.MenuItem();
			this.mnuActionScriptDropA = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuActionScriptCreateB = new System.Windows.Forms.MenuItem();
			this.mnuActionScriptDropB = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.mnuActionRefresh = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuHelpOptions = new System.Windows.Forms.MenuItem();
			this.SBar = new System.Windows.Forms.StatusBar();
			this.StatusMessage = new System.Windows.Forms.StatusBarPanel();
			this.TBar = new System.Windows.Forms.ToolBar();
			this.UpdateAToB = new System.Windows.Forms.ToolBarButton();
			this.UpdateBToA = new System.Windows.Forms.ToolBarButton();
			this.TBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.trvWhiz = new System.Windows.Forms.TreeView();
			this.ctMenu = new System.Windows.Forms.ContextMenu();
			this.ctmUpdateAtoB = new System.Windows.Forms.MenuItem();
			this.ctmUpdateBtoA = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.ctmScript = new System.Windows.Forms.MenuItem();
			this.ctmScriptCreateA = new System.Windows.Forms.MenuItem();
			this.ctmScriptCreateB = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.ctmScriptDropA = new System.Windows.Forms.MenuItem();
			this.ctmScriptDropB = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.ctmRefresh = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblComparision = new System.Windows.Forms.Label();
			this.TreeViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.MenuExtender = new Chris.Beckett.MenuImageLib.MenuImage(this.components);
			this.MenuImageList = new System.Windows.Forms.ImageList(this.components);
			this.scContents = new Scintilla.ScintillaControl();
			((System.ComponentModel.ISupportInitialize)(this.StatusMessage)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// WhizMenu
			// 
			this.WhizMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.mnuEdit,
																					 this.mnuAction,
																					 this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileNew,
																					this.menuItem8,
																					this.mnuFileSave,
																					this.mnuFilePrint,
																					this.menuItem11,
																					this.mnuFileExit});
			this.mnuFile.Text = "&File";
			// 
			// mnuFileNew
			// 
			this.MenuExtender.SetMenuImage(this.mnuFileNew, "0");
			this.mnuFileNew.Index = 0;
			this.mnuFileNew.OwnerDraw = true;
			this.mnuFileNew.Text = "&New Comparision";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// menuItem8
			// 
			this.MenuExtender.SetMenuImage(this.menuItem8, null);
			this.menuItem8.Index = 1;
			this.menuItem8.OwnerDraw = true;
			this.menuItem8.Text = "-";
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Enabled = false;
			this.MenuExtender.SetMenuImage(this.mnuFileSave, "2");
			this.mnuFileSave.Index = 2;
			this.mnuFileSave.OwnerDraw = true;
			this.mnuFileSave.Text = "&Save Result";
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.Enabled = false;
			this.MenuExtender.SetMenuImage(this.mnuFilePrint, "4");
			this.mnuFilePrint.Index = 3;
			this.mnuFilePrint.OwnerDraw = true;
			this.mnuFilePrint.Text = "&Print Result";
			// 
			// menuItem11
			// 
			this.MenuExtender.SetMenuImage(this.menuItem11, null);
			this.menuItem11.Index = 4;
			this.menuItem11.OwnerDraw = true;
			this.menuItem11.Text = "-";
			// 
			// mnuFileExit
			// 
			this.MenuExtender.SetMenuImage(this.mnuFileExit, null);
			this.mnuFileExit.Index = 5;
			this.mnuFileExit.OwnerDraw = true;
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Enabled = false;
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuEditUndo,
																					this.menuItem20,
																					this.mnuEditCut,
																					this.mnuEditCopy,
																					this.mnuEditPaste,
																					this.mnuEditDelete,
																					this.menuItem18,
																					this.mnuEditSelectAll});
			this.mnuEdit.Text = "&Edit";
			// 
			// mnuEditUndo
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditUndo, null);
			this.mnuEditUndo.Index = 0;
			this.mnuEditUndo.OwnerDraw = true;
			this.mnuEditUndo.Text = "Undo";
			// 
			// menuItem20
			// 
			this.MenuExtender.SetMenuImage(this.menuItem20, null);
			this.menuItem20.Index = 1;
			this.menuItem20.OwnerDraw = true;
			this.menuItem20.Text = "-";
			// 
			// mnuEditCut
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditCut, "6");
			this.mnuEditCut.Index = 2;
			this.mnuEditCut.OwnerDraw = true;
			this.mnuEditCut.Text = "C&ut";
			// 
			// mnuEditCopy
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditCopy, "5");
			this.mnuEditCopy.Index = 3;
			this.mnuEditCopy.OwnerDraw = true;
			this.mnuEditCopy.Text = "Copy";
			// 
			// mnuEditPaste
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditPaste, null);
			this.mnuEditPaste.Index = 4;
			this.mnuEditPaste.OwnerDraw = true;
			this.mnuEditPaste.Text = "Paste";
			// 
			// mnuEditDelete
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditDelete, "7");
			this.mnuEditDelete.Index = 5;
			this.mnuEditDelete.OwnerDraw = true;
			this.mnuEditDelete.Text = "Delete";
			// 
			// menuItem18
			// 
			this.MenuExtender.SetMenuImage(this.menuItem18, null);
			this.menuItem18.Index = 6;
			this.menuItem18.OwnerDraw = true;
			this.menuItem18.Text = "-";
			// 
			// mnuEditSelectAll
			// 
			this.MenuExtender.SetMenuImage(this.mnuEditSelectAll, null);
			this.mnuEditSelectAll.Index = 7;
			this.mnuEditSelectAll.OwnerDraw = true;
			this.mnuEditSelectAll.Text = "Select All";
			// 
			// mnuAction
			// 
			this.mnuAction.Index = 2;
			this.mnuAction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuActionUpdateAToB,
																					  this.mnuActionUpdateBToA,
																					  this.menuItem1,
																					  this.mnuActionScript,
																					  this.menuItem23,
																					  this.mnuActionRefresh});
			this.mnuAction.Text = "&Action";
			// 
			// mnuActionUpdateAToB
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionUpdateAToB, "11");
			this.mnuActionUpdateAToB.Index = 0;
			this.mnuActionUpdateAToB.OwnerDraw = true;
			this.mnuActionUpdateAToB.Text = "Update A->B";
			this.mnuActionUpdateAToB.Click += new System.EventHandler(this.mnuActionUpdateAToB_Click);
			// 
			// mnuActionUpdateBToA
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionUpdateBToA, "12");
			this.mnuActionUpdateBToA.Index = 1;
			this.mnuActionUpdateBToA.OwnerDraw = true;
			this.mnuActionUpdateBToA.Text = "Update B->A";
			this.mnuActionUpdateBToA.Click += new System.EventHandler(this.mnuActionUpdateBToA_Click);
			// 
			// menuItem1
			// 
			this.MenuExtender.SetMenuImage(this.menuItem1, null);
			this.menuItem1.Index = 2;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.Text = "-";
			// 
			// mnuActionScript
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionScript, null);
			this.mnuActionScript.Index = 3;
			this.mnuActionScript.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnuActionScriptCreateA,
																							this.mnuActionScriptDropA,
																							this.menuItem2,
																							this.mnuActionScriptCreateB,
																							this.mnuActionScriptDropB});
			this.mnuActionScript.OwnerDraw = true;
			this.mnuActionScript.Text = "Script";
			// 
			// mnuActionScriptCreateA
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionScriptCreateA, "9");
			this.mnuActionScriptCreateA.Index = 0;
			this.mnuActionScriptCreateA.OwnerDraw = true;
			this.mnuActionScriptCreateA.Text = "Create A";
			this.mnuActionScriptCreateA.Click += new System.EventHandler(this.mnuActionScriptCreateA_Click);
			// 
			// mnuActionScriptDropA
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionScriptDropA, "13");
			this.mnuActionScriptDropA.Index = 1;
			this.mnuActionScriptDropA.OwnerDraw = true;
			this.mnuActionScriptDropA.Text = "Drop A";
			this.mnuActionScriptDropA.Click += new System.EventHandler(this.mnuActionScriptDropA_Click);
			// 
			// menuItem2
			// 
			this.MenuExtender.SetMenuImage(this.menuItem2, null);
			this.menuItem2.Index = 2;
			this.menuItem2.OwnerDraw = true;
			this.menuItem2.Text = "-";
			// 
			// mnuActionScriptCreateB
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionScriptCreateB, "10");
			this.mnuActionScriptCreateB.Index = 3;
			this.mnuActionScriptCreateB.OwnerDraw = true;
			this.mnuActionScriptCreateB.Text = "Create B";
			this.mnuActionScriptCreateB.Click += new System.EventHandler(this.mnuActionScriptCreateB_Click);
			// 
			// mnuActionScriptDropB
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionScriptDropB, "13");
			this.mnuActionScriptDropB.Index = 4;
			this.mnuActionScriptDropB.OwnerDraw = true;
			this.mnuActionScriptDropB.Text = "Drop B";
			this.mnuActionScriptDropB.Click += new System.EventHandler(this.mnuActionScriptDropB_Click);
			// 
			// menuItem23
			// 
			this.MenuExtender.SetMenuImage(this.menuItem23, null);
			this.menuItem23.Index = 4;
			this.menuItem23.OwnerDraw = true;
			this.menuItem23.Text = "-";
			// 
			// mnuActionRefresh
			// 
			this.MenuExtender.SetMenuImage(this.mnuActionRefresh, "8");
			this.mnuActionRefresh.Index = 5;
			this.mnuActionRefresh.OwnerDraw = true;
			this.mnuActionRefresh.Text = "Refresh";
			this.mnuActionRefresh.Click += new System.EventHandler(this.mnuActionRefresh_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 3;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuHelpAbout,
																					this.menuItem15,
																					this.mnuHelpOptions});
			this.mnuHelp.Text = "&Help";
			// 
			// mnuHelpAbout
			// 
			this.MenuExtender.SetMenuImage(this.mnuHelpAbout, "3");
			this.mnuHelpAbout.Index = 0;
			this.mnuHelpAbout.OwnerDraw = true;
			this.mnuHelpAbout.Text = "&About";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// menuItem15
			// 
			this.MenuExtender.SetMenuImage(this.menuItem15, null);
			this.menuItem15.Index = 1;
			this.menuItem15.OwnerDraw = true;
			this.menuItem15.Text = "-";
			// 
			// mnuHelpOptions
			// 
			this.MenuExtender.SetMenuImage(this.mnuHelpOptions, null);
			this.mnuHelpOptions.Index = 2;
			this.mnuHelpOptions.OwnerDraw = true;
			this.mnuHelpOptions.Text = "Options";
			this.mnuHelpOptions.Click += new System.EventHandler(this.mnuHelpOptions_Click);
			// 
			// SBar
			// 
			this.SBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SBar.Location = new System.Drawing.Point(0, 354);
			this.SBar.Name = "SBar";
			this.SBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					this.StatusMessage});
			this.SBar.ShowPanels = true;
			this.SBar.Size = new System.Drawing.Size(448, 16);
			this.SBar.TabIndex = 0;
			this.SBar.Text = "Ready";
			// 
			// StatusMessage
			// 
			this.StatusMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.StatusMessage.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.StatusMessage.Text = "Ready";
			this.StatusMessage.Width = 432;
			// 
			// TBar
			// 
			this.TBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.TBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					this.UpdateAToB,
																					this.UpdateBToA});
			this.TBar.DropDownArrows = true;
			this.TBar.ImageList = this.TBarImageList;
			this.TBar.Location = new System.Drawing.Point(0, 0);
			this.TBar.Name = "TBar";
			this.TBar.ShowToolTips = true;
			this.TBar.Size = new System.Drawing.Size(448, 28);
			this.TBar.TabIndex = 1;
			this.TBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TBar_ButtonClick);
			// 
			// UpdateAToB
			// 
			this.UpdateAToB.ImageIndex = 1;
			// 
			// UpdateBToA
			// 
			this.UpdateBToA.ImageIndex = 4;
			// 
			// TBarImageList
			// 
			this.TBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.TBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.TBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TBarImageList.ImageStream")));
			this.TBarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// trvWhiz
			// 
			this.trvWhiz.CheckBoxes = true;
			this.trvWhiz.ContextMenu = this.ctMenu;
			this.trvWhiz.Dock = System.Windows.Forms.DockStyle.Left;
			this.trvWhiz.ImageIndex = -1;
			this.trvWhiz.Location = new System.Drawing.Point(0, 28);
			this.trvWhiz.Name = "trvWhiz";
			this.trvWhiz.SelectedImageIndex = -1;
			this.trvWhiz.Size = new System.Drawing.Size(121, 326);
			this.trvWhiz.TabIndex = 2;
			this.trvWhiz.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvWhiz_AfterCheck);
			this.trvWhiz.DoubleClick += new System.EventHandler(this.trvWhiz_DoubleClick);
			this.trvWhiz.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvWhiz_AfterSelect);
			// 
			// ctMenu
			// 
			this.ctMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.ctmUpdateAtoB,
																				   this.ctmUpdateBtoA,
																				   this.menuItem13,
																				   this.ctmScript,
																				   this.menuItem16,
																				   this.ctmRefresh});
			// 
			// ctmUpdateAtoB
			// 
			this.MenuExtender.SetMenuImage(this.ctmUpdateAtoB, null);
			this.ctmUpdateAtoB.Index = 0;
			this.ctmUpdateAtoB.OwnerDraw = true;
			this.ctmUpdateAtoB.Text = "Update A->B";
			this.ctmUpdateAtoB.Click += new System.EventHandler(this.ctmUpdateAtoB_Click);
			// 
			// ctmUpdateBtoA
			// 
			this.MenuExtender.SetMenuImage(this.ctmUpdateBtoA, null);
			this.ctmUpdateBtoA.Index = 1;
			this.ctmUpdateBtoA.OwnerDraw = true;
			this.ctmUpdateBtoA.Text = "Update B->A";
			this.ctmUpdateBtoA.Click += new System.EventHandler(this.ctmUpdateBtoA_Click);
			// 
			// menuItem13
			// 
			this.MenuExtender.SetMenuImage(this.menuItem13, null);
			this.menuItem13.Index = 2;
			this.menuItem13.OwnerDraw = true;
			this.menuItem13.Text = "-";
			// 
			// ctmScript
			// 
			this.MenuExtender.SetMenuImage(this.ctmScript, null);
			this.ctmScript.Index = 3;
			this.ctmScript.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.ctmScriptCreateA,
																					  this.ctmScriptCreateB,
																					  this.menuItem9,
																					  this.ctmScriptDropA,
																					  this.ctmScriptDropB});
			this.ctmScript.OwnerDraw = true;
			this.ctmScript.Text = "Script";
			// 
			// ctmScriptCreateA
			// 
			this.MenuExtender.SetMenuImage(this.ctmScriptCreateA, null);
			this.ctmScriptCreateA.Index = 0;
			this.ctmScriptCreateA.OwnerDraw = true;
			this.ctmScriptCreateA.Text = "Create A";
			this.ctmScriptCreateA.Click += new System.EventHandler(this.ctmScriptCreateA_Click);
			// 
			// ctmScriptCreateB
			// 
			this.MenuExtender.SetMenuImage(this.ctmScriptCreateB, null);
			this.ctmScriptCreateB.Index = 1;
			this.ctmScriptCreateB.OwnerDraw = true;
			this.ctmScriptCreateB.Text = "Create B";
			this.ctmScriptCreateB.Click += new System.EventHandler(this.ctmScriptCreateB_Click);
			// 
			// menuItem9
			// 
			this.MenuExtender.SetMenuImage(this.menuItem9, null);
			this.menuItem9.Index = 2;
			this.menuItem9.OwnerDraw = true;
			this.menuItem9.Text = "-";
			// 
			// ctmScriptDropA
			// 
			this.MenuExtender.SetMenuImage(this.ctmScriptDropA, null);
			this.ctmScriptDropA.Index = 3;
			this.ctmScriptDropA.OwnerDraw = true;
			this.ctmScriptDropA.Text = "Drop A";
			this.ctmScriptDropA.Click += new System.EventHandler(this.ctmScriptDropA_Click);
			// 
			// ctmScriptDropB
			// 
			this.MenuExtender.SetMenuImage(this.ctmScriptDropB, null);
			this.ctmScriptDropB.Index = 4;
			this.ctmScriptDropB.OwnerDraw = true;
			this.ctmScriptDropB.Text = "Drop B";
			this.ctmScriptDropB.Click += new System.EventHandler(this.ctmScriptDropB_Click);
			// 
			// menuItem16
			// 
			this.MenuExtender.SetMenuImage(this.menuItem16, null);
			this.menuItem16.Index = 4;
			this.menuItem16.OwnerDraw = true;
			this.menuItem16.Text = "-";
			// 
			// ctmRefresh
			// 
			this.MenuExtender.SetMenuImage(this.ctmRefresh, null);
			this.ctmRefresh.Index = 5;
			this.ctmRefresh.OwnerDraw = true;
			this.ctmRefresh.Text = "Refresh";
			this.ctmRefresh.Click += new System.EventHandler(this.ctmRefresh_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(121, 28);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 326);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.scContents,
																				 this.lblComparision});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(124, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(324, 326);
			this.panel1.TabIndex = 4;
			// 
			// lblComparision
			// 
			this.lblComparision.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblComparision.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblComparision.Location = new System.Drawing.Point(0, 0);
			this.lblComparision.Name = "lblComparision";
			this.lblComparision.Size = new System.Drawing.Size(324, 16);
			this.lblComparision.TabIndex = 0;
			this.lblComparision.Text = "Database";
			// 
			// TreeViewImageList
			// 
			this.TreeViewImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.TreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MenuExtender
			// 
			this.MenuExtender.ImageList = this.MenuImageList;
			// 
			// MenuImageList
			// 
			this.MenuImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.MenuImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MenuImageList.ImageStream")));
			this.MenuImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// scContents
			// 
			this.scContents.AnchorPosition = 0;
			this.scContents.AutoCSeparator = 32;
			this.scContents.AutoCTypeSeparator = 63;
			this.scContents.CaretFore = 0;
			this.scContents.CaretLineBack = 65535;
			this.scContents.CaretPeriod = 500;
			this.scContents.CaretWidth = 1;
			this.scContents.CodePage = 65001;
			this.scContents.Configuration = null;
			this.scContents.ControlCharSymbol = 0;
			this.scContents.CurrentPos = 0;
			this.scContents.CursorType = -1;
			this.scContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scContents.DocPointer = 20352592;
			this.scContents.EdgeColour = 12632256;
			this.scContents.EdgeColumn = 0;
			this.scContents.EdgeMode = 0;
			this.scContents.EndAtLastLine = 1;
			this.scContents.EndOfLineMode = Scintilla.Enums.EndOfLine.CrLf;
			this.scContents.EOLMode = 0;
			this.scContents.HighlightGuide = 0;
			this.scContents.Indent = 0;
			this.scContents.IsAutoCGetAutoHide = true;
			this.scContents.IsAutoCGetCancelAtStart = true;
			this.scContents.IsAutoCGetChooseSingle = false;
			this.scContents.IsAutoCGetDropRestOfWord = false;
			this.scContents.IsAutoCGetIgnoreCase = false;
			this.scContents.IsBackSpaceUnIndents = false;
			this.scContents.IsBufferedDraw = true;
			this.scContents.IsCaretLineVisible = false;
			this.scContents.IsFocus = false;
			this.scContents.IsHScrollBar = true;
			this.scContents.IsIndentationGuides = false;
			this.scContents.IsMouseDownCaptures = true;
			this.scContents.IsOvertype = false;
			this.scContents.IsReadOnly = false;
			this.scContents.IsTabIndents = true;
			this.scContents.IsTwoPhaseDraw = true;
			this.scContents.IsUndoCollection = true;
			this.scContents.IsUsePalette = false;
			this.scContents.IsUseTabs = true;
			this.scContents.IsViewEOL = false;
			this.scContents.IsVScrollBar = true;
			this.scContents.LayoutCache = 1;
			this.scContents.Lexer = 0;
			this.scContents.Location = new System.Drawing.Point(0, 16);
			this.scContents.MarginLeft = 1;
			this.scContents.MarginRight = 1;
			this.scContents.ModEventMask = 3959;
			this.scContents.MouseDwellTime = 10000000;
			this.scContents.Name = "scContents";
			this.scContents.PrintColourMode = 0;
			this.scContents.PrintMagnification = 0;
			this.scContents.PrintWrapMode = 1;
			this.scContents.ScrollWidth = 2000;
			this.scContents.SearchFlags = 0;
			this.scContents.SelectionEnd = 0;
			this.scContents.SelectionMode = 0;
			this.scContents.SelectionStart = 0;
			this.scContents.Size = new System.Drawing.Size(324, 310);
			this.scContents.Status = 0;
			this.scContents.StyleBits = 5;
			this.scContents.TabIndex = 1;
			this.scContents.TabWidth = 8;
			this.scContents.TargetEnd = 0;
			this.scContents.TargetStart = 0;
			this.scContents.ViewWhitespace = Scintilla.Enums.WhiteSpace.Invisible;
			this.scContents.ViewWS = 0;
			this.scContents.WrapMode = 0;
			this.scContents.WrapStartIndent = 0;
			this.scContents.WrapVisualFlags = 0;
			this.scContents.WrapVisualFlagsLocation = 0;
			this.scContents.XOffset = 0;
			this.scContents.ZoomLevel = 0;
			// 
			// Whiz
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 370);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.trvWhiz);
			this.Controls.Add(this.TBar);
			this.Controls.Add(this.SBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.WhizMenu;
			this.Name = "Whiz";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Whiz - SQL Structure Compare";
			this.Load += new System.EventHandler(this.Whiz_Load);
			((System.ComponentModel.ISupportInitialize)(this.StatusMessage)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void mnuFileNew_Click(object sender, System.EventArgs e)
		{
			// NewDialog receives the servers and names by reference. After OK, only the two name
			// strings are read back from the dialog's fields, and the databases are looked up on
			// the servers with them.
			NewDialog dlgNew = new NewDialog(ref oSQLServer1, ref oSQLServer2, ref strDatabase1, ref strDatabase2);
			if (dlgNew.ShowDialog() == DialogResult.OK)
			{
				strDatabase1 = dlgNew.strDatabase1;
				strDatabase2 = dlgNew.strDatabase2;
				oDatabase1 = oSQLServer1.Databases.Item(strDatabase1, "");
				oDatabase2 = oSQLServer2.Databases.Item(strDatabase2, "");
				// The header label names each side as server.login.database, so that A and B in
				// the menus can be matched to a database.
				lblComparision.Text = "A = " + oSQLServer1.Name + "." + oSQLServer1.Login + "." + oDatabase1.Name + "                B = " + oSQLServer2.Name + "." + oSQLServer2.Login +"."+oDatabase2.Name;
				// Any OK rebuilds the tree. A Cancel keeps the previous comparison and its tree as
				// they were.
				FillDatabaseInformation();
			}
		}
		private void ShowProgressBar()
		{
			dlgProgress.Show();
		}
		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			About dlgAbout = new About();
			dlgAbout.ShowDialog();
		}

		private void mnuActionRefresh_Click(object sender, System.EventArgs e)
		{
			RefreshComparision();
		}


		private void mnuActionUpdateAToB_Click(object sender, System.EventArgs e)
		{
			UpdateAtoB();
		}

		private void mnuActionUpdateBToA_Click(object sender, System.EventArgs e)
		{
			UpdateBtoA();
		}

		private void TBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The toolbar raises one event for all its buttons, so the clicked button is matched
			// by reference against the two button fields. Any other button does nothing.
			if (e.Button == UpdateAToB)
				UpdateAtoB();
			else if (e.Button == UpdateBToA)
				UpdateBtoA();
		}

		private void mnuActionScriptCreateA_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectCreation(true);
		}


		private void mnuActionScriptDropA_Click(object sender, System.EventArgs e)
		{
			// GetDropScript takes no side: the statements come only from the checked nodes' paths,
			// so this handler and the Drop B handler write the same text.
			WriteScriptForObjectDrop();
		}

		private void mnuActionScriptDropB_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectDrop();
		}

		private void mnuActionScriptCreateB_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectCreation(false);
		}
		private void mnuHelpOptions_Click(object sender, System.EventArgs e)
		{
			// The dialog is preloaded with the current settings. Note the pairing: the "in A but
			// not in B" box shows clrObjectNotInB, and the "in B but not in A" box shows
			// clrObjectNotInA.
			OptionDialog dlgOptions = new OptionDialog();

			dlgOptions.pbObjInAButNotInB.BackColor = clrObjectNotInB;
			dlgOptions.pbObjInBButNotInA.BackColor = clrObjectNotInA;
			dlgOptions.pbObjDiffers.BackColor = clrObjectDiffers;
			dlgOptions.chkHideSysObjects.Checked = bHideSysObjects;
			dlgOptions.chkShowDiffOnly.Checked = bShowChangesOnly;

			// Only OK copies the values back; Cancel discards them. The existing tree keeps its
			// colours until the next fill or refresh.
			if (dlgOptions.ShowDialog() == DialogResult.OK)
			{
				clrObjectNotInB = dlgOptions.pbObjInAButNotInB.BackColor;
				clrObjectNotInA = dlgOptions.pbObjInBButNotInA.BackColor;
				clrObjectDiffers = dlgOptions.pbObjDiffers.BackColor;
				bHideSysObjects = dlgOptions.chkHideSysObjects.Checked;
				bShowChangesOnly = dlgOptions.chkShowDiffOnly.Checked; 
			}
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void ctmUpdateAtoB_Click(object sender, System.EventArgs e)
		{
			UpdateAtoB();
		}

		private void ctmUpdateBtoA_Click(object sender, System.EventArgs e)
		{
			UpdateBtoA();
		}

		private void ctmScriptCreateA_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectCreation(true);
		}

		private void ctmScriptCreateB_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectCreation(false);
		}

		private void ctmScriptDropA_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectDrop();
		}

		private void ctmScriptDropB_Click(object sender, System.EventArgs e)
		{
			WriteScriptForObjectDrop();
		}

		private void ctmRefresh_Click(object sender, System.EventArgs e)
		{
			RefreshComparision();
		}

		private void WriteScriptForObjectDrop()
		{
			// Replaces the whole text pane with drop statements for the checked objects.
			scContents.Text = GetDropScript(trvWhiz.Nodes);
		}

		/// <summary>
		/// Walks the roots and their direct object nodes only; a node two levels down, such as a
		/// table's Columns group, is skipped along with its subtree. Each checked object node adds
		/// a line break and a DROP statement built from its path. A checked root adds nothing
		/// itself, since its path has one segment, but its checked children are visited. Example:
		/// checking the views root checks every view under it, giving one DROP VIEW line per view.
		/// </summary>
		private string GetDropScript(TreeNodeCollection ChildNodes)
		{
			string strScript = "";
			foreach(TreeNode node in ChildNodes)
			{
				if (node.Parent != null && node.Parent.Parent != null)
					continue;
				if (node.Checked)
					strScript += "\r\n" + GetDropScript(node.FullPath);
				strScript += GetDropScript(node.Nodes);
			}
			return strScript;
		}

		private void WriteScriptForObjectCreation(bool IsObjectOfA)
		{
			// Uses side A's objects when IsObjectOfA is true and side B's otherwise. The text pane
			// is replaced, not appended to.
			scContents.Text = GetCreateScript(trvWhiz.Nodes, IsObjectOfA);
		}

		/// <summary>
		/// The same walk as the drop version, over roots and their direct children only. Each
		/// checked object contributes a line break plus its scripted definition, looked up by its
		/// path on the chosen side.
		/// </summary>
		private string GetCreateScript(TreeNodeCollection ChildNodes, bool IsObjectOfA)
		{
			string strScript = "";
			foreach(TreeNode node in ChildNodes)
			{
				if (node.Parent != null && node.Parent.Parent != null)
					continue;
				if (node.Checked)
					strScript += "\r\n" + GetCreateScript(node.FullPath, IsObjectOfA);
				strScript += GetCreateScript(node.Nodes, IsObjectOfA);
			}
			return strScript;
		}

		private void RefreshComparision()
		{
			// Before any comparison, as when the first New Comparison was cancelled, there is
			// nothing to read again.
			if (oDatabase1 != null)
				FillDatabaseInformation();
		}

		private void UpdateAtoB()
		{
			// For A to B, A's definitions are the source and B's the target, so the script changes
			// B to match A. UpdateBtoA swaps the roles.
			scContents.Text = GetUpdateSQLScriptForNode(trvWhiz.Nodes, true);
		}
		private void UpdateBtoA()
		{
			scContents.Text = GetUpdateSQLScriptForNode(trvWhiz.Nodes, false);
		}

		private void trvWhiz_DoubleClick(object sender, System.EventArgs e)
		{
			// An empty tree, or one with no node selected, has nothing to compare.
			if (trvWhiz.SelectedNode == null)
				return;
			DiffDialog dlgDiff = new DiffDialog();
			// Both panes get the selected node's create script, one from A and one from B. A root
			// gives empty text. Any node below an object, such as a column, resolves to the object
			// named in its second path segment, and that whole object is scripted.
			dlgDiff.scObjAContent.Text = GetCreateScript(trvWhiz.SelectedNode.FullPath, true);
			dlgDiff.scObjBContent.Text = GetCreateScript(trvWhiz.SelectedNode.FullPath, false);
			dlgDiff.ShowDialog();
		}

		private void trvWhiz_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Checking or unchecking a node applies the same state to its whole subtree, so a
			// checked root selects all its objects for scripting.
			CheckNodes(e.Node.Nodes, e.Node.Checked);
		}

		private void CheckNodes(TreeNodeCollection ChildNodes, bool IsChecked)
		{
			foreach(TreeNode node in ChildNodes)
			{
				node.Checked = IsChecked;
				CheckNodes(node.Nodes, IsChecked);
			}
		}

		private void FillDatabaseInformation()
		{
			// The progress dialog is shown on this thread, which fills the tree and has it repaint
			// at each step. Hide at the end dismisses it, so that the next fill can show it again.
			// (Shown modally on a second thread, it drew while this thread worked, which Mono's
			// Windows Forms does not survive.)
			ShowProgressBar();
			// Order matters. The roots are recreated first because each Fill method adds under the
			// root fields. FormatTreeNodes must come after all fills, since it reads the colours
			// they set.
			ClearTreeView();
			FillTableInformation(oDatabase1.Tables, oDatabase2.Tables);
			FillViewInformation(oDatabase1.Views, oDatabase2.Views);
			FillStoredProcedureInformation(oDatabase1.StoredProcedures, oDatabase2.StoredProcedures);
			FillUsersInformation(oDatabase1.Users, oDatabase2.Users);

			FormatTreeNodes();
			dlgProgress.Hide();
		}

		private void FormatTreeNodes()
		{
			// Nodes still black that contain a coloured descendant become Differs. Then, with
			// show-changes-only, every node still black is removed together with its subtree.
			// Example: the tables root holds a table coloured NotInB, so the root turns Differs
			// and stays, while a users root whose users all match stays black and is removed.
			SetIfAnyChildNodeHasDifferentColor(trvWhiz.Nodes, Color.Black);
			if (bShowChangesOnly)
				RemoveChildsHavingSameColor(trvWhiz.Nodes, Color.Black);
		}

		/// <summary>
		/// This returns true when any node in the collection, or anything below it, has a colour
		/// other than c. Every node of the collection is visited. A node still at colour c with a
		/// differing descendant is recoloured to clrObjectDiffers; a node already marked keeps its
		/// colour, so a table only in A or only in B stays so.
		/// </summary>
		private bool SetIfAnyChildNodeHasDifferentColor(TreeNodeCollection ChildNodes, Color c)
		{
			bool bDiffers = false;
			foreach(TreeNode node in ChildNodes)
			{
				// Children are processed before the node's own test, so colour rises from the
				// leaves in one pass. A changed column turns its Columns group to Differs, and
				// then its table, unless the table already carries a colour.
				if (SetIfAnyChildNodeHasDifferentColor(node.Nodes, c) && IsEqual(node.ForeColor, c))
					node.ForeColor = clrObjectDiffers;
				if (!IsEqual(node.ForeColor, c))
					bDiffers = true;
			}
			return bDiffers;
		}

		private void RemoveChildsHavingSameColor(TreeNodeCollection ChildNodes, Color c)
		{
			// A copy is walked, since removing a node from the collection being walked skips the
			// node after it.
			TreeNode[] arrNodes = new TreeNode[ChildNodes.Count];
			ChildNodes.CopyTo(arrNodes, 0);
			foreach(TreeNode node in arrNodes)
			{
				// Only black nodes are removed, and their subtree goes with them. A coloured node
				// is kept and its own children are pruned in turn, so it keeps only its coloured
				// descendants.
				if (IsEqual(node.ForeColor, c))
				{
					try
					{
						// Any exception from Remove is swallowed, and the walk continues with the
						// next node.
						node.Remove();
					}
					catch(Exception)
					{}
				}
				else 
					RemoveChildsHavingSameColor(node.Nodes, c);
			}
		}

		private void ClearTreeView()
		{
			trvWhiz.Nodes.Clear();
			// The scripting methods compare root texts with the first segment of node paths, so
			// the tables, views and procedures roots must use the FirstLevelObjectNames values.
			trvTables = trvWhiz.Nodes.Add(FirstLevelObjectNames.Tables);
			trvViews = trvWhiz.Nodes.Add(FirstLevelObjectNames.Views);
			trvStoredProcedures = trvWhiz.Nodes.Add(FirstLevelObjectNames.StoredProcedures);
			trvUsers = trvWhiz.Nodes.Add("Users");
			trvRoles = trvWhiz.Nodes.Add("Roles");
			trvRules = trvWhiz.Nodes.Add("Rules");
		}
		
		/// <summary>
		/// Works in two passes. The pass over A adds every A table with Columns, Indexes and
		/// Triggers groups. Each child is coloured NotInB when the table or the child is missing in
		/// B, or Differs when paired but unequal, and B-only children of a paired table are
		/// appended as NotInA. The pass over B adds only the tables missing from A, with all their
		/// nodes coloured NotInA. A table present on both sides is therefore added once, under its
		/// A name.
		/// </summary>
		private void FillTableInformation(SQLDMO.Tables tbls1, SQLDMO.Tables tbls2)
		{
			dlgProgress.ShowProgress(tbls1.Count, 0, "Filling Database A's Table Information");
			foreach(SQLDMO.Table oTable1 in tbls1)
			{
				
				// System tables are skipped only when the option is on; when it is off they are
				// compared like any other table.
				if (oTable1.SystemObject == true && bHideSysObjects == true)
					continue;
				dlgProgress.ShowProgress("Analyzing [" + oTable1.Name + "] Table information");
				TreeNode trvTbl = trvTables.Nodes.Add(oTable1.Name);
				SQLDMO.Table oTable2 = FindTableByName(tbls2, oTable1.Name);
				// A table missing in B is coloured here. Its group nodes are left black and become
				// Differs in FormatTreeNodes, because their children are coloured.
				if (oTable2 == null)
					trvTbl.ForeColor = clrObjectNotInB;
				TreeNode trvColumns = trvTbl.Nodes.Add("Columns");
				TreeNode trvIndexes = trvTbl.Nodes.Add("Indexes");
				TreeNode trvTriggers = trvTbl.Nodes.Add("Triggers");
				foreach(SQLDMO.Column col in oTable1.Columns)
				{
					// Column nodes show GetColProperties of the A column, so a paired but unequal
					// column shows A's properties, not B's.
					TreeNode trvSubChild = trvColumns.Nodes.Add(GetColProperties(col));
					if (oTable2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;						
						continue;
					}
					SQLDMO.Column col2 = FindColumnByName(oTable2.Columns, col.Name);
					if (col2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;
						continue;
					}
					if (!IsEqual(col, col2))
						trvSubChild.ForeColor = clrObjectDiffers;
				}
				if (oTable2 != null)
				{
					//Add the remaining columns of oTable2, 
					// These columns exist in Database 2 but not in 1
					foreach(SQLDMO.Column col in oTable2.Columns)
					{
						// A B column is added only when no A column has the same name, ignoring
						// case and surrounding spaces, so paired columns never appear twice.
						if ((FindColumnByName(oTable1.Columns, col.Name) == null))
						{
							TreeNode trvSubChild = trvColumns.Nodes.Add(GetColProperties(col));
							trvSubChild.ForeColor = clrObjectNotInA;
						}
							
					}
				}
				foreach(SQLDMO.Index ind1 in oTable1.Indexes)
				{
					TreeNode trvSubChild = trvIndexes.Nodes.Add(ind1.Name);
					if (oTable2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;
						continue;
					}
					SQLDMO.Index ind2 = FindIndexByName(oTable2.Indexes, ind1.Name);
					if (ind2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;
						continue;
					}
					if (!IsEqual(ind1, ind2))
						trvSubChild.ForeColor = clrObjectDiffers;
				}
				if (oTable2 != null)
				{
					//Add the remaining Indexes of oTable2, 
					// These indexes exist in Database 2 but not in 1
					foreach(SQLDMO.Index ind in oTable2.Indexes)
					{
						if ((FindIndexByName(oTable1.Indexes, ind.Name) == null))
						{
							TreeNode trvSubChild = trvIndexes.Nodes.Add(ind.Name);
							trvSubChild.ForeColor = clrObjectNotInA;
						}
							
					}
				}

				foreach(SQLDMO.Trigger tri1 in oTable1.Triggers)
				{
					TreeNode trvSubChild = trvTriggers.Nodes.Add(tri1.Name);
					if (oTable2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;
						continue;
					}
					SQLDMO.Trigger tri2 = FindTriggerByName(oTable2.Triggers, tri1.Name);
					if (tri2 == null)
					{
						trvSubChild.ForeColor = clrObjectNotInB;
						continue;
					}
					if (!IsEqual(tri1, tri2))
						trvSubChild.ForeColor = clrObjectDiffers;
				}
				if (oTable2 != null)
				{
					//Add the remaining triggers of oTable2, 
					// These triggers exist in Database 2 but not in 1
					foreach(SQLDMO.Trigger tri in oTable2.Triggers)
					{
						if ((FindTriggerByName(oTable1.Triggers, tri.Name) == null))
						{
							TreeNode trvSubChild = trvTriggers.Nodes.Add(tri.Name);
							trvSubChild.ForeColor = clrObjectNotInA;
						}
							
					}
				}
			}	
			//If there exists tables that are defined in Database2 but are not in Database1

			dlgProgress.ShowProgress(tbls2.Count, 0, "Filling Database B's Table Information");
			foreach(SQLDMO.Table oTable2 in tbls2)
			{
				if (oTable2.SystemObject == true && bHideSysObjects == true)
					continue;

				dlgProgress.ShowProgress("Analyzing [" + oTable2.Name + "] Table information");
				SQLDMO.Table oTable1 = FindTableByName(tbls1, oTable2.Name);
				if (oTable1 == null)
				{
					
					TreeNode trvTbl = trvTables.Nodes.Add(oTable2.Name);
					trvTbl.ForeColor = clrObjectNotInA;
					TreeNode trvColumns = trvTbl.Nodes.Add("Columns");
					TreeNode trvIndexes = trvTbl.Nodes.Add("Indexes");
					TreeNode trvTriggers = trvTbl.Nodes.Add("Triggers");
					// In this pass the group nodes are coloured directly, so they match the table
					// even when they have no children.
					trvColumns.ForeColor = trvIndexes.ForeColor = trvTriggers.ForeColor = clrObjectNotInA;
					foreach(SQLDMO.Column col in oTable2.Columns)
					{
						TreeNode trvSubChild = trvColumns.Nodes.Add(GetColProperties(col));
						trvSubChild.ForeColor = clrObjectNotInA;
					}
					foreach(SQLDMO.Index ind in oTable2.Indexes)
					{
						TreeNode trvSubChild = trvIndexes.Nodes.Add(ind.Name);
						trvSubChild.ForeColor = clrObjectNotInA;
					}
					foreach(SQLDMO.Trigger tri in oTable2.Triggers)
					{
						TreeNode trvSubChild = trvTriggers.Nodes.Add(tri.Name);
						trvSubChild.ForeColor = clrObjectNotInA;
					}
				}
			}
		}

		private string GetColProperties(SQLDMO.Column col)
		{
			if (col == null)
				return "";
			// Builds the column label. For example, a non-null key column Id of type int with
			// length 4 gives "Id int (4) NOT NULL PRIMARY KEY ", with a trailing space.
			return col.Name + " " + col.Datatype + " (" + col.Length + ") " + ((col.AllowNulls == true)?"NULL ":"NOT NULL ") + ((col.InPrimaryKey == true)?"PRIMARY KEY ":"");
		}

		/// <summary>
		/// Uses the same two-pass scheme as tables, but flat. The A pass adds one node per view,
		/// coloured NotInB, Differs, or left black. The B pass adds NotInA nodes for views found
		/// only in B.
		/// </summary>
		private void FillViewInformation(SQLDMO.Views vews1, SQLDMO.Views vews2)
		{
			dlgProgress.ShowProgress(vews1.Count, 0, "Filling Database A's view details");
			foreach(SQLDMO.View vew1 in vews1)
			{
				if (vew1.SystemObject == true && bHideSysObjects == true)
					continue;

				dlgProgress.ShowProgress("Analyzing the view - " + vew1.Name);
				SQLDMO.View vew2 = FindViewByName(vews2, vew1.Name);
				TreeNode trvChild = trvViews.Nodes.Add(vew1.Name);
				if (vew2 == null)
					trvChild.ForeColor = clrObjectNotInB;
				else if (!IsEqual(vew1, vew2))
					trvChild.ForeColor = clrObjectDiffers;
			}

			dlgProgress.ShowProgress(vews2.Count, 0, "Filling Database B's view details");
			foreach(SQLDMO.View vew2 in vews2)
			{
				if (vew2.SystemObject == true && bHideSysObjects == true)
					continue;

				dlgProgress.ShowProgress("Analyzing the view - " + vew2.Name);
				SQLDMO.View vew1 = FindViewByName(vews1, vew2.Name);
				if (vew1 == null)
				{
					TreeNode trvChild = trvViews.Nodes.Add(vew2.Name);
					trvChild.ForeColor = clrObjectNotInA;
				}
			}
		}

		/// <summary>
		/// Uses the same scheme as FillViewInformation, with the stored procedure comparison.
		/// </summary>
		private void FillStoredProcedureInformation(SQLDMO.StoredProcedures sprocs1, SQLDMO.StoredProcedures sprocs2)
		{
			dlgProgress.ShowProgress(sprocs1.Count, 0, "Filling Database A's stored procedures");
			foreach(SQLDMO.StoredProcedure sproc1 in sprocs1)
			{
				if (sproc1.SystemObject == true && bHideSysObjects == true)
					continue;

				dlgProgress.ShowProgress("Analyzing the stored procedure - " + sproc1.Name);
				SQLDMO.StoredProcedure sproc2 = FindSPByName(sprocs2, sproc1.Name);
				TreeNode trvChild = trvStoredProcedures.Nodes.Add(sproc1.Name);
				if (sproc2 == null)
					trvChild.ForeColor = clrObjectNotInB;
				else if (!IsEqual(sproc1, sproc2))
					trvChild.ForeColor = clrObjectDiffers;
			}

			dlgProgress.ShowProgress(sprocs2.Count, 0, "Filling Database B's stored procedures");
			foreach(SQLDMO.StoredProcedure sproc2 in sprocs2)
			{
				if (sproc2.SystemObject == true && bHideSysObjects == true)
					continue;

				dlgProgress.ShowProgress("Analyzing the stored procedure - " + sproc2.Name);
				SQLDMO.StoredProcedure sproc1 = FindSPByName(sprocs1, sproc2.Name);
				if (sproc1 == null)
				{
					TreeNode trvChild = trvStoredProcedures.Nodes.Add(sproc2.Name);
					trvChild.ForeColor = clrObjectNotInA;
				}
			}
		}
		
		/// <summary>
		/// Users follow the same two-pass scheme, but with no system-object filter and no progress
		/// messages.
		/// </summary>
		private void FillUsersInformation(SQLDMO.Users usrs1, SQLDMO.Users usrs2)
		{
			foreach(SQLDMO.User usr1 in usrs1)
			{
				SQLDMO.User usr2 = FindUserByName(usrs2, usr1.Name);
				TreeNode trvChild = trvUsers.Nodes.Add(usr1.Name);
				if (usr2 == null)
					trvChild.ForeColor = clrObjectNotInB;
				else if (!IsEqual(usr1, usr2))
					trvChild.ForeColor = clrObjectDiffers;
			}
			foreach(SQLDMO.User usr2 in usrs2)
			{
				SQLDMO.User usr1 = FindUserByName(usrs1, usr2.Name);
				if (usr1 == null)
				{
					TreeNode trvChild = trvUsers.Nodes.Add(usr2.Name);
					trvChild.ForeColor = clrObjectNotInA;
				}
			}
		}
		
		/// <summary>
		/// Concatenates update scripts for the checked object nodes. For each node, the first path
		/// segment selects tables, procedures or views, and the second names the object; both sides
		/// are looked up by that name and passed source first. The node's children are walked
		/// whether or not it is checked. A collection two levels down returns empty at its first
		/// node, so column, index and trigger nodes are never scripted on their own.
		/// </summary>
		private string GetUpdateSQLScriptForNode(TreeNodeCollection trvNodes, bool IsAToB)
		{
			string strSQLMerge = "";
			foreach(TreeNode node in trvNodes)
			{
				if (node.Parent != null && node.Parent.Parent != null)
					return "";
				if (node.Checked)
				{
					string strTableName = GetSelectedFirstLevelObjectName(node.FullPath, FirstLevelObjectNames.Tables);
					string strSPName = GetSelectedFirstLevelObjectName(node.FullPath, FirstLevelObjectNames.StoredProcedures);
					string strViewName = GetSelectedFirstLevelObjectName(node.FullPath, FirstLevelObjectNames.Views);

					if (strTableName.Trim() != "")
					{
						SQLDMO.Table oTbl1 = FindTableByName(oDatabase1.Tables, strTableName);
						SQLDMO.Table oTbl2 = FindTableByName(oDatabase2.Tables, strTableName);

						// Argument order sets the direction: the first table is the source whose
						// shape is written, and the second is the target that the statements
						// alter.
						if (IsAToB)
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oTbl1, oTbl2);
						else
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oTbl2, oTbl1);
					}
					if (strSPName.Trim() != "")
					{
						SQLDMO.StoredProcedure oSP1 = FindSPByName(oDatabase1.StoredProcedures, strSPName);
						SQLDMO.StoredProcedure oSP2 = FindSPByName(oDatabase2.StoredProcedures, strSPName);

						if (IsAToB)
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oSP1, oSP2);
						else
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oSP2, oSP1);
					}
					if (strViewName.Trim() != "")
					{
						SQLDMO.View oView1 = FindViewByName(oDatabase1.Views, strViewName);
						SQLDMO.View oView2 = FindViewByName(oDatabase2.Views, strViewName);

						if (IsAToB)
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oView1, oView2);
						else
							strSQLMerge = strSQLMerge + GetUpdateSQLScript(oView2, oView1);
					}

					strSQLMerge = strSQLMerge + GetUpdateSQLScriptForNode(node.Nodes, IsAToB);
				}
				else
				{
					strSQLMerge = strSQLMerge + GetUpdateSQLScriptForNode(node.Nodes, IsAToB);
				}
			}
			return strSQLMerge;
		}
		/// <summary>
		/// The same reference counts as equal; otherwise every listed property must match. Name is
		/// not compared, so columns paired by a case-insensitive name match are equal if the rest
		/// agrees.
		/// </summary>
		public bool IsEqual(SQLDMO.Column col1, SQLDMO.Column col2)
		{
			if (col1 == col2)
				return true;
			return (col1.AllowNulls == col2.AllowNulls &&
				col1.AnsiPaddingStatus == col2.AnsiPaddingStatus &&
				col1.ComputedText == col2.ComputedText &&
				col1.Datatype == col2.Datatype &&
				col1.Default == col2.Default &&
				col1.DefaultOwner == col2.DefaultOwner &&
				col1.FullTextIndex == col2.FullTextIndex &&
				col1.Identity == col2.Identity &&
				col1.IdentityIncrement == col2.IdentityIncrement &&
				col1.IdentitySeed == col2.IdentitySeed &&
				col1.InPrimaryKey == col2.InPrimaryKey &&
				col1.IsComputed == col2.IsComputed &&
				col1.IsRowGuidCol == col2.IsRowGuidCol &&
				col1.Length == col2.Length &&
				col1.NotForRepl == col2.NotForRepl &&
				col1.NumericPrecision == col2.NumericPrecision &&
				col1.NumericScale == col2.NumericScale &&
				col1.PhysicalDatatype == col2.PhysicalDatatype &&
				col1.Rule == col2.Rule &&
				col1.RuleOwner == col2.RuleOwner);
		}
		private void trvWhiz_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}

		public bool IsEqual(SQLDMO.Index ind1, SQLDMO.Index ind2)
		{
			if (ind1 == ind2)
				return true;
			// Name is compared exactly here. Two indexes that FindIndexByName paired despite a
			// case difference in their names are therefore reported as differing.
			return (ind1.FileGroup == ind2.FileGroup &&
				ind1.FillFactor == ind2.FillFactor &&
				ind1.IsFullTextKey == ind2.IsFullTextKey &&
				ind1.Name == ind2.Name &&
				ind1.NoRecompute == ind2.NoRecompute &&
				ind1.StatisticsIndex == ind2.StatisticsIndex);
		}
		public bool IsEqual(SQLDMO.Trigger tri1, SQLDMO.Trigger tri2)
		{
			if (tri1 == tri2)
				return true;
			// Name, owner and body text are compared exactly, along with the flags, so a
			// difference only in the letter case of the body counts as a difference.
			return (tri1.AnsiNullsStatus == tri2.AnsiNullsStatus &&
				tri1.Enabled == tri2.Enabled &&
				tri1.Name == tri2.Name &&
				tri1.Owner == tri2.Owner &&
				tri1.QuotedIdentifierStatus == tri2.QuotedIdentifierStatus &&
				tri1.SystemObject == tri2.SystemObject &&
				tri1.Text == tri2.Text);		
		}
		public bool IsEqual(SQLDMO.View vew1, SQLDMO.View vew2)
		{
			if (vew1 == vew2)
				return true;
			// Views compare name, owner, the quoted-identifier setting and the text.
			return (vew1.Name == vew2.Name &&
				vew1.Owner == vew2.Owner &&
				vew1.QuotedIdentifierStatus == vew2.QuotedIdentifierStatus &&
				vew1.Text == vew2.Text);
		}
		public bool IsEqual(SQLDMO.StoredProcedure sp1, SQLDMO.StoredProcedure sp2)
		{
			if (sp1 == sp2)
				return true;
			// CreateDate is not part of the comparison: the same procedure created at different
			// times is the same.
			return (sp1.AnsiNullsStatus == sp2.AnsiNullsStatus &&
				sp1.Name == sp2.Name &&
				sp1.Owner == sp2.Owner &&
				sp1.QuotedIdentifierStatus == sp2.QuotedIdentifierStatus &&
				sp1.Startup == sp2.Startup &&
				sp1.SystemObject == sp2.SystemObject &&
				sp1.Text == sp2.Text);
		}
		public bool IsEqual(SQLDMO.User usr1, SQLDMO.User usr2)
		{
			if (usr1 == usr2)
				return true;
			// Users compare group, database access, login and name.
			return (usr1.Group == usr2.Group &&
				usr1.HasDBAccess == usr2.HasDBAccess &&
				usr1.Login == usr2.Login &&
				usr1.Name == usr2.Name);
		}

		/// <summary>
		/// A linear scan that returns the first object whose name equals the given one after
		/// trimming and upper-casing both, or null when none does. Example: " orders" matches a
		/// table named Orders. The other Find methods below work the same way over their own
		/// collection types.
		/// </summary>
		private SQLDMO.Table FindTableByName(SQLDMO.Tables tblCollection, string strTableName)
		{
			foreach(SQLDMO.Table t in tblCollection)
			{
				if (strTableName.Trim().ToUpper().Equals(t.Name.Trim().ToUpper()))
					return t;
			}
			return null;
		}
		private SQLDMO.Column FindColumnByName(SQLDMO.Columns colCollection, string strColumnName)
		{
			foreach(SQLDMO.Column c in colCollection)
			{
				if (strColumnName.Trim().ToUpper().Equals(c.Name.Trim().ToUpper()))
					return c;
			}
			return null;
		}
		private SQLDMO.Index FindIndexByName(SQLDMO.Indexes indCollection, string strIndexName)
		{
			foreach(SQLDMO.Index i in indCollection)
			{
				if (strIndexName.Trim().ToUpper().Equals(i.Name.Trim().ToUpper()))
					return i;
			}
			return null;
		}
		private SQLDMO.Trigger FindTriggerByName(SQLDMO.Triggers triCollection, string strTriggerName)
		{
			foreach(SQLDMO.Trigger t in triCollection)
			{
				if (strTriggerName.Trim().ToUpper().Equals(t.Name.Trim().ToUpper()))
					return t;
			}
			return null;
		}
		private SQLDMO.View FindViewByName(SQLDMO.Views vewCollection, string strViewName)
		{
			foreach(SQLDMO.View v in vewCollection)
			{
				if (strViewName.Trim().ToUpper().Equals(v.Name.Trim().ToUpper()))
					return v;
			}
			return null;
		}
		private SQLDMO.StoredProcedure FindSPByName(SQLDMO.StoredProcedures spCollection, string strSPName)
		{
			foreach(SQLDMO.StoredProcedure sp in spCollection)
			{
				if (strSPName.Trim().ToUpper().Equals(sp.Name.Trim().ToUpper()))
					return sp;
			}
			return null;
		}
		private SQLDMO.User FindUserByName(SQLDMO.Users usrCollection, string strUserName)
		{
			foreach(SQLDMO.User usr in usrCollection)
			{
				if (strUserName.Trim().ToUpper().Equals(usr.Name.Trim().ToUpper()))
					return usr;
			}
			return null;
		}
		/// <summary>
		/// Writes the statements that turn oTable2, the target, into oTable1, the source. With only
		/// the source present, it returns the source's full create script; with only the target,
		/// DROP TABLE; with neither, "". With both, it writes ADD for source columns missing in the
		/// target, ALTER COLUMN for each paired column that differs, and DROP COLUMN for target
		/// columns missing in the source, in that order; equal tables give "". Example: source Id,
		/// Name and target Id, Age give "ALTER TABLE T\r\n\tADD Name ..." followed by "ALTER TABLE
		/// T\r\n\tDROP COLUMN Age\r\n".
		/// </summary>
		private string GetUpdateSQLScript(SQLDMO.Table oTable1, SQLDMO.Table oTable2)
		{
			string strSQLScript = "";
			string sqlAdd = "";
			string sqlAlter = "";
			string sqlDrop = "";

			bool IsFirstAdd = true;
			bool IsFirstDrop = true;

			if (oTable1 != null && oTable2 == null) // if the table does not exist simply create it
				return GetCreateScript(oTable1);
			if (oTable1 != null)
			{
				//Loop through the columns of Table1
				//If ColumnName does not exist in Table2 column collection add the column
				//to the alter script. Otherwise compare the both columns, if different gnerted an alter statement
				foreach(SQLDMO.Column col1 in oTable1.Columns)
				{
					SQLDMO.Column col2 = null;
					if (oTable2 != null)
						col2 = FindColumnByName(oTable2.Columns, col1.Name);
					// A column missing on the target side goes to the ADD list, whose entries are
					// joined with "\t,\n\t". A differing column goes to the ALTER list, each in an
					// ALTER TABLE ... ALTER COLUMN statement of its own.
					if (col2 == null)
					{
						if (!IsFirstAdd)
							sqlAdd += "\t,"+"\n\t";
						IsFirstAdd = false;
						sqlAdd = sqlAdd + GetSQLForColDifference(col1, col2);
					}
					else if (!IsEqual(col1, col2))
					{
						// Each changed column gets a statement of its own, carrying the source
						// definition. Indexes and triggers are not part of this script.
						sqlAlter += "ALTER TABLE " + oTable1.Name + "\r\n\tALTER COLUMN " + GetSQLForColDifference(col1, col2);
					}
				}
				if (oTable2 != null)
				{
					//The reverse loop here is done to non existent columns but their
					//addition is left to the alter statement
					//it will be only droped
					foreach(SQLDMO.Column col2 in oTable2.Columns)
					{
						SQLDMO.Column col1 = null;
						if (oTable1 != null)
							col1 = FindColumnByName(oTable1.Columns, col2.Name);
						if (col1 == null)
						{
							// Dropped column names are joined with ", ", so Age and Notes give
							// "Age, Notes".
							if (!IsFirstDrop)
								sqlDrop += ", ";
							IsFirstDrop = false;
							sqlDrop = sqlDrop + col2.Name;
						}
					}
				}
				// The ADD and DROP COLUMN lists, when not empty, each become an ALTER TABLE
				// statement of their own, as each changed column already is; an empty list adds
				// nothing.
				if (sqlAdd.Trim() != "")
					sqlAdd = "ALTER TABLE " + oTable1.Name + "\r\n\tADD " + sqlAdd;
				if (sqlDrop.Trim() != "")
					sqlDrop = "ALTER TABLE " + oTable1.Name + "\r\n\tDROP COLUMN " + sqlDrop + "\r\n";

				//If any of the sql statements exists then at least one of the columns
				//is different either by addition, alteration or deletion
				if (sqlAdd != "" ||
					sqlAlter != "" ||
					sqlDrop != "")
				{
					//Finally construct the sql statements
					strSQLScript = sqlAdd + sqlAlter + sqlDrop;
				}
			}//End if (oTable1 != null)
			else if (oTable2 != null) // if the table doesnot exist simply drop it
				strSQLScript = "DROP TABLE " + oTable2.Name + "\r\n";	
			return strSQLScript;
		}

		private string GetUpdateSQLScript(SQLDMO.StoredProcedure oSP1, SQLDMO.StoredProcedure oSP2)
		{
			// A null source means the procedure exists only on the target, so it is dropped. A
			// null target gets the source's script, equal procedures give "", and different ones
			// give the source script after a marker comment. Example: for a procedure only in A, B
			// to A passes (null, A's procedure) and writes DROP PROC with A's name.
			if (oSP1 == null) // If the stored procedure does not exist simply drop it
				return "\r\nDROP PROC " + oSP2.Name + "\r\n";
			if (oSP2 == null) //If the stored procedure does not exist simply add it
				return GetSQLForSP(oSP1);
			if (IsEqual(oSP1, oSP2))
				return "";
			return "/****MERGE IS NOT IMPLMENTED */\n\n\n" + GetSQLForSP(oSP1);
		}
		
		private string GetUpdateSQLScript(SQLDMO.View oView1, SQLDMO.View oView2)
		{
			// Follows the same cases as the stored procedure version: drop when only the target
			// has the view, the source script when only the source has it, "" when equal, and the
			// marked source script otherwise.
			if (oView1 == null) // If the view does not exist simply drop it
				return "\r\nDROP VIEW " + oView2.Name + "\r\n";
			if (oView2 == null) //If the view does not exist simply add it
				return GetSQLForView(oView1);
			if (IsEqual(oView1, oView2))
				return "";
			return "/****MERGE IS NOT IMPLMENTED */\n\n\n" + GetSQLForView(oView1);
		}
		
		/// <summary>
		/// A null procedure gives "". A scripting failure is shown in a message box and also yields
		/// "", so callers can concatenate the result without checks.
		/// </summary>
		private string GetSQLForSP(SQLDMO.StoredProcedure oSP)
		{
			if (oSP == null)
				return "";
			try
			{
				return oSP.Script(ScriptOptions, null, 0);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to script the object. The following error occured.\r\n" + 
				ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return "";
		}

		private string GetSQLForView(SQLDMO.View oView)
		{
			if (oView == null)
				return "";
			try
			{
				return oView.Script(ScriptOptions, null, 0);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to script the object. The following error occured.\r\n" + 
				ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return "";
		}
		/// <summary>
		/// Builds a column definition from oCol1 alone: the name, then either AS with the computed
		/// text or the type with its size, then DEFAULT, IDENTITY, ROWGUIDCOL, NULL or NOT NULL,
		/// and PRIMARY KEY, each followed by a line break and tabs. oCol2 is used only to return ""
		/// when both columns are equal.
		/// </summary>
		private string GetSQLForColDifference(SQLDMO.Column oCol1, SQLDMO.Column oCol2)
		{
			if (oCol2 != null)
				if (IsEqual(oCol1, oCol2))//If columns are really the same dont generate anything
					return "";
			string strSQL = oCol1.Name + "\r\n\t";

			if (oCol1.IsComputed) //If column is a computed column then just generate its name only
			{
				strSQL = strSQL + " AS " + oCol1.ComputedText + "\r\n\t";
			}
			else //If not computed column generate full create SQL
			{
				// Size rules: decimal and numeric get (precision,scale), so precision 10 and scale
				// 2 give decimal(10,2). Other types get (length) only when precision is 0 and
				// length is non-zero, so varchar with length 50 gives varchar(50). A type with
				// non-zero precision gets no size.
				strSQL = strSQL + oCol1.Datatype;
				//If the datatype is decimal, generate its precision and scale; other numbers
				//have no length, and a type with a length gets it
				if (oCol1.Datatype == "decimal" || oCol1.Datatype == "numeric")
					strSQL = strSQL + "(" + oCol1.NumericPrecision.ToString() + "," + oCol1.NumericScale + ")";
				else if (oCol1.NumericPrecision == 0 && oCol1.Length != 0)
					strSQL = strSQL + "(" + oCol1.Length + ")";
				strSQL = strSQL + "\r\n\t\t";
			}

			//Generate Column Default if exists
			if (oCol1.Default != null)
				if (oCol1.Default.Trim() !=  "")
					strSQL = strSQL + "DEFAULT " + oCol1.Default + "\r\n\t\t";
			

			//Generate Identity property if exists
			if (oCol1.Identity == true)
			{
				// Seed and increment come from the column; for example, seed 1 and increment 1
				// give "IDENTITY(1, 1) ".
				strSQL = strSQL + "IDENTITY(" + oCol1.IdentitySeed.ToString() + ", " + oCol1.IdentityIncrement + ") ";
				if (oCol1.NotForRepl == true)
					strSQL = strSQL + "NOT FOR REPLICATION";
				strSQL = strSQL + "\r\n\t\t";
			}
			if (oCol1.IsRowGuidCol == true)
				strSQL = strSQL + "ROWGUIDCOL \r\n\t\t";

			if (oCol1.AllowNulls == true)
				strSQL = strSQL + "NULL \r\n\t\t";
			else
				strSQL = strSQL + "NOT NULL \r\n\t\t";

			if (oCol1.InPrimaryKey == true)
				strSQL = strSQL + "PRIMARY KEY \r\n\t\t";
			return strSQL + "\r\n";
		}
		/// <summary>
		/// Splits a tree path at backslashes, the tree's default path separator. The first segment
		/// picks the object kind and the second the name, which is looked up in database A or B.
		/// One-segment paths, blank names, and roots other than tables, views and procedures give
		/// "". Deeper paths still use the second segment, so any node below a table resolves to the
		/// table.
		/// </summary>
		private string GetCreateScript(string strFullPath, bool IsObjectOfA)
		{
			string[] arrFullPath = strFullPath.Split(new char[] {'\\'});
			if (arrFullPath.Length > 1)
			{
				string	strObjName = arrFullPath[1];
				if (strObjName.Trim() == "")
					return "";
				if (arrFullPath[0] == FirstLevelObjectNames.Tables)
				{
					SQLDMO.Table oTable;
					if (IsObjectOfA)
						oTable = this.FindTableByName(oDatabase1.Tables, strObjName);
					else
						oTable = this.FindTableByName(oDatabase2.Tables, strObjName);
					// When the name has no match on that side, null reaches Script, and the
					// resulting exception takes the message-box path and returns "".
					return GetCreateScript(oTable);
				}
				else if (arrFullPath[0] == FirstLevelObjectNames.StoredProcedures)
				{
					SQLDMO.StoredProcedure oSP;
					if (IsObjectOfA)
						oSP = this.FindSPByName(oDatabase1.StoredProcedures, strObjName);
					else
						oSP = this.FindSPByName(oDatabase2.StoredProcedures, strObjName);
					return GetCreateScript(oSP);
				}
				else if (arrFullPath[0] == FirstLevelObjectNames.Views)
				{
					SQLDMO.View oView;
					if (IsObjectOfA)
						oView = this.FindViewByName(oDatabase1.Views, strObjName);
					else
						oView = this.FindViewByName(oDatabase2.Views, strObjName);
					return GetCreateScript(oView);
				}
			}
			return "";
		}
		
		private string GetCreateScript(SQLDMO.Table oTable)
		{
			try
			{
				// The table Script call takes one more argument than the view and procedure calls;
				// ScriptOptions is shared by all of them.
				return oTable.Script(ScriptOptions, null, null, 0);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to script the object. The following error occured.\r\n" + 
					ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return "";
		}

		private string GetCreateScript(SQLDMO.View oView)
		{
			try
			{
				return oView.Script(ScriptOptions, null, 0);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to script the object. The following error occured.\r\n" + 
					ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return "";
		}
		private string GetCreateScript(SQLDMO.StoredProcedure oSP)
		{
			try
			{
				return oSP.Script(ScriptOptions, null, 0);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to script the object. The following error occured.\r\n" + 
					ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return "";
		}
		/// <summary>
		/// Trims both segments and writes a bare statement with no line break; a path under the
		/// views root ending in " Sales " gives "DROP VIEW Sales". Users and other roots give "".
		/// </summary>
		private string GetDropScript(string strFullPath)
		{
			
			string[] arrFullPath = strFullPath.Split(new char[] {'\\'});
			if (arrFullPath.Length > 1)
			{
				string	strObjName = arrFullPath[1].Trim();
				string	strObjType = arrFullPath[0].Trim();
				if (strObjName == "")
					return "";
				if (strObjType == FirstLevelObjectNames.Tables)
					return "DROP TABLE " + strObjName;
				else if (strObjType == FirstLevelObjectNames.Views)
					return "DROP VIEW " + strObjName;
				else if (strObjType == FirstLevelObjectNames.StoredProcedures)
					return "DROP PROC " + strObjName;
			}
			return "";
		}
		/// <summary>
		/// Returns the trimmed second path segment when the first segment equals strObjectType
		/// exactly, and "" otherwise. The caller uses the empty result to tell which kind of object
		/// a node is.
		/// </summary>
		private string GetSelectedFirstLevelObjectName(string strFullPath, string strObjectType)
		{
			string[] arrFullPath = strFullPath.Split(new char[] {'\\'});
			if (arrFullPath.Length > 1)
			{
				if (arrFullPath[0] == strObjectType)
					return arrFullPath[1].Trim();
			}			
			return "";
		}
		/// <summary>
		/// Compares only red, green and blue, so alpha is ignored and a named colour equals an ARGB
		/// colour with the same channels. Color's own equality would tell a named colour apart from
		/// its ARGB twin.
		/// </summary>
		private bool IsEqual(Color c1, Color c2)
		{
			return (c1.R == c2.R &&
				c1.G == c2.G &&
				c1.B == c2.B);
		}
	}
}
