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
}
