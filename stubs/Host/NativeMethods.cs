// Stand-in for the native host program's exports that the bridges call; the tables they reach are the
// simulated analyzer's.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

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

	public static uint GetWindowContextHelpId(int hWnd)
	{
		uint nHelpId;
		s_mapContextHelpIds.TryGetValue(hWnd, out nHelpId);
		return nHelpId;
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

	public static bool IsGCTimeout()
	{
		return Analyzer.IsTimedOut;
	}

	/// <summary>
	/// 0 is success.
	/// </summary>
	public static int ResetTimeoutDBPoint(int nSeconds)
	{
		Analyzer.RestartTimeout(nSeconds);
		return 0;
	}

	public static bool IsChangeModuleFinishedOnLOI()
	{
		return Analyzer.FinishedOnFrontPanel;
	}

	public static void ResetChangeModuleStartDBPoint()
	{
		Console.WriteLine("Change module start point reset");
	}

	public static string GetDefaultFileLocation()
	{
		return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
	}

	/// <summary>
	/// The temporary folder the configuration file is extracted to.
	/// </summary>
	public static string ExtractConfigFile(string strFileName, string strFilePath)
	{
		return Analyzer.ExtractConfigFile(strFilePath);
	}

	/// <summary>
	/// 0 is success.
	/// </summary>
	public static int RestoreConfiguration(string strFilePath, IntPtr hParentWindow)
	{
		return Analyzer.RestoreConfiguration(strFilePath) ? 0 : 1;
	}

	public static int GetComponentCount()
	{
		return Analyzer.Table("Component Data").StoredRows;
	}

	public static void GetComponentData(int nComponent, ref string strName, ref float fCalibConc, ref float fUncertainty, ref string strUnit)
	{
		AnalyzerTable table = Analyzer.Table("Component Data");
		strName = (string)table.Get("component_name", nComponent);
		fCalibConc = Convert.ToSingle(table.Get("calibration_conc", nComponent));
		fUncertainty = Convert.ToSingle(table.Get("cal_conc_uncertainty", nComponent));
		strUnit = (string)table.Get("unit", nComponent);
	}

	public static void SetComponentData(string strName, float fCalibConc, float fUncertainty)
	{
		AnalyzerTable table = Analyzer.Table("Component Data");
		for (int nRow = 0; nRow < table.StoredRows; nRow++)
		{
			if ((string)table.Get("component_name", nRow) == strName)
			{
				table.Set("calibration_conc", nRow, fCalibConc);
				table.Set("cal_conc_uncertainty", nRow, fUncertainty);
			}
		}
		table.Write();
	}

	public static bool IsAutoCalcMethaneEnabled()
	{
		return Analyzer.AutoCalcMethane;
	}

	public static void SetAutoCalcMethaneConfig(bool bEnabled)
	{
		Analyzer.AutoCalcMethane = bEnabled;
		Console.WriteLine("Auto-calculate methane = {0}", bEnabled);
	}

	/// <summary>
	/// Leaves the limits as they are for a column that has none.
	/// </summary>
	public static void GetCDTColumnMinMaxValue(string strColumn, ref int nMinValue, ref int nMaxValue)
	{
		double[] adLimits;
		if (Analyzer.Limits.TryGetValue(strColumn, out adLimits))
		{
			nMinValue = (int)adLimits[0];
			nMaxValue = (int)adLimits[1];
		}
	}

	public static void GetCVColumnMinMaxValue(string strColumn, ref double dMinValue, ref double dMaxValue)
	{
		double[] adLimits;
		if (Analyzer.Limits.TryGetValue(strColumn, out adLimits))
		{
			dMinValue = adLimits[0];
			dMaxValue = adLimits[1];
		}
	}

	public static void GetCalGasEnergyValues(ref string strEnergyValue, ref string strDeviationLimit, ref string strCalculatedValue)
	{
		AnalyzerTable table = Analyzer.Table("CDT_CV_1");
		strEnergyValue = (string)table.Get("cal_gas_cert_cv", 0);
		strDeviationLimit = (string)table.Get("cv_check_allowed_dev", 0);
		strCalculatedValue = (string)table.Get("calculated_cv", 0);
	}

	public static string GetCalGasEnergyValUnit()
	{
		return "MJ/m3";
	}

	public static void WriteCalorificValues(string strEnergyValue, string strDeviationLimit, string strCalculatedValue, string strCertDetails)
	{
		AnalyzerTable table = Analyzer.Table("CDT_CV_1");
		table.Set("cal_gas_cert_cv", 0, strEnergyValue);
		table.Set("cv_check_allowed_dev", 0, strDeviationLimit);
		table.Set("calculated_cv", 0, strCalculatedValue);
		table.Set("cal_gas_cert_id", 0, strCertDetails);
		table.Write();
	}

	/// <summary>
	/// 0 is success.
	/// </summary>
	public static int GetCalibCertificateDetails(ref string strCertDetails)
	{
		strCertDetails = (string)Analyzer.Table("CDT_CV_1").Get("cal_gas_cert_id", 0);
		return 0;
	}

	/// <summary>
	/// Details longer than the certificate id column holds are refused, with the host's message.
	/// </summary>
	public static bool IsValidCalibrationCertDetails(string strCertDetails)
	{
		if (strCertDetails.Length <= Analyzer.CertIdLength)
			return true;
		MessageBox.Show("Calibration certificate details can hold at most " + Analyzer.CertIdLength + " characters");
		return false;
	}

	public static bool IsColumnAvailable(string strTableName, string strColName)
	{
		return Analyzer.TableIndex(strTableName) >= 0 && Analyzer.Table(strTableName).IsValidColumn(strColName);
	}
}
