using System;

#region CALIBRATION_WIZARD_EXTENSIONS

/// <summary>
/// Base extension of the calibration assistants; they call it through m_ptrCalibrationWizardExt,
/// so this default decides their behavior unless a derived type overrides it.
/// </summary>
public class CXPCalibrationWizard : IDisposable
{
    public CXPCalibrationWizard()
    {
    }
    /// <summary>
    /// Defaults to true, as XPChangeModule's does, so every step is refused unless overridden.
    /// </summary>
    virtual public bool IsSecuritySwitchLocked()
    {
        return true;
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    virtual protected void Dispose(bool disposing)
    {
    }
}
#endregion
