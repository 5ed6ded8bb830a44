// Stand-in for the analyzer behind the host program: its tables and settings, held in memory. A
// write stores what was set and prints one line for each value, so a user sees what it received.
using System;
using System.Collections.Generic;

public static unsafe class Analyzer
{
	private static List<AnalyzerTable> s_lstTables;

	/// <summary>
	/// Locked, it refuses changes; unlocked unless a test locks it.
	/// </summary>
	public static bool SecuritySwitchLocked;

	/// <summary>
	/// Starts the analyzer with its tables and settings as they are at power-up.
	/// </summary>
	public static void PowerUp()
	{
		SecuritySwitchLocked = false;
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
