/*
 * Runs a four-page calibration wizard for one analog output, working on that output's row of a
 * configuration table. On load the row for AONum is read into fields, which include the current
 * zero and full adjustments and the scale end points. NewZeroAdj and NewFullAdj carry the
 * adjustments that are written when the wizard finishes. If the changed flag is still set when the
 * user cancels or closes, the adjustments read at load are written back, unless the security
 * switch is locked. A mode field selects whether values are shown in mA or engineering units.
 */
namespace XPCLR
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using SMS.Windows.Forms;

	public class AOCalWizard : WizardForm
	{
		public static float AO_MA_MIN;
		public static float AO_MA_MAX;
		public static float AO_ZEROS_MA;
		public static float AO_FULLS_MA;
		public static int AO_SWITCH_FIXED;
		private Container components;
		/// <summary>
		/// A value of 1 selects mA mode and 2 selects engineering-unit mode, as tested by GetmAMode
		/// and GetEUMode; any other value makes GetUnitString return null.
		/// </summary>
		private int m_mode;
		/// <summary>
		/// One-based output number; ReadAOColumns and WriteAOColumns use AONum - 1 as the table
		/// row.
		/// </summary>
		private int m_nAONum;
		private XPTABLE2 m_hAOConfigTable;
		private XPTABLE2 m_hAOStatusTable;
		private int m_nSwitch;
		private float m_fFixedValue;
		/// <summary>
		/// Adjustments read at load from min_ma and max_ma, exposed as OldZeroAdj and OldFullAdj
		/// and written back when a change is abandoned.
		/// </summary>
		private float m_fZeroAdj;
		private float m_fFullAdj;
		private float m_fNewZeroAdj;
		private float m_fNewFullAdj;
		/// <summary>
		/// Scale end points read from the table for ConvertEngineeringUnitTomA; WriteAOColumns does
		/// not write them.
		/// </summary>
		private float m_fZeroScale;
		private float m_fFullScale;
		/// <summary>
		/// Set through SetChanged; while it is true, cancelling or closing restores the adjustments
		/// read at load.
		/// </summary>
		private bool m_bChanged;
		private XPHelp m_hxpHelp;
		public CXPCalibrationWizard m_ptrCalibrationWizardExt;
		public AOCalWizard()
		{
			// If any step throws, the finally block disposes the partly built form before the
			// exception propagates.
			bool success = false;
			try
			{
				InitializeComponent();
				// Pages are added in step order.
				base.Controls.Add(new AOFirstPage());
				base.Controls.Add(new AOSecondPage());
				base.Controls.Add(new AOThirdPage());
				base.Controls.Add(new AOFourthPage());
				this.m_hAOConfigTable = new XPTABLE2();
				this.m_hAOStatusTable = new XPTABLE2();
				this.m_mode = 1;
				this.m_nAONum = 1;
				// This default holds until ReadAOColumns replaces it with the table's switch value
				// on load.
				this.m_nSwitch = AOCalWizard.AO_SWITCH_FIXED;
				this.m_fZeroAdj = 0f;
				this.m_fFullAdj = 0f;
				this.m_fFixedValue = 0f;
				this.m_bChanged = false;
				this.m_hxpHelp = new XPHelp();
				success = true;
			}
			finally
			{
				if (!success)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AOCalWizard));
			base.SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(566, 398);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "AOCalWizard";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Analog Output Calibration Assistant";
			this.Load += new System.EventHandler(this.AOCalWizard_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AOCalWizard_FormClosing);
			this.m_backButton.Location = new System.Drawing.Point(188, 246);
			this.m_nextButton.Location = new System.Drawing.Point(263, 246);
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			this.m_cancelButton.Location = new System.Drawing.Point(348, 246);
			this.m_finishButton.Location = new System.Drawing.Point(263, 246);
			this.m_separator.Location = new System.Drawing.Point(4, 232);
			base.ClientSize = new System.Drawing.Size(443, 281);
			base.ResumeLayout(false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetmAMode()
		{
			return this.m_mode == 1;
		}

		public void SetmAMode()
		{
			this.m_mode = 1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetEUMode()
		{
			return this.m_mode == 2;
		}

		public void SetEUMode()
		{
			this.m_mode = 2;
		}

		public XPHelp XpHelp
		{
			get
			{
				return this.m_hxpHelp;
			}
			set
			{
				this.m_hxpHelp = value;
			}
		}

		public float NewZeroAdj
		{
			get
			{
				return this.m_fNewZeroAdj;
			}
			set
			{
				this.m_fNewZeroAdj = value;
			}
		}

		public float NewFullAdj
		{
			get
			{
				return this.m_fNewFullAdj;
			}
			set
			{
				this.m_fNewFullAdj = value;
			}
		}

		public float OldZeroAdj
		{
			get
			{
				return this.m_fZeroAdj;
			}
			set
			{
				this.m_fZeroAdj = value;
			}
		}

		public float OldFullAdj
		{
			get
			{
				return this.m_fFullAdj;
			}
			set
			{
				this.m_fFullAdj = value;
			}
		}

		public XPTABLE2 AOConfigTable
		{
			get
			{
				return this.m_hAOConfigTable;
			}
			set
			{
				this.m_hAOConfigTable = value;
			}
		}

		public XPTABLE2 AOStatusTable
		{
			get
			{
				return this.m_hAOStatusTable;
			}
			set
			{
				this.m_hAOStatusTable = value;
			}
		}

		public string GetAOTitle()
		{
			string text = "Analog Output ";
			text += this.AONum;
			text += " Calibration";
			return text;
		}

		public int AONum
		{
			get
			{
				return this.m_nAONum;
			}
			set
			{
				this.m_nAONum = value;
			}
		}

		public void SetAONum(int nAONum)
		{
			this.m_nAONum = nAONum;
		}

		public void EnableCancelButton([MarshalAs(UnmanagedType.U1)] bool bEnable)
		{
			this.m_cancelButton.Enabled = bEnable;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool PreValidateWizardPage()
		{
			bool flag = true;
			// With no extension attached the check passes; a locked switch shows a message and
			// returns false.
			if (this.m_ptrCalibrationWizardExt != null && this.m_ptrCalibrationWizardExt.IsSecuritySwitchLocked())
			{
				MessageBox.Show(this, "GC is locked - Changes are not allowed", "MON2020");
				flag = false;
			}
			return flag;
		}

		public void ReadAOColumns()
		{
			// AONum 1 maps to row 0.
			int row = this.AONum - 1;
			// If the table read fails, every field keeps its previous value and only a message is
			// shown.
			if (this.AOConfigTable.ReadTableData())
			{
				this.AOConfigTable.Get("switch", row, ref this.m_nSwitch);
				this.AOConfigTable.Get("min_ma", row, ref this.m_fZeroAdj);
				this.AOConfigTable.Get("max_ma", row, ref this.m_fFullAdj);
				this.AOConfigTable.Get("fixed_value", row, ref this.m_fFixedValue);
				this.AOConfigTable.Get("zero_scale", row, ref this.m_fZeroScale);
				this.AOConfigTable.Get("full_scale", row, ref this.m_fFullScale);
			}
			else
			{
				MessageBox.Show("Error reading the Analog Output Table");
			}
		}

		public void WriteAOColumns([MarshalAs(UnmanagedType.U1)] bool bNewValue)
		{
			int row = this.AONum - 1;
			// The switch and fixed value are written on every call; bNewValue only chooses which
			// adjustment pair goes into min_ma and max_ma.
			this.AOConfigTable.Set("switch", row, this.m_nSwitch);
			if (bNewValue)
			{
				this.AOConfigTable.Set("min_ma", row, this.NewZeroAdj);
				this.AOConfigTable.Set("max_ma", row, this.NewFullAdj);
			}
			else
			{
				this.AOConfigTable.Set("min_ma", row, this.OldZeroAdj);
				this.AOConfigTable.Set("max_ma", row, this.OldFullAdj);
			}
			this.AOConfigTable.Set("fixed_value", row, this.m_fFixedValue);
			if (!this.AOConfigTable.WriteTableData())
			{
				MessageBox.Show("Error writing the Analog Output Table");
			}
		}

		public void SetChanged([MarshalAs(UnmanagedType.U1)] bool bChanged)
		{
			this.m_bChanged = bChanged;
		}

		public float ConvertEngineeringUnitTomA(float fEngineeringUnit)
		{
			float result = -1f;
			float fZeromA = 4f;
			float fFullmA = 20f;
			// Maps the engineering-unit range linearly onto 4 to 20 mA. For example, zero scale 0,
			// full scale 100 and input 50 give 50/100*16+4 = 12 mA. Equal end points would divide
			// by zero, so a message is shown and -1 is returned instead.
			if (this.m_fFullScale != this.m_fZeroScale)
			{
				result = (float)(((double)fEngineeringUnit - this.m_fZeroScale) / ((double)this.m_fFullScale - this.m_fZeroScale) * (fFullmA - fZeromA) + fZeromA);
			}
			else
			{
				MessageBox.Show("Full Scale can't be the same as Zero Scale");
			}
			return result;
		}

		public string GetUnitString()
		{
			string result = null;
			if (this.GetmAMode())
			{
				result = "mA";
			}
			else
			{
				if (this.GetEUMode())
				{
					result = "Engineering Unit";
				}
			}
			return result;
		}

		private void m_cancelButton_Click(object sender, EventArgs e)
		{
			// The load-time adjustments are restored only when something changed and the lock is
			// open; the form is cancelled either way.
			if (this.m_bChanged && this.m_ptrCalibrationWizardExt != null && !this.m_ptrCalibrationWizardExt.IsSecuritySwitchLocked())
			{
				this.WriteAOColumns(false);
			}
			base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			base.Close();
		}

		private void AOCalWizard_Load(object sender, EventArgs e)
		{
			// Reading on load fills the old adjustments and scales before any page shows them.
			this.ReadAOColumns();
		}

		private void AOCalWizard_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Uses the same condition as the cancel handler, so closing the form by other means
			// also restores the load-time values.
			if (this.m_bChanged && this.m_ptrCalibrationWizardExt != null && !this.m_ptrCalibrationWizardExt.IsSecuritySwitchLocked())
			{
				this.WriteAOColumns(false);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The owned components are disposed first, and the finally block disposes the base
			// form even if that throws.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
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

		/// <summary>
		/// Sets the shared limits once before first use; AO_SWITCH_FIXED becomes the instance
		/// constructor's default switch value.
		/// </summary>
		static AOCalWizard()
		{
			AOCalWizard.AO_SWITCH_FIXED = 2;
			AOCalWizard.AO_MA_MIN = 3.5f;
			AOCalWizard.AO_MA_MAX = 21f;
			AOCalWizard.AO_ZEROS_MA = 4f;
			AOCalWizard.AO_FULLS_MA = 20f;
		}
	}
}
