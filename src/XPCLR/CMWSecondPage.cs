/*
 * Shows the calibration concentration and uncertainty of each component in a four-column spread
 * grid, lets the user edit them, and writes them back into the wizard's shared m_Collection. On
 * activation, the page rebuilds the grid and fills it from m_Collection. It loads that collection
 * through m_ptrChangeModuleExt first if it is still empty, then positions the grid and starts a
 * one-second timer. Each cell change reruns the methane balance (when the checkbox is on) and the
 * total-concentration box. On Next, columns 2 and 3 are validated, the grid is stored, the temp
 * folder is deleted and, for module change or validate, the configuration is restored to the GC
 * once before component values and the auto-calc flag are written. Leaving the page by any route
 * stops the timer.
 */
using System;
using SMS.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FPUSpreadADO;
using AxFPUSpreadADO;

namespace XPCLR
{
	public partial class CMWSecondPage : WizardPage
	{

		/// <summary>
		/// White band at the top that holds the step subtitle and the page title.
		/// </summary>
		protected Panel m_headerPanel;
		
		protected Label m_titleLabel;
		
		protected Label m_subtitleLabel;
		
		/// <summary>
		/// Checked by default; its Click handler copies the state into the wizard's
		/// m_bIsAutoCalcMethaneEnabled, and OnSetActive sets the checkbox back from that flag.
		/// </summary>
		protected CheckBox m_chkMethaneConc;
		
		/// <summary>
		/// Column 4 (unit) is hidden by InitSpreadSheet but is still read by the total calculation
		/// and by StoreCDTSubsetData.
		/// </summary>
		protected AxfpSpread m_Spread;
		
		/// <summary>
		/// Enabled with a 1000 ms interval only while the page is active; each tick polls for
		/// finish or timeout through OnPageTimeout.
		/// </summary>
		protected Timer pageTimer;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		
		private Label m_lblTotalConcentration;
		
		/// <summary>
		/// Read-only; shows the rounded sum of column 2 with a percent sign, or is left empty when
		/// a row's unit reads UNIT_MG_M3.
		/// </summary>
		private TextBox m_edTotalConcentration;
		
		/// <summary>
		/// Last edit mode reported by the grid's EditModeEvent; nothing in this class reads it.
		/// </summary>
		private short m_sEditMode;
		
		/// <summary>
		/// Designer location of the grid, captured once in the constructor and passed on each
		/// activation as the starting values for GetXYCoordinatesForSpread.
		/// </summary>
		private int m_nSpreadXCoOrdinates;
		
		private int m_nSpreadYCoOrdinates;

		public CMWSecondPage()
		{
			// bFlag stays false if any step throws, so the finally block disposes the partly built
			// page before the exception leaves the constructor.
			bool bFlag = false;
			try
			{
				InitializeComponent();
				m_sEditMode = 0;
				m_Spread.FontSize = 8.25f;
				Point LocationOfSpread = m_Spread.Location;
				m_nSpreadXCoOrdinates = LocationOfSpread.X;
				m_nSpreadYCoOrdinates = LocationOfSpread.Y;
				bFlag = true;
			}
			
			finally
			{
				if (!bFlag)
				{
					base.Dispose(true);
				}
			}
		}
		
		#region Component Designer generated code

