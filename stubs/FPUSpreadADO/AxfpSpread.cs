// Stand-in for the third-party spreadsheet ActiveX control of the two grid pages. Mono cannot show
// an AxHost, so this is a DataGridView with the spreadsheet's members that the pages use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FPUSpreadADO;

namespace AxFPUSpreadADO
{
	public delegate void _DSpreadEvents_EditModeEventHandler(object sender, _DSpreadEvents_EditModeEvent e);
	public delegate void _DSpreadEvents_ChangeEventHandler(object sender, _DSpreadEvents_ChangeEvent e);
	public delegate void _DSpreadEvents_LeaveCellEventHandler(object sender, _DSpreadEvents_LeaveCellEvent e);
	public delegate void _DSpreadEvents_KeyDownEventHandler(object sender, _DSpreadEvents_KeyDownEvent e);

	/// <summary>
	/// mode is 1 when a cell starts editing and 0 when it stops.
	/// </summary>
	public class _DSpreadEvents_EditModeEvent
	{
		public short mode;
	}

	public class _DSpreadEvents_ChangeEvent
	{
	}

	/// <summary>
	/// Setting cancel keeps the current cell where it is.
	/// </summary>
	public class _DSpreadEvents_LeaveCellEvent
	{
		public int newCol;
		public bool cancel;
	}

	public class _DSpreadEvents_KeyDownEvent
	{
		public short keyCode;
		public short shift;
	}

	/// <summary>
	/// Col and Row pick the cell the other members read and style: Row 0 is the column-header row,
	/// Col 0 the row-header column, Row -1 a whole column and Col -1 a whole row. Its events come
	/// from the user only, never from code setting Text.
	/// </summary>
	public class AxfpSpread : DataGridView
	{
		public event _DSpreadEvents_EditModeEventHandler EditModeEvent;
		public event _DSpreadEvents_ChangeEventHandler Change;
		public event _DSpreadEvents_LeaveCellEventHandler LeaveCell;
		public event _DSpreadEvents_KeyDownEventHandler KeyDownEvent;

		private AxHost m_axOcxStateHolder;
		private bool m_bSettingActiveCell;
		private string m_strTextBeforeEdit;

		public AxfpSpread()
		{
			m_axOcxStateHolder = new OcxStateHolder();
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
			LockBackColor = Color.Empty;
		}

		/// <summary>
		/// Keeps the designer's OcxState, as the ActiveX control would.
		/// </summary>
		private class OcxStateHolder : AxHost
		{
			public OcxStateHolder() : base("00000000-0000-0000-0000-000000000000")
			{
			}
		}

		public AxHost.State OcxState
		{
			get
			{
				return m_axOcxStateHolder.OcxState;
			}
			set
			{
				m_axOcxStateHolder.OcxState = value;
			}
		}

		public int VisibleRows { get; set; }
		public OperationModeConstants OperationMode { get; set; }
		public bool ScrollBarExtMode { get; set; }
		public bool RetainSelBlock { get; set; }
		public CursorStyleConstants CursorStyle { get; set; }
		public SelectBlockOptionsConstants SelectBlockOptions { get; set; }
		public bool EditModeReplace { get; set; }
		public BackColorStyleConstants BackColorStyle { get; set; }
		public bool Protect { get; set; }
		public int Col2 { get; set; }
		public int Row2 { get; set; }
		public bool BlockMode { get; set; }

		/// <summary>
		/// Shown behind the locked cells; Empty leaves their own color.
		/// </summary>
		public Color LockBackColor { get; set; }

		public int Col { get; set; }
		public int Row { get; set; }

		public int ActiveCol
		{
			get
			{
				return CurrentCell == null ? 0 : CurrentCell.ColumnIndex + 1;
			}
		}

		public int ActiveRow
		{
			get
			{
				return CurrentCell == null ? 0 : CurrentCell.RowIndex + 1;
			}
		}

		public int MaxRows
		{
			get
			{
				return RowCount;
			}
			set
			{
				if (ColumnCount == 0 && value > 0)
					ColumnCount = 1;
				RowCount = value;
			}
		}

		public int MaxCols
		{
			get
			{
				return ColumnCount;
			}
			set
			{
				ColumnCount = value;
			}
		}

		public int ColsFrozen
		{
			set
			{
				foreach (DataGridViewColumn column in Columns)
					column.Frozen = column.Index < value;
			}
		}

		public float FontSize
		{
			set
			{
				Font = new Font(Font.FontFamily, value);
			}
		}

		public new ScrollBarsConstants ScrollBars
		{
			set
			{
				base.ScrollBars = (System.Windows.Forms.ScrollBars)value;
			}
		}

		public UserResizeConstants UserResize
		{
			set
			{
				AllowUserToResizeColumns = (value & UserResizeConstants.UserResizeColumns) != 0;
				AllowUserToResizeRows = false;
			}
		}

		public TextTipConstants TextTip
		{
			set
			{
				ShowCellToolTips = false;
			}
		}

		public bool DisplayColHeaders
		{
			set
			{
				ColumnHeadersVisible = value;
			}
		}

		public bool DisplayRowHeaders
		{
			set
			{
				RowHeadersVisible = value;
			}
		}

		private DataGridViewCell GetCell(int nCol, int nRow)
		{
			if (nRow == 0)
				return nCol == 0 ? TopLeftHeaderCell : Columns[nCol - 1].HeaderCell;
			if (nCol == 0)
				return Rows[nRow - 1].HeaderCell;
			return Rows[nRow - 1].Cells[nCol - 1];
		}

		public new string Text
		{
			get
			{
				object value = GetCell(Col, Row).Value;
				return value == null ? "" : value.ToString();
			}
			set
			{
				GetCell(Col, Row).Value = value;
			}
		}

