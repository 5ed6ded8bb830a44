// Stand-in for the analyzer behind the host program: its tables and settings, held in memory. A
// write stores what was set and prints one line for each value, so a user sees what it received.
using System;
using System.Collections.Generic;
using System.IO;

public static unsafe class Analyzer
{
	private static List<AnalyzerTable> s_lstTables;

	/// <summary>
	/// Locked, it refuses changes; unlocked unless a test locks it.
	/// </summary>
	public static bool SecuritySwitchLocked;

	/// <summary>
	/// Raised when the module validation is finished on the analyzer's front panel.
	/// </summary>
	public static bool FinishedOnFrontPanel;

	public static bool AutoCalcMethane;

	/// <summary>
	/// The lower and upper limits of the columns the module validation assistant checks.
	/// </summary>
	public static Dictionary<string, double[]> Limits;

	/// <summary>
	/// The longest calibration certificate id the CDT_CV_1 table holds.
	/// </summary>
	public const int CertIdLength = 32;

	private static DateTime s_dtTimeout;

	/// <summary>
	/// Starts the analyzer with its tables and settings as they are at power-up.
	/// </summary>
	public static void PowerUp()
	{
		SecuritySwitchLocked = false;
		FinishedOnFrontPanel = false;
		AutoCalcMethane = true;
		s_dtTimeout = DateTime.MaxValue;
		Limits = new Dictionary<string, double[]>();
		Limits["calibration_conc"] = new double[] { 0, 100 };
		Limits["cal_conc_uncertainty"] = new double[] { 0, 5 };
		Limits["cal_gas_cert_cv"] = new double[] { 30, 50 };
		Limits["cv_check_allowed_dev"] = new double[] { 0, 10 };
		s_lstTables = new List<AnalyzerTable>();
		s_lstTables.Add(new AnalyzerTable("Analog Input Config", new string[] { "do_cal" },
			new object[] { 0 },
			new object[] { 0 }));
		s_lstTables.Add(new AnalyzerTable("Analog Output Config", new string[] { "switch", "min_ma", "max_ma", "fixed_value", "zero_scale", "full_scale" },
			new object[] { 0, 4f, 20f, 0f, 0f, 100f },
			new object[] { 0, 4f, 20f, 0f, -50f, 250f }));
		s_lstTables.Add(new AnalyzerTable("Analog Output Status", new string[] { "current_val" },
			new object[] { 12f },
			new object[] { 4f }));
		s_lstTables.Add(new AnalyzerTable("GC Config", new string[] { "change_module_finish", "changed_module" },
			new object[] { 0, 0 }));
		s_lstTables.Add(new AnalyzerTable("Component Data", new string[] { "component_name", "calibration_conc", "cal_conc_uncertainty", "unit" },
			new object[] { "Methane", 90f, 0.5f, "UNIT_MOLE_PCT" },
			new object[] { "Ethane", 5f, 0.05f, "UNIT_MOLE_PCT" },
			new object[] { "Propane", 2f, 0.02f, "UNIT_MOLE_PCT" },
			new object[] { "n-Butane", 1f, 0.01f, "UNIT_MOLE_PCT" },
			new object[] { "Nitrogen", 1.5f, 0.02f, "UNIT_MOLE_PCT" },
			new object[] { "Carbon Dioxide", 0.5f, 0.01f, "UNIT_MOLE_PCT" }));
		s_lstTables.Add(new AnalyzerTable("CDT_CV_1", new string[] { "cal_gas_cert_cv", "cv_check_allowed_dev", "calculated_cv", "cal_gas_cert_id" },
			new object[] { "38.5", "2", "38.42", "CERT-0001" }));
	}

	public static int TableIndex(string strName)
	{
		return s_lstTables.FindIndex(table => table.Name == strName);
	}

	public static AnalyzerTable Table(XPTABLE* pTable)
	{
		return s_lstTables[pTable->m_nTable];
	}

	public static AnalyzerTable Table(string strName)
	{
		return s_lstTables[TableIndex(strName)];
	}

	/// <summary>
	/// Restarts the inactivity timeout; one of no length never runs out.
	/// </summary>
	public static void RestartTimeout(int nSeconds)
	{
		s_dtTimeout = nSeconds > 0 ? DateTime.Now.AddSeconds(nSeconds) : DateTime.MaxValue;
		Console.WriteLine("Inactivity timeout restarted: {0} s", nSeconds);
	}

