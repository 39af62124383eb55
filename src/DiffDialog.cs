/*
 * Shows two SQL-highlighted Scintilla editors side by side in a fixed-size window, with a
 * draggable splitter between them. The constructor loads one Scintilla configuration and applies
 * it to both editors, so their highlighting matches.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Whiz
{
	public class DiffDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Left-hand editor. It is public so code outside the form can set or read its text.
		/// </summary>
		public Scintilla.ScintillaControl scObjAContent;
		public Scintilla.ScintillaControl scObjBContent;
		/// <summary>
		/// Loaded once in the constructor and shared by both editors.
		/// </summary>
		private Scintilla.Configuration.Scintilla config = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DiffDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Scintilla.Configuration.ConfigurationUtility util = new Scintilla.Configuration.ConfigurationUtility(this.GetType().Module.Assembly);
			config = (Scintilla.Configuration.Scintilla)util.LoadConfiguration(typeof(Scintilla.Configuration.Scintilla), "ScintillaNET.xml");

			// This must run after InitializeComponent, which sets each editor's Configuration to
			// null and would otherwise replace this value.
			scObjAContent.Configuration = config;
			scObjAContent.ConfigurationLanguage = "SQL";

			scObjBContent.Configuration = config;
			scObjBContent.ConfigurationLanguage = "SQL";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiffDialog));
			this.panel1 = new System.Windows.Forms.Panel();
			this.scObjAContent = new Scintilla.ScintillaControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.scObjBContent = new Scintilla.ScintillaControl();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.scObjAContent);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(398, 514);
			this.panel1.TabIndex = 1;
			// 
			// scObjAContent
			// 
			this.scObjAContent.AnchorPosition = 0;
			this.scObjAContent.AutoCSeparator = 32;
			this.scObjAContent.AutoCTypeSeparator = 63;
			this.scObjAContent.CaretFore = 0;
			this.scObjAContent.CaretLineBack = 65535;
			this.scObjAContent.CaretPeriod = 500;
			this.scObjAContent.CaretWidth = 1;
			this.scObjAContent.CodePage = 0;
			this.scObjAContent.Configuration = null;
			this.scObjAContent.ControlCharSymbol = 0;
			this.scObjAContent.CurrentPos = 0;
			this.scObjAContent.CursorType = -1;
			this.scObjAContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scObjAContent.DocPointer = 303233680;
			this.scObjAContent.EdgeColour = 12632256;
			this.scObjAContent.EdgeColumn = 0;
			this.scObjAContent.EdgeMode = 0;
			this.scObjAContent.EndAtLastLine = 1;
			this.scObjAContent.EndOfLineMode = Scintilla.Enums.EndOfLine.CrLf;
			this.scObjAContent.EOLMode = 0;
			this.scObjAContent.HighlightGuide = 0;
			this.scObjAContent.Indent = 0;
			this.scObjAContent.IsAutoCGetAutoHide = true;
			this.scObjAContent.IsAutoCGetCancelAtStart = true;
			this.scObjAContent.IsAutoCGetChooseSingle = false;
			this.scObjAContent.IsAutoCGetDropRestOfWord = false;
			this.scObjAContent.IsAutoCGetIgnoreCase = false;
			this.scObjAContent.IsBackSpaceUnIndents = false;
			this.scObjAContent.IsBufferedDraw = true;
			this.scObjAContent.IsCaretLineVisible = false;
			this.scObjAContent.IsFocus = false;
			this.scObjAContent.IsHScrollBar = true;
			this.scObjAContent.IsIndentationGuides = false;
			this.scObjAContent.IsMouseDownCaptures = true;
			this.scObjAContent.IsOvertype = false;
			this.scObjAContent.IsReadOnly = false;
			this.scObjAContent.IsTabIndents = true;
			this.scObjAContent.IsTwoPhaseDraw = true;
			this.scObjAContent.IsUndoCollection = true;
			this.scObjAContent.IsUsePalette = false;
			this.scObjAContent.IsUseTabs = true;
			this.scObjAContent.IsViewEOL = false;
			this.scObjAContent.IsVScrollBar = true;
			this.scObjAContent.LayoutCache = 1;
			this.scObjAContent.Lexer = 0;
			this.scObjAContent.Location = new System.Drawing.Point(0, 0);
			this.scObjAContent.MarginLeft = 0;
			this.scObjAContent.MarginRight = 0;
			this.scObjAContent.ModEventMask = 3959;
			this.scObjAContent.MouseDwellTime = 10000000;
			this.scObjAContent.Name = "scObjAContent";
			this.scObjAContent.PrintColourMode = 0;
			this.scObjAContent.PrintMagnification = 0;
			this.scObjAContent.PrintWrapMode = 1;
			this.scObjAContent.ScrollWidth = 2000;
			this.scObjAContent.SearchFlags = 0;
			this.scObjAContent.SelectionEnd = 0;
			this.scObjAContent.SelectionMode = 0;
			this.scObjAContent.SelectionStart = 0;
			this.scObjAContent.Size = new System.Drawing.Size(398, 514);
			this.scObjAContent.Status = 0;
			this.scObjAContent.StyleBits = 5;
			this.scObjAContent.TabIndex = 0;
			this.scObjAContent.TabWidth = 8;
			this.scObjAContent.TargetEnd = 0;
			this.scObjAContent.TargetStart = 0;
			this.scObjAContent.ViewWhitespace = Scintilla.Enums.WhiteSpace.Invisible;
			this.scObjAContent.ViewWS = 0;
			this.scObjAContent.WrapMode = 0;
			this.scObjAContent.WrapStartIndent = 0;
			this.scObjAContent.WrapVisualFlags = 0;
			this.scObjAContent.WrapVisualFlagsLocation = 0;
			this.scObjAContent.XOffset = 0;
			this.scObjAContent.ZoomLevel = 0;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.splitter1.Location = new System.Drawing.Point(398, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 514);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.scObjBContent);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(403, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(454, 514);
			this.panel2.TabIndex = 3;
			// 
			// scObjBContent
			// 
			this.scObjBContent.AnchorPosition = 0;
			this.scObjBContent.AutoCSeparator = 32;
			this.scObjBContent.AutoCTypeSeparator = 63;
			this.scObjBContent.CaretFore = 0;
			this.scObjBContent.CaretLineBack = 65535;
			this.scObjBContent.CaretPeriod = 500;
			this.scObjBContent.CaretWidth = 1;
			this.scObjBContent.CodePage = 0;
			this.scObjBContent.Configuration = null;
			this.scObjBContent.ControlCharSymbol = 0;
			this.scObjBContent.CurrentPos = 0;
			this.scObjBContent.CursorType = -1;
			this.scObjBContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scObjBContent.DocPointer = 304999088;
			this.scObjBContent.EdgeColour = 12632256;
			this.scObjBContent.EdgeColumn = 0;
			this.scObjBContent.EdgeMode = 0;
			this.scObjBContent.EndAtLastLine = 1;
			this.scObjBContent.EndOfLineMode = Scintilla.Enums.EndOfLine.CrLf;
			this.scObjBContent.EOLMode = 0;
			this.scObjBContent.HighlightGuide = 0;
			this.scObjBContent.Indent = 0;
			this.scObjBContent.IsAutoCGetAutoHide = true;
			this.scObjBContent.IsAutoCGetCancelAtStart = true;
			this.scObjBContent.IsAutoCGetChooseSingle = false;
			this.scObjBContent.IsAutoCGetDropRestOfWord = false;
			this.scObjBContent.IsAutoCGetIgnoreCase = false;
			this.scObjBContent.IsBackSpaceUnIndents = false;
			this.scObjBContent.IsBufferedDraw = true;
			this.scObjBContent.IsCaretLineVisible = false;
			this.scObjBContent.IsFocus = false;
			this.scObjBContent.IsHScrollBar = true;
			this.scObjBContent.IsIndentationGuides = false;
			this.scObjBContent.IsMouseDownCaptures = true;
			this.scObjBContent.IsOvertype = false;
			this.scObjBContent.IsReadOnly = false;
			this.scObjBContent.IsTabIndents = true;
			this.scObjBContent.IsTwoPhaseDraw = true;
			this.scObjBContent.IsUndoCollection = true;
			this.scObjBContent.IsUsePalette = false;
			this.scObjBContent.IsUseTabs = true;
			this.scObjBContent.IsViewEOL = false;
			this.scObjBContent.IsVScrollBar = true;
			this.scObjBContent.LayoutCache = 1;
			this.scObjBContent.Lexer = 0;
			this.scObjBContent.Location = new System.Drawing.Point(0, 0);
			this.scObjBContent.MarginLeft = 0;
			this.scObjBContent.MarginRight = 0;
			this.scObjBContent.ModEventMask = 3959;
			this.scObjBContent.MouseDwellTime = 10000000;
			this.scObjBContent.Name = "scObjBContent";
			this.scObjBContent.PrintColourMode = 0;
			this.scObjBContent.PrintMagnification = 0;
			this.scObjBContent.PrintWrapMode = 1;
			this.scObjBContent.ScrollWidth = 2000;
			this.scObjBContent.SearchFlags = 0;
			this.scObjBContent.SelectionEnd = 0;
			this.scObjBContent.SelectionMode = 0;
			this.scObjBContent.SelectionStart = 0;
			this.scObjBContent.Size = new System.Drawing.Size(454, 514);
			this.scObjBContent.Status = 0;
			this.scObjBContent.StyleBits = 5;
			this.scObjBContent.TabIndex = 0;
			this.scObjBContent.TabWidth = 8;
			this.scObjBContent.TargetEnd = 0;
			this.scObjBContent.TargetStart = 0;
			this.scObjBContent.ViewWhitespace = Scintilla.Enums.WhiteSpace.Invisible;
			this.scObjBContent.ViewWS = 0;
			this.scObjBContent.WrapMode = 0;
			this.scObjBContent.WrapStartIndent = 0;
			this.scObjBContent.WrapVisualFlags = 0;
			this.scObjBContent.WrapVisualFlagsLocation = 0;
			this.scObjBContent.XOffset = 0;
			this.scObjBContent.ZoomLevel = 0;
			// 
			// DiffDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(857, 514);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiffDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Diff";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void grpObjA_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
