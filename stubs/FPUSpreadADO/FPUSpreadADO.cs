// Stand-in for the constants of the third-party spreadsheet control: the members the grid pages use.
namespace FPUSpreadADO
{
	public enum OperationModeConstants
	{
		OperationModeNormal
	}

	public enum ScrollBarsConstants
	{
		ScrollBarsBoth = 3
	}

	public enum UserResizeConstants
	{
		UserResizeColumns = 1
	}

	public enum CursorStyleConstants
	{
		CursorStyleArrow
	}

	public enum SelectBlockOptionsConstants
	{
		SelectBlockOptionsBlocks
	}

	public enum TextTipConstants
	{
		TextTipOff
	}

	public enum CellTypeConstants
	{
		CellTypeEdit,
		CellTypeStaticText
	}

	public enum TypeHAlignConstants
	{
		TypeHAlignLeft,
		TypeHAlignRight
	}

	public enum BackColorStyleConstants
	{
		BackColorStyleUnderGrid
	}
}