		/// <summary>
		/// What a style setter applies to: the block while BlockMode is on, else a whole column
		/// (Row -1), a whole row (Col -1) or the cell at Col and Row.
		/// </summary>
		private IEnumerable<object> StyleTargets()
		{
			if (BlockMode)
			{
				for (int nRow = Row; nRow <= Row2; nRow++)
					for (int nCol = Col; nCol <= Col2; nCol++)
						yield return GetCell(nCol, nRow);
			}
			else if (Row == -1)
				yield return Columns[Col - 1];
			else if (Col == -1)
				yield return Rows[Row - 1];
			else
				yield return GetCell(Col, Row);
		}

		private void SetStyle(Action<DataGridViewCellStyle> fnSet)
		{
			foreach (object target in StyleTargets())
			{
				DataGridViewCell cell = target as DataGridViewCell;
				fnSet(cell != null ? cell.Style : ((DataGridViewBand)target).DefaultCellStyle);
			}
		}

		private void SetReadOnly(bool bReadOnly)
		{
			foreach (object target in StyleTargets())
			{
				DataGridViewCell cell = target as DataGridViewCell;
				if (cell != null)
					cell.ReadOnly = bReadOnly;
				else
					((DataGridViewBand)target).ReadOnly = bReadOnly;
			}
		}

		/// <summary>
		/// A locked cell cannot be edited by the user and shows LockBackColor.
		/// </summary>
		public bool Lock
		{
			get
			{
				return GetCell(Col, Row).ReadOnly;
			}
			set
			{
				SetReadOnly(value);
			}
		}

		/// <summary>
		/// A static-text cell cannot be edited by the user.
		/// </summary>
		public CellTypeConstants CellType
		{
			set
			{
				if (value == CellTypeConstants.CellTypeStaticText)
					SetReadOnly(true);
			}
		}

		public TypeHAlignConstants TypeHAlign
		{
			set
			{
				SetStyle(style => style.Alignment = value == TypeHAlignConstants.TypeHAlignRight ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft);
			}
		}

		public new Color BackColor
		{
			set
			{
				SetStyle(style => style.BackColor = value);
			}
		}

		public new Color ForeColor
		{
			set
			{
				SetStyle(style => style.ForeColor = value);
			}
		}

		public bool FontBold
		{
			set
			{
				SetStyle(style => style.Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular));
			}
		}

		public bool ColHidden
		{
			set
			{
				Columns[Col - 1].Visible = !value;
			}
		}

		/// <summary>
		/// The width is in characters of the grid's font; column 0 is the row-header column.
		/// </summary>
		public void set_ColWidth(int nCol, double dWidth)
		{
			int nPixels = (int)(dWidth * Font.Height / 2);
			if (nCol == 0)
				RowHeadersWidth = nPixels;
			else
				Columns[nCol - 1].Width = nPixels;
		}

		/// <summary>
		/// The height is in points; row 0 is the column-header row.
		/// </summary>
		public void set_RowHeight(int nRow, double dHeight)
		{
			int nPixels = (int)(dHeight * 96 / 72);
			if (nRow == 0)
				ColumnHeadersHeight = nPixels;
			else
				Rows[nRow - 1].Height = nPixels;
		}

		public void SetActiveCell(int nCol, int nRow)
		{
			m_bSettingActiveCell = true;
			try
			{
				CurrentCell = GetCell(nCol, nRow);
			}
			finally
			{
				m_bSettingActiveCell = false;
			}
		}

		/// <summary>
		/// Blank rows go in at nRow and push the rows below down; rows pushed past MaxRows are
		/// dropped, so MaxRows stays as it was.
		/// </summary>
		public void InsertRows(int nRow, int nCount)
		{
			int nMaxRows = RowCount;
			Rows.Insert(nRow - 1, nCount);
			while (RowCount > nMaxRows)
				Rows.RemoveAt(RowCount - 1);
		}

		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
			base.OnColumnAdded(e);
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			if (Protect && !LockBackColor.IsEmpty && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
				e.CellStyle.BackColor = LockBackColor;
		}

		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			Point ptCurrent = CurrentCellAddress;
			if (LeaveCell != null && !m_bSettingActiveCell && ptCurrent.X >= 0 && columnIndex >= 0 && rowIndex >= 0 && (ptCurrent.X != columnIndex || ptCurrent.Y != rowIndex))
			{
				_DSpreadEvents_LeaveCellEvent e = new _DSpreadEvents_LeaveCellEvent();
				e.newCol = columnIndex + 1;
				LeaveCell(this, e);
				if (e.cancel)
					return false;
			}
			return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
		}

		private void RaiseEditMode(short nMode)
		{
			if (EditModeEvent != null)
			{
				_DSpreadEvents_EditModeEvent e = new _DSpreadEvents_EditModeEvent();
				e.mode = nMode;
				EditModeEvent(this, e);
			}
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			if (!e.Cancel)
			{
				m_strTextBeforeEdit = Convert.ToString(Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
				RaiseEditMode(1);
			}
		}

		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			RaiseEditMode(0);
			if (Change != null && Convert.ToString(Rows[e.RowIndex].Cells[e.ColumnIndex].Value) != m_strTextBeforeEdit)
				Change(this, new _DSpreadEvents_ChangeEvent());
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (KeyDownEvent != null)
			{
				_DSpreadEvents_KeyDownEvent eKey = new _DSpreadEvents_KeyDownEvent();
				eKey.keyCode = (short)e.KeyCode;
				eKey.shift = (short)((int)e.Modifiers >> 16);
				KeyDownEvent(this, eKey);
			}
			base.OnKeyDown(e);
		}
	}
}
