/// <summary>
/// Wraps a native window handle so it can serve as an IWin32Window owner.
/// </summary>
public class CXPCMWParent : System.Windows.Forms.IWin32Window
{
	private nint m_hwnd;

	public CXPCMWParent(nint handle)
	{
		m_hwnd = handle;
	}

	public virtual nint Handle
	{
		get
		{
			return m_hwnd;
		}
	}
}
