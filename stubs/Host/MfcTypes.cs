// Stand-ins for the native host program's objects that the bridges reach through pointers: the MFC
// window and dialogs, laid out for the offsets XPHelpExt uses, and the table handle XPTABLEExt holds.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 64)]
public struct CWnd
{
	[FieldOffset(32)]
	public int m_hWnd;
}

[StructLayout(LayoutKind.Explicit, Size = 256)]
public struct CDialog
{
	[FieldOffset(0)]
	public CWnd m_wnd;

	[FieldOffset(128)]
	public int m_nIDHelp;
}

[StructLayout(LayoutKind.Explicit, Size = 256)]
public struct CDialogEx
{
	[FieldOffset(0)]
	public CDialog m_dialog;
}

public struct XPTABLE
{
	// Which of the simulated analyzer's tables this handle reads and writes.
	public int m_nTable;
}
