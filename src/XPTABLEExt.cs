/// <summary>
/// Wraps a native table pointer given as a raw handle and forwards row counts, column checks, cell
/// reads and writes, and whole-table reads and writes to NativeMethods. Every member checks the
/// pointer first: with a null pointer the row count is 0, checks and table reads or writes report
/// false, and Set and Get do nothing.
/// </summary>
public class XPTABLEExt : XPTABLE2
{
	private unsafe void* m_pTable;

	public unsafe XPTABLEExt(nint ptr)
	{
		// The handle is only stored as a pointer; nothing here frees it.
		m_pTable= (void*)ptr;
	}

	public override unsafe int GetStoredRows()
	{
		int num = 0;
		if (m_pTable != null)
		{
			num = NativeMethods.GetTableStoredRows((XPTABLE*)m_pTable);
		}
		return num;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool ReadTableData()
	{
		bool result;
		if (m_pTable != null)
		{
			// Only a zero native status counts as a successful read.
			result = NativeMethods.ReadTableData((XPTABLE*)m_pTable, false) == 0;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public override unsafe void Set(string strCol, int nRow, int val)
	{
		// A null table pointer sets nothing.
		if (m_pTable != null)
		{
			NativeMethods.SetTableData((XPTABLE*)m_pTable, strCol, nRow, val);
		}
	}

	/// <summary>
	/// Same null rule as the int overload, for float cells.
	/// </summary>
	public override unsafe void Set(string strCol, int nRow, float val)
	{
		if (m_pTable != null)
		{
			NativeMethods.SetTableData((XPTABLE*)m_pTable, strCol, nRow, val);
		}
	}

	public override unsafe void Get(string strCol, int nRow, ref int val)
	{
		// A null table pointer leaves val as it is.
		if (m_pTable != null)
		{
			NativeMethods.GetTableData((XPTABLE*)m_pTable, strCol, nRow, ref val);
		}
	}

	public override unsafe void Get(string strCol, int nRow, ref float val)
	{
		if (m_pTable != null)
		{
			// val is passed by ref, so the native call writes the cell value straight into the
			// caller's variable.
			NativeMethods.GetTableData((XPTABLE*)m_pTable, strCol, nRow, ref val);
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool IsValidColumn(string strCol)
	{
		bool result = false;
		if (m_pTable != null)
		{
			result = NativeMethods.IsValidTableColumn((XPTABLE*)m_pTable, strCol);
		}
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool WriteTableData()
	{
		bool result = false;
		if (m_pTable != null)
		{
			// As for the read, zero from the native write means success.
			result = NativeMethods.WriteTableData((XPTABLE*)m_pTable) == 0;
		}
		return result;
	}
}
