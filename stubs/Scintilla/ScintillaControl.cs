// Stand-in for the ScintillaNET editor control, which wraps a native Windows editor and can't be
// had here. A RichTextBox that keeps the editor properties the designer code sets and colours the
// keywords of the language picked out of its configuration.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Scintilla
{
	/// <summary>
	/// The stub raises this from KeyPress whenever the key was not marked handled, so any character
	/// the RichTextBox reports, control keys included, reaches CharAdded.
	/// </summary>
	public delegate void CharAddedHandler(ScintillaControl pSender, int ch);

	public class ScintillaControl : RichTextBox
	{
		private global::Scintilla.Configuration.Scintilla oConfiguration;
		private string strConfigurationLanguage;
		private HashSet<string> oKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private bool bColouring;
		private Color clrKeyword = Color.Blue;

		public event CharAddedHandler CharAdded;

		public ScintillaControl()
		{
			this.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.WordWrap = false;
		}

		/// <summary>
		/// These properties only keep the value they are given. In the real control they are passed
		/// to the native editor; here none of them changes what is drawn, and values such as
		/// CurrentPos or ZoomLevel do not follow the RichTextBox's own caret or zoom.
		/// </summary>
		public int AnchorPosition { get; set; }
		public int AutoCSeparator { get; set; }
		public int AutoCTypeSeparator { get; set; }
		public int CaretFore { get; set; }
		public int CaretLineBack { get; set; }
		public int CaretPeriod { get; set; }
		public int CaretWidth { get; set; }
		public int CodePage { get; set; }
		public int ControlCharSymbol { get; set; }
		public int CurrentPos { get; set; }
		public int CursorType { get; set; }
		public int DocPointer { get; set; }
		public int EdgeColour { get; set; }
		public int EdgeColumn { get; set; }
		public int EdgeMode { get; set; }
		public int EndAtLastLine { get; set; }
		public Enums.EndOfLine EndOfLineMode { get; set; }
		public int EOLMode { get; set; }
		public int HighlightGuide { get; set; }
		public int Indent { get; set; }
		public bool IsAutoCGetAutoHide { get; set; }
		public bool IsAutoCGetCancelAtStart { get; set; }
		public bool IsAutoCGetChooseSingle { get; set; }
		public bool IsAutoCGetDropRestOfWord { get; set; }
		public bool IsAutoCGetIgnoreCase { get; set; }
		public bool IsBackSpaceUnIndents { get; set; }
		public bool IsBufferedDraw { get; set; }
		public bool IsCaretLineVisible { get; set; }
		public bool IsFocus { get; set; }
		public bool IsHScrollBar { get; set; }
		public bool IsIndentationGuides { get; set; }
		public bool IsMouseDownCaptures { get; set; }
		public bool IsOvertype { get; set; }
		public bool IsReadOnly { get; set; }
		public bool IsTabIndents { get; set; }
		public bool IsTwoPhaseDraw { get; set; }
		public bool IsUndoCollection { get; set; }
		public bool IsUsePalette { get; set; }
		public bool IsUseTabs { get; set; }
		public bool IsViewEOL { get; set; }
		public bool IsVScrollBar { get; set; }
		public int LayoutCache { get; set; }
		public int Lexer { get; set; }
		public int MarginLeft { get; set; }
		public int MarginRight { get; set; }
		public int ModEventMask { get; set; }
		public int MouseDwellTime { get; set; }
		public int PrintColourMode { get; set; }
		public int PrintMagnification { get; set; }
		public int PrintWrapMode { get; set; }
		public int ScrollWidth { get; set; }
		public int SearchFlags { get; set; }
		public int SelectionEnd { get; set; }
		public int SelectionMode { get; set; }
		public int Status { get; set; }
		public int StyleBits { get; set; }
		public int TabWidth { get; set; }
		public int TargetEnd { get; set; }
		public int TargetStart { get; set; }
		public Enums.WhiteSpace ViewWhitespace { get; set; }
		public int ViewWS { get; set; }
		public int WrapMode { get; set; }
		public int WrapStartIndent { get; set; }
		public int WrapVisualFlags { get; set; }
		public int WrapVisualFlagsLocation { get; set; }
		public int XOffset { get; set; }
		public int ZoomLevel { get; set; }

		public global::Scintilla.Configuration.Scintilla Configuration
		{
			get { return oConfiguration; }
			set { oConfiguration = value; }
		}

		/// <summary>
		/// Picks the language out of the configuration; its keywords are coloured in all the text
		/// from now on.
		/// </summary>
		public string ConfigurationLanguage
		{
			get { return strConfigurationLanguage; }
			set
			{
				strConfigurationLanguage = value;
				oKeywords.Clear();
				if (oConfiguration == null || oConfiguration.Languages == null)
					return;
				foreach (global::Scintilla.Configuration.Language oLanguage in oConfiguration.Languages)
				{
					if (String.Compare(oLanguage.Name, value, true) != 0 || oLanguage.Keywords == null)
						continue;
					foreach (string strKeyword in oLanguage.Keywords.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
						oKeywords.Add(strKeyword);
				}
				Colourise(0, -1);
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				if (bColouring)
					Colourise(0, -1);
			}
		}

		/// <summary>
		/// Colours the keywords from start up to end; an end of -1 is the end of the text.
		/// </summary>
		public void Colourise(int start, int end)
		{
			bColouring = true;
			string strText = base.Text;
			if (end < 0 || end > strText.Length)
				end = strText.Length;
			int iSelectionStart = SelectionStart;
			int iSelectionLength = SelectionLength;
			// Colouring here works by matching whole \w+ words against the keyword set, not by the
			// editor's lexer, so Lexer and StyleBits have no effect on it.
			foreach (Match oWord in Regex.Matches(strText, @"\w+"))
			{
				if (oWord.Index < start || oWord.Index + oWord.Length > end)
					continue;
				Select(oWord.Index, oWord.Length);
				SelectionColor = oKeywords.Contains(oWord.Value) ? clrKeyword : ForeColor;
			}
			Select(iSelectionStart, iSelectionLength);
		}

		/// <summary>
		/// In this stub StyleClearAll only takes the colours off the text. The real call copies the
		/// default style onto every other style.
		/// </summary>
		public void StyleClearAll()
		{
			ClearDocumentStyle();
		}

		public void StyleResetDefault()
		{
			ClearDocumentStyle();
		}

		/// <summary>
		/// Takes the colours off the text until Colourise runs again.
		/// </summary>
		public void ClearDocumentStyle()
		{
			bColouring = false;
			int iSelectionStart = SelectionStart;
			int iSelectionLength = SelectionLength;
			SelectAll();
			SelectionColor = ForeColor;
			Select(iSelectionStart, iSelectionLength);
		}

		/// <summary>
		/// Text set before the control was shown is coloured again once it is.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (bColouring)
				Colourise(0, -1);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && CharAdded != null)
				CharAdded(this, e.KeyChar);
		}
	}
}
