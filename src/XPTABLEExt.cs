public class XPTABLEExt : XPTABLE2
{
	private unsafe void* m_pTable;

	public unsafe XPTABLEExt(nint ptr)
	{
		m_pTable= (void*)ptr;
	}

	public override unsafe int GetStoredRows()
	{
		int num = 0;
		// A null table pointer yields zero rows rather than a native call.
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			num = NativeMethods.GetTableStoredRows(ptr);
		}
		return num;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool ReadTableData()
	{
		bool result;
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			// A zero return from the native read means success; any nonzero value is reported as
			// failure.
			int num = NativeMethods.ReadTableData(ptr, false);

			if (num != 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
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
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			NativeMethods.SetTableData(ptr, strCol, nRow, val);
		}
	}

	public override unsafe void Set(string strCol, int nRow, float val)
	{
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			NativeMethods.SetTableData(ptr, strCol, nRow, val);
		}
	}

	public override unsafe void Get(string strCol, int nRow, ref int val)
	{
		// A null table pointer leaves val as it is.
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			NativeMethods.GetTableData(ptr, strCol, nRow, ref val);
		}
	}

	public override unsafe void Get(string strCol, int nRow, ref float val)
	{
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			NativeMethods.GetTableData(ptr, strCol, nRow, ref val);
		}
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool IsValidColumn(string strCol)
	{
		bool result = false;
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			result = NativeMethods.IsValidTableColumn(ptr, strCol);
		}
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override unsafe bool WriteTableData()
	{
		bool result = false;
		if (m_pTable != null)
		{
			XPTABLE* ptr = (XPTABLE*)m_pTable;
			// As for the read, zero from the native write means success.
			result = NativeMethods.WriteTableData(ptr) == 0;
		}
		return result;
	}
}