		/// <summary>
		/// Frees the designer container, which owns pageTimer; called only from Dispose(true).
		/// </summary>
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		
		/// <summary>
		/// The grid gets only its location, size and saved OcxState here; its columns, headers and
		/// row count are set at run time by InitSpreadSheet.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;
			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(CMWSecondPage));
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.m_chkMethaneConc = new System.Windows.Forms.CheckBox();
			this.m_Spread = new AxFPUSpreadADO.AxfpSpread();
			this.pageTimer = new System.Windows.Forms.Timer(this.components);
			this.m_lblTotalConcentration = new System.Windows.Forms.Label();
			this.m_edTotalConcentration = new System.Windows.Forms.TextBox();
			this.m_headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_Spread)).BeginInit();
			this.SuspendLayout();
			//
			//m_headerPanel
			//
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Controls.Add(this.m_titleLabel);
			this.m_headerPanel.Controls.Add(this.m_subtitleLabel);
			this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(520, 59);
			this.m_headerPanel.TabIndex = 7;
			//
			//m_titleLabel
			//
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.m_titleLabel.Location = new System.Drawing.Point(13, 30);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(506, 20);
			this.m_titleLabel.TabIndex = 7;
			this.m_titleLabel.Text = "Enter Calibration Concentrations from Calibration Cylinder Composition Ticket";
			//
			//m_subtitleLabel
			//
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(13, 10);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.TabIndex = 6;
			this.m_subtitleLabel.Text = "Step 2 of 5";
			//
			//m_chkMethaneConc
			//
			this.m_chkMethaneConc.AutoSize = true;
			this.m_chkMethaneConc.Checked = true;
			this.m_chkMethaneConc.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chkMethaneConc.Location = new System.Drawing.Point(15, 294);
			this.m_chkMethaneConc.Name = "m_chkMethaneConc";
			this.m_chkMethaneConc.Size = new System.Drawing.Size(139, 17);
			this.m_chkMethaneConc.TabIndex = 9;
			this.m_chkMethaneConc.Text = "&Auto-calculate Methane";
			this.m_chkMethaneConc.UseVisualStyleBackColor = true;
			this.m_chkMethaneConc.Click += new System.EventHandler(this.OnChkAutoCalculateMethaneConc);
			//
			//m_Spread
			//
			this.m_Spread.Location = new System.Drawing.Point(16, 98);
			this.m_Spread.Name = "m_Spread";
			this.m_Spread.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_Spread.OcxState")));
			this.m_Spread.Size = new System.Drawing.Size(458, 186);
			this.m_Spread.TabIndex = 8;
			this.m_Spread.EditModeEvent += new AxFPUSpreadADO._DSpreadEvents_EditModeEventHandler(this.OnEditModeEvent);
			this.m_Spread.Change += new AxFPUSpreadADO._DSpreadEvents_ChangeEventHandler(this.OnChangeEvent);
			this.m_Spread.KeyDownEvent += new AxFPUSpreadADO._DSpreadEvents_KeyDownEventHandler(this.OnKeyDownEvent);
			//
			//pageTimer
			//
			this.pageTimer.Tick += new System.EventHandler(this.OnTimerEvent);
			//
			//m_lblTotalConcentration
			//
			this.m_lblTotalConcentration.AutoSize = true;
			this.m_lblTotalConcentration.Location = new System.Drawing.Point(14, 72);
			this.m_lblTotalConcentration.Name = "m_lblTotalConcentration";
			this.m_lblTotalConcentration.Size = new System.Drawing.Size(100, 13);
			this.m_lblTotalConcentration.TabIndex = 10;
			this.m_lblTotalConcentration.Text = "Total Concentration";
			//
			//m_edTotalConcentration
			//
			this.m_edTotalConcentration.Location = new System.Drawing.Point(120, 69);
			this.m_edTotalConcentration.Name = "m_edTotalConcentration";
			this.m_edTotalConcentration.ReadOnly = true;
			this.m_edTotalConcentration.Size = new System.Drawing.Size(100, 20);
			this.m_edTotalConcentration.TabIndex = 11;
			//
			//CMWSecondPage
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_edTotalConcentration);
			this.Controls.Add(this.m_lblTotalConcentration);
			this.Controls.Add(this.m_Spread);
			this.Controls.Add(this.m_headerPanel);
			this.Controls.Add(this.m_chkMethaneConc);
			this.Name = "CMWSecondPage";
			this.Size = new System.Drawing.Size(529, 329);
			this.m_headerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_Spread)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		/// <summary>
		/// Returns null to stay on the page and "" to move on. It stays when pre-validation fails,
		/// when column 2 or 3 fails validation, when the extension pointer is null, or when the
		/// configuration restore fails.
		/// </summary>
		protected override string OnWizardNext()
		{
			ChangeModuleWizard rcmWizard = null;
			string strReturnPageID;
			
			rcmWizard = (ChangeModuleWizard) Wizard;
			if (!rcmWizard.PreValidateWizardPage())
			{
				return null;
			}
			
			// The && short-circuits, so when column 2 fails, column 3 is not checked and its
			// errors only appear once column 2 passes.
			if (ValidateSpreadData(2, "calibration_conc") == true && ValidateSpreadData(3, "cal_conc_uncertainty") == true)
			{
				StoreCDTSubsetData();
				if (System.IO.Directory.Exists(rcmWizard.m_strTempFoldPath) == true)
				{
					System.IO.Directory.Delete(rcmWizard.m_strTempFoldPath, true);
				}
				if ((rcmWizard.m_ptrChangeModuleExt != null))
				{
					bool bRestorationSuccess = true;
					if ((rcmWizard.GetChangeModule() == CHANGE_MODULE.MODULE_CHANGE) || (rcmWizard.GetChangeModule() == CHANGE_MODULE.MODULE_VALIDATE))
					{
						// m_bIsConfigurationRestored is set after the first successful pass, so
						// later Next clicks skip the restore; an empty config path also skips it.
						if (rcmWizard.m_bIsConfigurationRestored == false)
						{
							if (!string.IsNullOrEmpty(rcmWizard.m_strConfigPath))
							{
								IntPtr hLoadingForm = rcmWizard.Handle;
								if (!rcmWizard.m_ptrChangeModuleExt.RestoreConfigurationToGC(rcmWizard.m_strConfigPath, hLoadingForm))
								{
									bRestorationSuccess = false;
									MessageBox.Show(this, "Configuration restore failed. Please select valid configuration file in first page of assistant and try again", "MON2020", MessageBoxButtons.OK);
									return null;
								}
							}
						}
					}
					
					if (bRestorationSuccess == true)
					{
						rcmWizard.m_bIsConfigurationRestored = true;
						
						// Writing component values and the auto-calc flag follows the restore so
						// they are applied to the restored configuration.
						rcmWizard.WriteUpdatedComponentValues();
						
						rcmWizard.m_ptrChangeModuleExt.SetAutoCalcMethaneConfig(rcmWizard.m_bIsAutoCalcMethaneEnabled);
					}

					rcmWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
				}
				else
				{
					return null;
				}
				
				// turn OFF timer
				pageTimer.Enabled = false;
				
				// The page timer is off before "" is returned, so no timeout poll runs after the
				// page is left.
				strReturnPageID = "";
			}
			else
			{
				strReturnPageID = null;
			}
			
			return strReturnPageID;
		}
		
		/// <summary>
		/// Always returns "" once pre-validation passes; it stops the timer, removes the temp
		/// folder and resets the timeout point when the extension exists.
		/// </summary>
		protected override string OnWizardBack()
		{
			ChangeModuleWizard rcmWizard = null;
			
			rcmWizard = (ChangeModuleWizard) Wizard;
			if (!rcmWizard.PreValidateWizardPage())
			{
				return null;
			}
			rcmWizard.SetWizardButtons(WizardButton.Next);
			
			// turn OFF timer
			pageTimer.Enabled = false;
			
			if (System.IO.Directory.Exists(rcmWizard.m_strTempFoldPath) == true)
			{
				System.IO.Directory.Delete(rcmWizard.m_strTempFoldPath, true);
			}
			
			if (rcmWizard.m_ptrChangeModuleExt != null)
			{
				rcmWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
			}
			
			return "";
		}
		
		/// <summary>
		/// Stops polling whenever the page is left, and always allows leaving.
		/// </summary>
		protected override bool OnKillActive()
		{
			// turn OFF timer
			pageTimer.Enabled = false;
			
			return true;
		}
		
		protected override bool OnSetActive()
		{
			ChangeModuleWizard rcmWizard = null;
			
			rcmWizard = (ChangeModuleWizard) Wizard;
			// When a GC configuration already exists, this page is labelled as the first of four
			// steps and offers only Next; the timeout point is reset only while the collection is
			// still empty.
			if (rcmWizard.m_enmModuleValStartStatus == XP_MODULE_VAL_START_STATUS.GC_CONFIG_EXISTS)
			{
				m_subtitleLabel.Text = "Step 1 of 4";
				rcmWizard.SetWizardButtons(WizardButton.Next);
				if ((rcmWizard.m_ptrChangeModuleExt != null) && (rcmWizard.m_Collection.Count == 0))
				{
					rcmWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
				}
			}
			else
			{
				rcmWizard.SetWizardButtons(WizardButton.NextFinishCancel);
			}
			
			// The grid is rebuilt with zero rows on each activation, and LoadSpreadSheetData then
			// appends one row per collection item, so coming back to the page does not duplicate
			// rows.
			InitSpreadSheet();
			if (rcmWizard.GetChangeModule() == CHANGE_MODULE.MODULE_CHANGE || rcmWizard.GetChangeModule() == CHANGE_MODULE.MODULE_VALIDATE)
			{
				// Extraction from the config file runs only while m_Collection is empty; after
				// StoreCDTSubsetData has filled it, the user's stored values are shown instead.
				if (rcmWizard.m_Collection.Count == 0)
				{
					// Fills m_Collection and, by ref, sets the temp folder path and the auto-calc
					// flag.
					rcmWizard.m_ptrChangeModuleExt.ExtractConfigAndGetGCData(rcmWizard.m_strConfigFileName, rcmWizard.m_strConfigPath, ref rcmWizard.m_strTempFoldPath, rcmWizard.m_Collection, ref rcmWizard.m_bIsAutoCalcMethaneEnabled);
					LoadSpreadSheetData();
				}
				else
				{
					LoadSpreadSheetData();
				}
			}
			else if (rcmWizard.GetChangeModule() == CHANGE_MODULE.CC_SERIES_CHANGE)
			{
				if (rcmWizard.m_Collection.Count == 0)
				{
					// When GetGCTableData returns false, the grid keeps zero rows.
					if (rcmWizard.m_ptrChangeModuleExt.GetGCTableData(rcmWizard.m_Collection, ref rcmWizard.m_bIsAutoCalcMethaneEnabled))
					{
						LoadSpreadSheetData();
					}
				}
				else
				{
					LoadSpreadSheetData();
				}
			}
			
			//Set the Co-ordinate position to the wizard reported values
			if (rcmWizard.m_ptrChangeModuleExt != null)
			{
				int nXCoOrdinates = m_nSpreadXCoOrdinates;
				int nYCoOrdinates = m_nSpreadYCoOrdinates;
				// Starts from the designer location, so any coordinate the extension leaves
				// unchanged keeps its designer value.
				rcmWizard.m_ptrChangeModuleExt.GetXYCoordinatesForSpread(ref nXCoOrdinates, ref nYCoOrdinates);
				Point spreadPoint = new Point(nXCoOrdinates, nYCoOrdinates);
				m_Spread.Location = spreadPoint;
				// The checkbox mirrors m_bIsAutoCalcMethaneEnabled.
				if (true == rcmWizard.m_bIsAutoCalcMethaneEnabled)
				{
					m_chkMethaneConc.Checked = true;
				}
				else
				{
					m_chkMethaneConc.Checked = false;
				}
			}
			CalculationAndUpdateTotalConcentration();
			
			rcmWizard.XpHelp.PageNumber = 2;
			
			// Turn ON timer
			pageTimer.Enabled = true;
			pageTimer.Interval = 1000;
			
			return true;
		}
		
		/// <summary>
		/// Row 0 holds the headers, and Row = -1 applies cell type, alignment and replace-on-edit
		/// to a whole column.
		/// </summary>
		protected void InitSpreadSheet()
		{
			//Disable the spread operations
			m_Spread.MaxRows = 0;
			m_Spread.MaxCols = 4;
			m_Spread.VisibleRows = 0;
			m_Spread.ColsFrozen = 0;
			m_Spread.OperationMode = OperationModeConstants.OperationModeNormal;
			m_Spread.ScrollBarExtMode = true;
			m_Spread.AutoSize = false;
			m_Spread.ScrollBars = ScrollBarsConstants.ScrollBarsBoth;
			m_Spread.UserResize = UserResizeConstants.UserResizeColumns;
			m_Spread.RetainSelBlock = false;
			m_Spread.CursorStyle = CursorStyleConstants.CursorStyleArrow;
			m_Spread.SelectBlockOptions = SelectBlockOptionsConstants.SelectBlockOptionsBlocks;
			m_Spread.TextTip = TextTipConstants.TextTipOff;
			
			//Set header on all columns
			m_Spread.Row = 0;
			m_Spread.Col = 1;
			m_Spread.Text = "Component";
			m_Spread.Row = 0;
			m_Spread.Col = 2;
			m_Spread.Text = "Calib Concentration";
			m_Spread.Row = 0;
			m_Spread.Col = 3;
			m_Spread.Text = "Cal Conc Uncertainty";
			m_Spread.Row = 0;
			m_Spread.Col = 4;
			m_Spread.Text = "Unit";
			
			m_Spread.Col = 1;
			m_Spread.Row = -1;
			m_Spread.CellType = CellTypeConstants.CellTypeEdit;
			m_Spread.TypeHAlign = TypeHAlignConstants.TypeHAlignLeft;
			m_Spread.EditModeReplace = true;
			m_Spread.set_ColWidth(1, 13);
			
			m_Spread.Col = 2;
			m_Spread.Row = -1;
			m_Spread.CellType = CellTypeConstants.CellTypeEdit;
			m_Spread.TypeHAlign = TypeHAlignConstants.TypeHAlignRight;
			m_Spread.EditModeReplace = true;
			m_Spread.set_ColWidth(2, 16);
			
			m_Spread.Col = 3;
			m_Spread.Row = -1;
			m_Spread.CellType = CellTypeConstants.CellTypeEdit;
			m_Spread.TypeHAlign = TypeHAlignConstants.TypeHAlignRight;
			m_Spread.EditModeReplace = true;
			m_Spread.set_ColWidth(3, 18);
			
			m_Spread.Col = 4;
			m_Spread.Row = -1;
			m_Spread.CellType = CellTypeConstants.CellTypeEdit;
			m_Spread.TypeHAlign = TypeHAlignConstants.TypeHAlignLeft;
			m_Spread.EditModeReplace = true;
			m_Spread.set_ColWidth(4, 13);

			// Col is still 4 here, so only the unit column is hidden.
			m_Spread.ColHidden = true;
			
			m_Spread.Col = -1;
			m_Spread.Row = 0;
			m_Spread.set_RowHeight(0, 16);
			m_Spread.LockBackColor = System.Drawing.Color.Cyan;
			m_Spread.BackColorStyle = BackColorStyleConstants.BackColorStyleUnderGrid;
			m_Spread.Col = 1;
			m_Spread.Row = 1;
			m_Spread.Col2 = 1;
			// MaxRows is 0 at this point, so the lock block covers no data rows;
			// LoadSpreadSheetData repeats the lock once rows exist.
			m_Spread.Row2 = m_Spread.MaxRows;
			m_Spread.BlockMode = true;
			m_Spread.Lock = true;
			m_Spread.BlockMode = false;
			// Protect makes the locked cells read-only to the user.
			m_Spread.Protect = true;
		}

		
		/// <summary>
		/// Appends one row per collection item in enumeration order. Concentration uses g7
		/// (87.654321 shows as "87.65432") and uncertainty uses f2 (0.5 shows as "0.50"). An
		/// exception on one item shows its message, and the loop goes on.
		/// </summary>
		protected void LoadSpreadSheetData()
		{
			int nRowCount;
			ComponentDataTbl cdTblPtr;
			ChangeModuleWizard rcmWizard = null;
			string strValue;
			
			strValue = null;
			cdTblPtr = null;
			rcmWizard = (ChangeModuleWizard) Wizard;
			if (rcmWizard.m_Collection.Count > 0)
			{
				IEnumerator<ComponentDataTbl> cdTblCollEnum = null;
				cdTblCollEnum = rcmWizard.m_Collection.GetEnumerator();
				
				nRowCount = 1;
				while (cdTblCollEnum.MoveNext())
				{
					try
					{
						cdTblPtr = cdTblCollEnum.Current;
						
						// The new row is inserted at the new last index, which matches nRowCount
						// while no item has failed.
						m_Spread.MaxRows = (m_Spread.MaxRows + 1);
						m_Spread.InsertRows(m_Spread.MaxRows, 1);
						// Column 1: Component name
						m_Spread.Col = 1;
						m_Spread.Row = nRowCount;
						m_Spread.Text = cdTblPtr.strComponentName;
						
						// Column 2: Calib Concentration
						m_Spread.Col = 2;
						m_Spread.Row = nRowCount;
						strValue = string.Format("{0:g7}", cdTblPtr.fCalibConc);
						m_Spread.Text = strValue;
						
						// Column 3: Cal Conc Uncertainty
						m_Spread.Col = 3;
						m_Spread.Row = nRowCount;
						strValue = string.Format("{0:f2}", cdTblPtr.fCalibConcUncertainty);
						m_Spread.Text = strValue;
						
						// Column 4: Component Unit
						m_Spread.Col = 4;
						m_Spread.Row = nRowCount;
						m_Spread.Text = cdTblPtr.strCalibConcUnit;
						
						nRowCount = nRowCount + 1;
					}
					catch (Exception err)
					{
						MessageBox.Show(this, err.Message, "MON2020");
					}
				}
				
			}
			
			// Column 1 (component name) is always locked; when the security switch is locked,
			// columns 1 to 3 are locked, so concentration and uncertainty can no longer be edited.
			int grayedStartCol = 1;
			if (rcmWizard != null && rcmWizard.m_ptrChangeModuleExt != null && rcmWizard.m_ptrChangeModuleExt.IsSecuritySwitchLocked())
			{
				grayedStartCol = 3;
			}
			
			m_Spread.LockBackColor = System.Drawing.Color.Cyan;
			m_Spread.BackColorStyle = BackColorStyleConstants.BackColorStyleUnderGrid;
			m_Spread.Col = 1;
			m_Spread.Row = 1;
			m_Spread.Col2 = grayedStartCol;
			m_Spread.Row2 = m_Spread.MaxRows;
			m_Spread.BlockMode = true;
			m_Spread.Lock = true;
			m_Spread.BlockMode = false;
			m_Spread.Protect = true;
		}

		protected void StoreCDTSubsetData()
		{
			int nGCSetupRow;
			ComponentDataTbl cdTblPtr;
			ChangeModuleWizard rcmWizard = null;
			
			cdTblPtr = null;
			rcmWizard = (ChangeModuleWizard) Wizard;
			rcmWizard.m_Collection.Clear();
			
			
			try
			{
				nGCSetupRow = 1;
				while (nGCSetupRow <= m_Spread.MaxRows)
				{
					cdTblPtr = new ComponentDataTbl();
					
					// Component Name
					m_Spread.Col = 1;
					m_Spread.Row = nGCSetupRow;
					cdTblPtr.strComponentName = m_Spread.Text;
					
					// Calibration Concn
					m_Spread.Col = 2;
					m_Spread.Row = nGCSetupRow;
					cdTblPtr.fCalibConc = (float) Convert.ToDouble(m_Spread.Text);
					
					// Calibration Uncertainty
					m_Spread.Col = 3;
					m_Spread.Row = nGCSetupRow;
					cdTblPtr.fCalibConcUncertainty = (float) Convert.ToDouble(m_Spread.Text);
					
					// Component Unit
					m_Spread.Col = 4;
					m_Spread.Row = nGCSetupRow;
					cdTblPtr.strCalibConcUnit = m_Spread.Text;
					
					rcmWizard.m_Collection.Add(cdTblPtr);
					
					nGCSetupRow = nGCSetupRow + 1;
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(this, err.Message, "MON2020");
			}
		}
		
		/// <summary>
		/// A finish on LOI is checked before a GC timeout; both close the wizard with
		/// CMW_PAGE_TIMEOUT, but only the timeout shows a message.
		/// </summary>
		protected void OnPageTimeout()
		{
			ChangeModuleWizard rcmWizard = null;
			
			rcmWizard = (ChangeModuleWizard) Wizard;
			if (rcmWizard.m_ptrChangeModuleExt != null)
			{
				bool bReadyToFinishForm = false;
				bool bGCTimeout = false;
				if (rcmWizard.m_ptrChangeModuleExt.IsChangeModuleFinishedOnLOI())
				{
					bReadyToFinishForm = true;
				}
				else if (rcmWizard.m_ptrChangeModuleExt.IsGCTimeout())
				{
					bGCTimeout = true;
					bReadyToFinishForm = true;
				}
				
				if (bReadyToFinishForm)
				{
					// Disabled before the message box, which keeps pumping messages, so further
					// ticks do not run this check again while it is open.
					pageTimer.Enabled = false;
					if (bGCTimeout)
					{
						MessageBox.Show(this, "Module Validation Assistant closing due to page timeout", "MON2020", MessageBoxButtons.OK);
					}
					rcmWizard.CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_PAGE_TIMEOUT, false);
					
				}
				
			}
		}
		
		/// <summary>
		/// Sets the Methane row's column 2 to 100 minus the sum of column 2 in all other rows.
		/// Example: Ethane 5, Propane 3 and Nitrogen 2 sum to 10, so a Methane row holding 80 is
		/// rewritten to 90.
		/// </summary>
		protected void AutoCalculateMethaneConc()
		{
			if (!(m_chkMethaneConc.Checked == true))
			{
				return;
			}
			
			int RowNum;
			float fCalibConc;
			int nMethaneRow;
			float fOtherConc;
			double dCellValue;
			string strValue = null;
			
			fOtherConc = 0f;
			nMethaneRow = 0;
			fCalibConc = 0f;
			for (RowNum = 1; RowNum <= m_Spread.MaxRows; RowNum++)
			{
				m_Spread.Col = 1;
				m_Spread.Row = RowNum;
				// The match is exact and case-sensitive. If several rows read "Methane", only the
				// last one is rewritten, and none of them adds to the balance. A cell that is empty
				// or not a number adds nothing; validation reports it on Next.
				if (m_Spread.Text == "Methane")
				{
					nMethaneRow = RowNum;
					m_Spread.Col = 2;
					m_Spread.Row = RowNum;
					if (double.TryParse(m_Spread.Text, out dCellValue))
					{
						fCalibConc = (float) dCellValue;
					}
				}
				else
				{
					m_Spread.Col = 2;
					m_Spread.Row = RowNum;
					if (double.TryParse(m_Spread.Text, out dCellValue))
					{
						fOtherConc = fOtherConc + (float) dCellValue;
					}
				}
			}
			
			if (nMethaneRow != 0)
			{
				// When the other rows sum to more than 100, the result is negative and is written
				// as is.
				float fMethaneConc = 100 - fOtherConc;
				m_Spread.Col = 2;
				m_Spread.Row = nMethaneRow;
				strValue = string.Format("{0:g7}", fMethaneConc);
				m_Spread.Text = strValue;
				
				// fCalibConc is the value before the rewrite (0 if it did not parse). When it
				// differs, the grid font is bolded, repainted and held for 300 ms on the UI
				// thread, then restored.
				if ((fCalibConc != fMethaneConc))
				{
					m_Spread.FontBold = true;
					m_Spread.Refresh();
					System.Threading.Thread.Sleep(300);
					m_Spread.FontBold = false;
				}
			}
		}
		
		/// <summary>
		/// Checks that every row of column nSpreadCol parses as a double and, when limits are
		/// given, lies within min..max inclusive. Example: with limits 0 and 100, 100.5 fails the
		/// upper check. All messages are shown in one box, and the grid is focused. Without an
		/// extension pointer, no rows are checked and true is returned.
		/// </summary>
		protected bool ValidateSpreadData(int nSpreadCol, string strColName)
		{
			string strMsg;
			int nRowCounter;
			bool bValue;
			int maxValue;
			int minValue;
			double dataValue;
			ChangeModuleWizard rcmWizard = null;
			string strErrorMsg;
			
			strErrorMsg = null;
			strMsg = null;
			rcmWizard = (ChangeModuleWizard) Wizard;
			bValue = true;
			int maxRow = m_Spread.MaxRows;
			
			dataValue = 0;
			
			strErrorMsg = "";
			if (rcmWizard.m_ptrChangeModuleExt != null)
			{
				maxValue = -1;
				minValue = -1;
				rcmWizard.m_ptrChangeModuleExt.GetCDTColumnMinMaxValue(strColName, ref minValue, ref maxValue);
				// When either limit comes back as -1, no limits apply. The values are then still
				// parsed, but not checked against limits.
				try
				{
					for (nRowCounter = 1; nRowCounter <= maxRow; nRowCounter++)
					{
						m_Spread.Col = nSpreadCol;
						m_Spread.Row = nRowCounter;
						strMsg = null;
						if (!double.TryParse(m_Spread.Text, out dataValue))
						{
							strMsg = string.Format("Invalid value at Column:{0}, Row:{1}\r\n", strColName, nRowCounter.ToString());
							strErrorMsg = strErrorMsg + strMsg;
							bValue = false;
						}
						else if (minValue != -1 && maxValue != -1)
						{
							if (!(maxValue >= dataValue))
							{
								strMsg = string.Format("Column:{0}, Row:{1} exceeding its upper limit. Limit is {2}\r\n", strColName, nRowCounter.ToString(), maxValue.ToString());
								strErrorMsg = strErrorMsg + strMsg;
								bValue = false;
							}
							if (!(minValue <= dataValue))
							{
								strMsg = string.Format("Column:{0}, Row:{1} value lower than its limit. Limit is {2}\r\n", strColName, nRowCounter.ToString(), minValue.ToString());
								strErrorMsg = strErrorMsg + strMsg;
								bValue = false;
							}
						}
					}
				}
				catch (Exception err)
				{
					// An exception is shown on its own; bValue keeps the result of the rows
					// checked before it.
					MessageBox.Show(this, err.Message, "MON2020");
				}
			}
			
			if (strErrorMsg.Length != 0)
			{
				MessageBox.Show(this, strErrorMsg, "MON2020");
				m_Spread.Focus();
			}
			
			return bValue;
		}
		
		private void OnEditModeEvent(System.Object sender, AxFPUSpreadADO._DSpreadEvents_EditModeEvent e)
		{
			m_sEditMode = e.mode;
		}
		
		/// <summary>
		/// Every cell change reruns the methane balance first, so the total includes the rewritten
		/// methane value.
		/// </summary>
		private void OnChangeEvent(System.Object sender, AxFPUSpreadADO._DSpreadEvents_ChangeEvent e)
		{
			AutoCalculateMethaneConc();
			CalculationAndUpdateTotalConcentration();
		}
		
		/// <summary>
		/// Sums column 2, rounding each value to 5 decimals, and clamps a negative sum to 0.
		/// Example: 90.123456 and 9.876544 round to 90.12346 and 9.87654, so the box shows
		/// "100.00000%".
		/// </summary>
		private void CalculationAndUpdateTotalConcentration()
		{
			int RowNum;
			double dConc;
			double dCellValue;
			
			double dTotal;
			bool bUnit_ppm_IsSelected;
			string strValue = null;
			
			
			dTotal = 0;
			bUnit_ppm_IsSelected = true;
			for (RowNum = 1; RowNum <= m_Spread.MaxRows; RowNum++)
			{
				// Set Column 4 = Unit
				
				m_Spread.Col = 4;
				m_Spread.Row = RowNum;
				// The first UNIT_MG_M3 row ends the loop, and the box is then left empty.
				if ("UNIT_MG_M3" == m_Spread.Text)
				{
					bUnit_ppm_IsSelected = false;
					break;
				}
				else
				{
					// Set Column 2 = Calib Conc
					
					m_Spread.Col = 2;
					m_Spread.Row = RowNum;
					// A cell that is empty or not a number adds nothing.
					if (double.TryParse(m_Spread.Text, out dCellValue))
					{
						dConc = System.Math.Round(dCellValue, 5);
						dTotal = dTotal + dConc;
					}
				}
			}
			if (0 > dTotal)
			{
				dTotal = 0;
			}
			if (bUnit_ppm_IsSelected)
			{
				strValue = dTotal.ToString("0.00000");
				m_edTotalConcentration.Text = strValue + "%";
			}
			else
			{
				m_edTotalConcentration.Text = "";
			}
		}
		/// <summary>
		/// Checking the box sets the wizard flag and recomputes at once; unchecking only clears the
		/// flag and leaves the grid values as they are.
		/// </summary>
		private void OnChkAutoCalculateMethaneConc(System.Object sender, System.EventArgs e)
		{
			ChangeModuleWizard rcmWizard = null;
			rcmWizard = (ChangeModuleWizard) Wizard;
			if ((null != rcmWizard))
			{
				if (m_chkMethaneConc.Checked == true)
				{
					rcmWizard.m_bIsAutoCalcMethaneEnabled = true;
					AutoCalculateMethaneConc();
					CalculationAndUpdateTotalConcentration();
				}
				else
				{
					rcmWizard.m_bIsAutoCalcMethaneEnabled = false;
				}
			}
		}
		
		private void OnTimerEvent(System.Object sender, System.EventArgs e)
		{
			OnPageTimeout();
		}
		
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			
			// On the disposing path, the designer container is freed first, and the base class is
			// disposed even if that throws; the finalizer path disposes only the base.
			if (disposing)
			{
				try
				{
					DisposeComponents();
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
}
