// Stand-in for the native host program's exports that 003_part calls; the tables they reach are the
// simulated analyzer's.
using System;
using System.Collections.Generic;
using System.Drawing;

public static unsafe class NativeMethods
{
	private static readonly Dictionary<int, uint> s_mapContextHelpIds = new Dictionary<int, uint>();

	private static int ScaleForScreen(int nCoordinate, bool bHorizontal)
	{
		using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
		{
			return (int)Math.Round(nCoordinate * (bHorizontal ? graphics.DpiX : graphics.DpiY) / 96);
		}
	}

	public static int ConvertXCoordinateForSpread(int nXCoordinate)
	{
		return ScaleForScreen(nXCoordinate, true);
	}

	public static int ConvertYCoordinateForSpread(int nYCoordinate)
	{
		return ScaleForScreen(nYCoordinate, false);
	}

	public static void SetWindowContextHelpId(int hWnd, uint nHelpId)
	{
		s_mapContextHelpIds[hWnd] = nHelpId;
	}

	public static int GetTableStoredRows(XPTABLE* pTable)
	{
		return Analyzer.Table(pTable).StoredRows;
	}

	/// <summary>
	/// 0 is success.
	/// </summary>
	public static int ReadTableData(XPTABLE* pTable, bool bNotify)
	{
		Analyzer.Table(pTable).Read();
		return 0;
	}

	public static void SetTableData(XPTABLE* pTable, string strCol, int nRow, int nValue)
	{
		Analyzer.Table(pTable).Set(strCol, nRow, nValue);
	}

	public static void SetTableData(XPTABLE* pTable, string strCol, int nRow, float fValue)
	{
		Analyzer.Table(pTable).Set(strCol, nRow, fValue);
	}

	public static void GetTableData(XPTABLE* pTable, string strCol, int nRow, ref int nValue)
	{
		object value = Analyzer.Table(pTable).Get(strCol, nRow);
		if (value != null)
			nValue = Convert.ToInt32(value);
	}

	public static void GetTableData(XPTABLE* pTable, string strCol, int nRow, ref float fValue)
	{
		object value = Analyzer.Table(pTable).Get(strCol, nRow);
		if (value != null)
			fValue = Convert.ToSingle(value);
	}

	public static bool IsValidTableColumn(XPTABLE* pTable, string strCol)
	{
		return Analyzer.Table(pTable).IsValidColumn(strCol);
	}

	/// <summary>
	/// 0 is success.
	/// </summary>
	public static int WriteTableData(XPTABLE* pTable)
	{
		Analyzer.Table(pTable).Write();
		return 0;
	}

	public static bool IsSecuritySwitchLocked()
	{
		return Analyzer.SecuritySwitchLocked;
	}
}
