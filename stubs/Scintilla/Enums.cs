// Stand-in for the enumerations of the ScintillaNET editor control that the designer code sets.
namespace Scintilla.Enums
{
	public enum EndOfLine
	{
		CrLf = 0,
		Cr = 1,
		Lf = 2
	}

	public enum WhiteSpace
	{
		Invisible = 0,
		VisibleAlways = 1,
		VisibleAfterIndent = 2
	}
}
