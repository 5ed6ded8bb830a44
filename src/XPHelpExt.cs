/// <summary>
/// Applies help context IDs to the target its constructor received: a dialog, through its m_nIDHelp
/// field, or a main window, through its handle.
/// </summary>
internal class XPHelpExt : XPHelp
{
	private unsafe CDialogEx* m_pDialog;

	private unsafe CWnd* m_pMainWindow;

	public unsafe XPHelpExt(CWnd* pMainWindow)
	{
		m_pDialog = null;
		m_pMainWindow = pMainWindow;
	}

	public unsafe XPHelpExt(CDialogEx* pDialog)
	{
		m_pMainWindow = null;
		m_pDialog = pDialog;
	}

	protected override unsafe void SetHelpID(int nHelpID)
	{
		if (m_pDialog != null)
		{
			((CDialog*)m_pDialog)->m_nIDHelp = nHelpID;
			return;
		}
		if (m_pMainWindow != null)
		{
			NativeMethods.SetWindowContextHelpId(m_pMainWindow->m_hWnd, (uint)nHelpID);
			return;
		}
		// Reached only if the pointer passed to the constructor was null.
		System.Diagnostics.Debug.Assert(false);
	}
}