	public static bool IsTimedOut
	{
		get
		{
			return DateTime.Now > s_dtTimeout;
		}
	}

	/// <summary>
	/// Copies the configuration file, when there is one, into a new temporary folder.
	/// </summary>
	public static string ExtractConfigFile(string strFilePath)
	{
		string strFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(strFolder);
		if (File.Exists(strFilePath))
			File.Copy(strFilePath, Path.Combine(strFolder, Path.GetFileName(strFilePath)));
		Console.WriteLine("Configuration extracted to {0}", strFolder);
		return strFolder;
	}

	/// <summary>
	/// Restores a configuration file that exists and can be read.
	/// </summary>
	public static bool RestoreConfiguration(string strFilePath)
	{
		try
		{
			File.ReadAllBytes(strFilePath);
		}
		catch (Exception)
		{
			return false;
		}
		Console.WriteLine("Configuration restored from {0}", strFilePath);
		return true;
	}

	/// <summary>
	/// An output switched to fixed (2) drives its fixed value, which its status row reports.
	/// </summary>
	internal static void OnWritten(AnalyzerTable table)
	{
		if (table.Name != "Analog Output Config")
			return;
		for (int nRow = 0; nRow < table.StoredRows; nRow++)
		{
			if (Convert.ToInt32(table.Get("switch", nRow)) == 2)
				Table("Analog Output Status").Store("current_val", nRow, table.Get("fixed_value", nRow));
		}
	}
}

/// <summary>
/// One table: the rows the analyzer stores, and the values the host has set since it last read or
/// wrote them.
/// </summary>
public class AnalyzerTable
{
	private readonly List<string> m_lstColumns;
	private readonly List<object[]> m_lstRows;
	private readonly Dictionary<Tuple<int, int>, object> m_mapSetValues;

	public AnalyzerTable(string strName, string[] astrColumns, params object[][] aRows)
	{
		Name = strName;
		m_lstColumns = new List<string>(astrColumns);
		m_lstRows = new List<object[]>(aRows);
		m_mapSetValues = new Dictionary<Tuple<int, int>, object>();
	}

	public string Name { get; private set; }

	public int StoredRows
	{
		get
		{
			return m_lstRows.Count;
		}
	}

	public bool IsValidColumn(string strCol)
	{
		return m_lstColumns.Contains(strCol);
	}

	private Tuple<int, int> Cell(string strCol, int nRow)
	{
		int nCol = m_lstColumns.IndexOf(strCol);
		return nCol < 0 || nRow < 0 || nRow >= m_lstRows.Count ? null : Tuple.Create(nRow, nCol);
	}

	/// <summary>
	/// The value set and not yet written, else the stored one; null for a cell the table lacks.
	/// </summary>
	public object Get(string strCol, int nRow)
	{
		Tuple<int, int> cell = Cell(strCol, nRow);
		object value;
		if (cell == null)
			return null;
		return m_mapSetValues.TryGetValue(cell, out value) ? value : m_lstRows[nRow][cell.Item2];
	}

	public void Set(string strCol, int nRow, object value)
	{
		Tuple<int, int> cell = Cell(strCol, nRow);
		if (cell != null)
			m_mapSetValues[cell] = value;
	}

	/// <summary>
	/// Drops what was set and not written, so Get gives back the stored values.
	/// </summary>
	public void Read()
	{
		m_mapSetValues.Clear();
	}

	/// <summary>
	/// Stores what was set, printing one line for each value.
	/// </summary>
	public void Write()
	{
		foreach (KeyValuePair<Tuple<int, int>, object> setValue in m_mapSetValues)
		{
			m_lstRows[setValue.Key.Item1][setValue.Key.Item2] = setValue.Value;
			Console.WriteLine("{0}, row {1}: {2} = {3}", Name, setValue.Key.Item1, m_lstColumns[setValue.Key.Item2], setValue.Value);
		}
		m_mapSetValues.Clear();
		Analyzer.OnWritten(this);
	}

	/// <summary>
	/// What the analyzer itself records, as its status.
	/// </summary>
	internal void Store(string strCol, int nRow, object value)
	{
		Tuple<int, int> cell = Cell(strCol, nRow);
		m_lstRows[nRow][cell.Item2] = value;
	}
}
