/// <summary>
/// Implements the change-module operations by handing each one to NativeMethods, turning native
/// integer statuses into booleans where zero means success. Component data flows both ways:
/// ExtractConfigAndGetGCData extracts the configuration file and then fills ComponentDataTbl rows
/// through GetGCTableData, and UpdateCDTTbl sends edited rows back. Energy values and certificate
/// details travel through the inherited m_str fields, which GetCalGasEnergyValues and
/// GetCalibCertificateDetails fill and WriteCalorificValuesToGC sends.
/// </summary>
public class XPChangeModuleExt : XPChangeModule
{
	public XPChangeModuleExt()
	{
	}

	/// <summary>
	/// Both arguments are inputs and outputs: each axis is converted on its own, and the converted
	/// value replaces the one passed in.
	/// </summary>
	public override void GetXYCoordinatesForSpread(ref int nXCoordinates, ref int nYCoordinates)
	{
		nXCoordinates = NativeMethods.ConvertXCoordinateForSpread(nXCoordinates);
		nYCoordinates = NativeMethods.ConvertYCoordinateForSpread(nYCoordinates);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsSecuritySwitchLocked()
	{
		return NativeMethods.IsSecuritySwitchLocked();
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsGCTimeout()
	{
		return NativeMethods.IsGCTimeout();
	}

	/// <summary>
	/// Restarts the analyzer's inactivity timeout, m_nPageTimeoutInterval seconds long.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool ResetTimeoutDBPoint()
	{
		// Any nonzero status from the native reset is reported as false.
		return NativeMethods.ResetTimeoutDBPoint(m_nPageTimeoutInterval) == 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsChangeModuleFinishedOnLOI()
	{
		return NativeMethods.IsChangeModuleFinishedOnLOI();
	}

	public override void ResetChangeModuleStartDBPoint()
	{
		NativeMethods.ResetChangeModuleStartDBPoint();
	}

	public override System.String GetDefaultFileLocation()
	{
		return NativeMethods.GetDefaultFileLocation();
	}

	/// <summary>
	/// strTemp receives the temporary folder the configuration file is extracted to; the pages
	/// delete it.
	/// </summary>
	public override void ExtractConfigAndGetGCData(System.String strFileName, System.String strFilePath, ref System.String strTemp,
		System.Collections.ObjectModel.Collection<ComponentDataTbl> objCollection, ref bool bIsAutoCalMethaneEnable)
	{
		// strTemp is assigned before the component table is read, so the caller has the folder
		// path to delete once this returns.
		strTemp = NativeMethods.ExtractConfigFile(strFileName, strFilePath);
		GetGCTableData(objCollection, ref bIsAutoCalMethaneEnable);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool GetGCTableData(System.Collections.ObjectModel.Collection<ComponentDataTbl> objCollection, ref bool bIsAutoCalMethaneEnable)
	{
		// The count is read once; with zero components no rows are added, but the methane flag is
		// still read. Rows are appended, not replaced, so a collection passed in with entries
		// keeps them.
		int nComponents = NativeMethods.GetComponentCount();
		for (int nComponent = 0; nComponent < nComponents; nComponent++)
		{
			ComponentDataTbl cdTbl = new ComponentDataTbl();
			// Each new row is filled in place through ref arguments for the component at index
			// nComponent, including its unit.
			NativeMethods.GetComponentData(nComponent, ref cdTbl.strComponentName, ref cdTbl.fCalibConc, ref cdTbl.fCalibConcUncertainty, ref cdTbl.strCalibConcUnit);
			objCollection.Add(cdTbl);
		}
		bIsAutoCalMethaneEnable = NativeMethods.IsAutoCalcMethaneEnabled();
		return true;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool RestoreConfigurationToGC(System.String strConfigFName, nint hParentWindow)
	{
		// Zero from the native restore means success.
		return NativeMethods.RestoreConfiguration(strConfigFName, hParentWindow) == 0;
	}

	public override void UpdateCDTTbl(System.Collections.ObjectModel.Collection<ComponentDataTbl> objCollection)
	{
		// Only name, concentration and uncertainty are sent for each row; the unit string read in
		// GetGCTableData is not written back.
		foreach (ComponentDataTbl cdTbl in objCollection)
		{
			NativeMethods.SetComponentData(cdTbl.strComponentName, cdTbl.fCalibConc, cdTbl.fCalibConcUncertainty);
		}
	}

	public override void GetCDTColumnMinMaxValue(System.String strColumn, ref int nMinValue, ref int nMaxValue)
	{
		// Both limits are written by the native call through ref; the CV variant below does the
		// same with doubles.
		NativeMethods.GetCDTColumnMinMaxValue(strColumn, ref nMinValue, ref nMaxValue);
	}

	public override void GetCVColumnMinMaxValue(System.String strColumn, ref double dMinValue, ref double dMaxValue)
	{
		NativeMethods.GetCVColumnMinMaxValue(strColumn, ref dMinValue, ref dMaxValue);
	}

	public override void GetCalGasEnergyValues()
	{
		// Fills the three energy fields by ref; they keep these values until
		// WriteCalorificValuesToGC sends them.
		NativeMethods.GetCalGasEnergyValues(ref m_strCalGasEnergyValue, ref m_strEnergyDeviationLimit, ref m_strCalcCalGasEnergyVal);
	}

	public override void GetCalGasEnergyValUnit(ref System.String strUnits)
	{
		strUnits = NativeMethods.GetCalGasEnergyValUnit();
	}

	/// <summary>
	/// Sends the energy values and the certificate details the pages left in the m_str fields.
	/// </summary>
	public override void WriteCalorificValuesToGC()
	{
		// If GetCalGasEnergyValues or GetCalibCertificateDetails has not run, whatever values the
		// fields hold are sent.
		NativeMethods.WriteCalorificValues(m_strCalGasEnergyValue, m_strEnergyDeviationLimit, m_strCalcCalGasEnergyVal, m_strCalibrationCertDetails);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool GetCalibCertificateDetails()
	{
		// The certificate field is filled through ref; only a zero status gives true.
		return NativeMethods.GetCalibCertificateDetails(ref m_strCalibrationCertDetails) == 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsValidCalibrationCertDetails(System.String strCalibCertDetails)
	{
		return NativeMethods.IsValidCalibrationCertDetails(strCalibCertDetails);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool IsColumnAvailable(string strTableName, string strColName)
	{
		return NativeMethods.IsColumnAvailable(strTableName, strColName);
	}

	public override void SetAutoCalcMethaneConfig([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsAutoCalcEnabled)
	{
		NativeMethods.SetAutoCalcMethaneConfig(bIsAutoCalcEnabled);
	}
}
