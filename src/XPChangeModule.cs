/*
 * Holds the values the wizard pages share and the GC operations they call, as virtual members
 * whose bodies here do nothing or return a fixed answer. The calibration certificate page treats
 * the "__NULL__" marker in m_strCalibrationCertDetails as "not yet read". Entering the page
 * fetches the details while the marker is present, and going Back restores the marker so the next
 * visit fetches again.
 */
using System;
using System.Collections.ObjectModel;

#region CHANGE_MODULE_EXTENSIONS

public class XPChangeModule
{
    public int m_nPageTimeoutInterval;
    public String m_strCalGasEnergyValue;
    public String m_strEnergyDeviationLimit;
    public String m_strCalcCalGasEnergyVal;
    public String m_strCalibrationCertDetails;

    public XPChangeModule()
    {
        m_nPageTimeoutInterval = 0;
        m_strCalGasEnergyValue = "";
        m_strEnergyDeviationLimit = "";
        m_strCalcCalGasEnergyVal = "";
        // Marker for details not yet read; the page compares against this exact text.
        m_strCalibrationCertDetails = "__NULL__";
    }
    virtual public void ExtractConfigAndGetGCData(String strFileName,
            String strFilePath, ref String strTemp,
            Collection<ComponentDataTbl> objCollection, ref bool bIsAutoCalMethaneEnable)
    {
    }
    virtual public bool GetGCTableData(Collection<ComponentDataTbl> objCollection, ref bool bIsAutoCalMethaneEnable)
    {
        return true;
    }
    virtual public bool RestoreConfigurationToGC(String strConfigFName, IntPtr hParentWindow)
    {
        return true;
    }
    virtual public bool ResetTimeoutDBPoint()
    {
        return true;
    }
    /// <summary>
    /// With this default and IsChangeModuleFinishedOnLOI returning false, a page timer tick shows
    /// the timeout message and closes the wizard with CMW_CM_CLOSED.
    /// </summary>
    virtual public bool IsGCTimeout()
    {
        return true;
    }
    virtual public String GetDefaultFileLocation()
    {
        return null;
    }
    virtual public void UpdateCDTTbl(Collection<ComponentDataTbl> objCollection)
    {
    }
    virtual public void GetCDTColumnMinMaxValue(String strColumn, 
            ref int nMinValue, ref int nMaxValue)
    {
    }
    virtual public void ResetChangeModuleStartDBPoint()
    {
    }
    virtual public void WriteCalorificValuesToGC()
    {
    }
    virtual public void GetCVColumnMinMaxValue(String strColumn,
                    ref double dMinValue, ref double dMaxValue)
    {
    }
    /// <summary>
    /// Returning true makes PreValidateWizardPage report the GC as locked, and makes Cancel close
    /// without a prompt.
    /// </summary>
    virtual public bool IsSecuritySwitchLocked()
    {
        return true;
    }
    virtual public void GetCalGasEnergyValues()
    {
    }
    virtual public bool IsChangeModuleFinishedOnLOI()
    {
        return false;
    }
    virtual public void GetCalGasEnergyValUnit(ref String strUnits)
    {
    }
    virtual public bool GetCalibCertificateDetails()
    {
        return false;
    }
    virtual public bool IsValidCalibrationCertDetails(String strCalibCertDetails)
    {
        return true;
    }
    /// <summary>
    /// Returning false makes the calibration certificate page treat the feature as missing: it
    /// blanks the details and makes the text box read-only.
    /// </summary>
    virtual public bool IsColumnAvailable(string strTableName, string strColName)
    {
        return false;
    }
    virtual public void GetXYCoordinatesForSpread(ref int nXCoordinates, ref int nYCoordinates)
    {
    }
    virtual public void SetAutoCalcMethaneConfig(bool bIsAutoCalcEnabled)
    {
    }
}
#endregion
