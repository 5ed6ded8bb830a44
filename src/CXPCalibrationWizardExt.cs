/// <summary>
/// Specializes the calibration wizard so the security-switch query is answered by NativeMethods.
/// Dispose runs ReleaseManagedResources inside try/finally so base.Dispose(true) still runs if that
/// cleanup throws, while the finalizer path passes false straight to the base.
/// </summary>
public class CXPCalibrationWizardExt : CXPCalibrationWizard
{
	public CXPCalibrationWizardExt()
	{
	}

	/// <summary>
	/// The host answers for the analyzer's security switch.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsSecuritySwitchLocked()
	{
		return NativeMethods.IsSecuritySwitchLocked();
	}

	private void ReleaseManagedResources()
	{
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseManagedResources();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
