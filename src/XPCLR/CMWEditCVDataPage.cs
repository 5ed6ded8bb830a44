/*
 * Wizard page where the user reviews and edits the calibration gas energy value and the energy
 * deviation limit in a three-row grid, next to a calculated energy value that is shown locked.
 * OnSetActive builds the grid through InitSpreadSheet. That method fills column 2 from three
 * string fields on the wizard's module extension object, and reloads them from that object when
 * any of them is empty. OnWizardNext and OnWizardBack both run ValidateSpreadData first. Next then
 * copies the grid back into those fields, while Back clears them so the next visit reloads them. A
 * one-second timer runs only while the page is active and calls OnPageTimeout, which closes the
 * wizard when the change is reported finished on LOI or GC communication has timed out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SMS.Windows.Forms;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;


namespace XPCLR
{
    
    public partial class CMWEditCVDataPage : WizardPage
    {
        protected Label m_titleLabel;
        protected Label m_subtitleLabel;
        protected Panel m_headerPanel;
        /// <summary>
        /// Grid control laid out by InitSpreadSheet: column 0 holds the row labels, column 1 the
        /// unit and column 2 the value, in rows 1 to 3. Cell properties such as Text act on
        /// whichever cell Row and Col currently select, so every read or write below sets both
        /// first.
        /// </summary>
        protected AxFPUSpreadADO.AxfpSpread m_SpreadSheet;
        protected Timer pageTimer;
        /// <summary>
        /// Last mode reported by the grid's EditModeEvent; starts at 0.
        /// </summary>
        private short m_sEditMode;
        /// <summary>
        /// Designer position of the grid, captured once so that every activation starts its
        /// position adjustment from the same base.
        /// </summary>
        private int m_nSpreadXCoOrdinates;  /* tp restore back to its original site */
        private int m_nSpreadYCoOrdinates;

        /// <summary>
        /// Required field for the Windows Forms designer
        /// </summary>
        private IContainer components;
        

        public CMWEditCVDataPage() : base()
        {
            // This call is required by the Windows Form Designer
            InitializeComponent();

            m_sEditMode = 0;
           
            // Set after InitializeComponent, which restores the control's saved state from
            // resources.
            m_SpreadSheet.FontSize = 8.25f;

            // Read after InitializeComponent has placed the grid at (16, 75). OnSetActive seeds
            // its adjustment from these values each time, so offsets do not build up over repeated
            // visits.
            m_nSpreadXCoOrdinates = m_SpreadSheet.Location.X;
            m_nSpreadYCoOrdinates = m_SpreadSheet.Location.Y;
            
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for the Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMWEditCVDataPage));
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_subtitleLabel = new System.Windows.Forms.Label();
            this.m_headerPanel = new System.Windows.Forms.Panel();
            this.m_SpreadSheet = new AxFPUSpreadADO.AxfpSpread();
            this.pageTimer = new System.Windows.Forms.Timer(this.components);
            this.m_headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_SpreadSheet)).BeginInit();
            this.SuspendLayout();
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.BackColor = System.Drawing.Color.White;
            this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_titleLabel.Location = new System.Drawing.Point(13, 30);
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.Size = new System.Drawing.Size(472, 20);
            this.m_titleLabel.TabIndex = 7;
            this.m_titleLabel.Text = "Edit Energy Value";
            // 
            // m_subtitleLabel
            // 
            this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
            this.m_subtitleLabel.Location = new System.Drawing.Point(13, 10);
            this.m_subtitleLabel.Name = "m_subtitleLabel";
            this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
            this.m_subtitleLabel.TabIndex = 6;
            this.m_subtitleLabel.Text = "Step 4 of 5";
            // 
            // m_headerPanel
            // 
            this.m_headerPanel.BackColor = System.Drawing.Color.White;
            this.m_headerPanel.Controls.Add(this.m_titleLabel);
            this.m_headerPanel.Controls.Add(this.m_subtitleLabel);
            this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
            this.m_headerPanel.Name = "m_headerPanel";
            this.m_headerPanel.Size = new System.Drawing.Size(491, 59);
            this.m_headerPanel.TabIndex = 8;
            // 
            // m_SpreadSheet
            // 
            this.m_SpreadSheet.Location = new System.Drawing.Point(16, 75);
            this.m_SpreadSheet.Name = "m_SpreadSheet";
            this.m_SpreadSheet.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_SpreadSheet.OcxState")));
            this.m_SpreadSheet.Size = new System.Drawing.Size(435, 125);
            this.m_SpreadSheet.TabIndex = 9;
            this.m_SpreadSheet.EditModeEvent += new AxFPUSpreadADO._DSpreadEvents_EditModeEventHandler(this.OnEditModeEvent);
            this.m_SpreadSheet.LeaveCell += new AxFPUSpreadADO._DSpreadEvents_LeaveCellEventHandler(this.OnLeaveCell);
            this.m_SpreadSheet.KeyDownEvent += new AxFPUSpreadADO._DSpreadEvents_KeyDownEventHandler(this.OnKeyDownEvent);
            // 
            // pageTimer
            // 
            this.pageTimer.Tick += new System.EventHandler(this.OnTimerEvent);
            // 
            // CMWEditCVDataPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_SpreadSheet);
            this.Controls.Add(this.m_headerPanel);
            this.Name = "CMWEditCVDataPage";
            this.Size = new System.Drawing.Size(489, 296);
            this.m_headerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_SpreadSheet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        
       
        /// <summary>
        /// Returns null to refuse the move when the wizard's pre-check or the grid validation
        /// fails. Returns an empty string once the values have been accepted and stored.
        /// </summary>
        protected override string OnWizardNext()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            // PreValidateWizardPage gates the move before the grid is looked at.
            if (false == l_ptrChgModuleWizardBase.PreValidateWizardPage())
                return null;

            if (true == ValidateSpreadData())
            {
                // Stopped here as well as in OnKillActive, so no further timeout checks run once
                // the page is being left.
                pageTimer.Enabled = false;
                // Each value is read from column 2 of its row into the matching field on the
                // module extension object. When all three fields are non-empty, InitSpreadSheet
                // shows them on the next visit instead of reloading.
                m_SpreadSheet.Col = 2;
                m_SpreadSheet.Row = 1;
                
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalGasEnergyValue = m_SpreadSheet.Text;
                
                m_SpreadSheet.Col = 2;
                m_SpreadSheet.Row = 2;

                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strEnergyDeviationLimit = m_SpreadSheet.Text;
                
                m_SpreadSheet.Col = 2;
                m_SpreadSheet.Row = 3;

                // Row 3 is copied too, even though its cell is locked and is not validated.
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalcCalGasEnergyVal = m_SpreadSheet.Text;
                
                if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
                {
                    // ResetTimeoutDBPoint is called on each accepted move, both here and in
                    // OnWizardBack.
                    l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
                }

                
                return "";
            }
            else
            {
                // Focus returns to the grid so the user can correct the rows named in the message
                // box.
                m_SpreadSheet.Focus();

                return null;
            }
        }
        /// <summary>
        /// Uses the same two gates as OnWizardNext, so the grid must hold valid values even to go
        /// back.
        /// </summary>
        protected override string OnWizardBack()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            if (false == l_ptrChgModuleWizardBase.PreValidateWizardPage())
                return null;

            if (true == ValidateSpreadData())
            {
                pageTimer.Enabled = false;
                
                // The fields are cleared instead of saved. With any field empty, the next
                // InitSpreadSheet calls GetCalGasEnergyValues and shows freshly loaded values
                // rather than the ones typed here.
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalGasEnergyValue = "";

                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strEnergyDeviationLimit = "";

                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalcCalGasEnergyVal = "";
                
                if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
                {
                    l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
                }

                return "";
            }
            else
            {
                m_SpreadSheet.Focus();
                return null;
            }
        }
        /// <summary>
        /// Stops the timer whenever the page stops being active, so OnPageTimeout only runs while
        /// this page is shown.
        /// </summary>
        protected override bool OnKillActive()
        {
            pageTimer.Enabled = false;
            return true;
        }

        protected override bool OnSetActive()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;
            
            // When validation was started from a run, the subtitle changes from the designer's
            // Step 4 of 5 to Step 3 of 4.
            if (XP_MODULE_VAL_START_STATUS.ENUM_MODULE_VAL_START_FROM_RUN == l_ptrChgModuleWizardBase.m_enmModuleValStartStatus)
            {
                m_subtitleLabel.Text = "Step 3 of 4";
            }
            
            l_ptrChgModuleWizardBase.SetWizardButtons(WizardButton.Back | WizardButton.Next);
            // The grid is rebuilt on every activation, so values survive between visits only
            // through the module extension fields.
            InitSpreadSheet();

            if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
            {
                int l_nSpreadXCoOrdinates;   
                int l_nSpreadYCoOrdinates;  

                // The locals start from the designer position saved in the constructor.
                // GetXYCoordinatesForSpread may change them through ref, and the result becomes
                // the grid's location.
                l_nSpreadXCoOrdinates = m_nSpreadXCoOrdinates;
                l_nSpreadYCoOrdinates = m_nSpreadYCoOrdinates;

                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.GetXYCoordinatesForSpread(ref l_nSpreadXCoOrdinates,
                                                                                         ref l_nSpreadYCoOrdinates);

                Point l_SpreadCoOrdinates = new Point(l_nSpreadXCoOrdinates, l_nSpreadYCoOrdinates);

                m_SpreadSheet.Location = l_SpreadCoOrdinates;
            }

            // Puts the cursor on the first value cell, column 2 of row 1.
            m_SpreadSheet.SetActiveCell(2, 1);
            
            // The help page number stays 4 even when the subtitle reads Step 3 of 4.
            l_ptrChgModuleWizardBase.XpHelp.PageNumber = 4;

            // The timer is enabled before its interval is set. With 1000 ms, OnPageTimeout runs
            // about once a second until OnKillActive, Next or Back stops it.
            pageTimer.Enabled = true;
            pageTimer.Interval = 1000;
            
            return true;
        }
        
        /// <summary>
        /// Lays out the 3-row, 2-column grid with labels in the header column and the unit in
        /// column 1 of every row, then fills column 2 from the module extension fields. Errors
        /// raised while filling are shown in a message box instead of being propagated.
        /// </summary>
        protected void InitSpreadSheet()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;
            string l_CalGasEnergyValUnit = null;
            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;
            if (null != l_ptrChgModuleWizardBase)
            {
                /*Empty and re-initialize the edit fields*/
                m_SpreadSheet.MaxRows = 3;
                m_SpreadSheet.MaxCols = 2;
                m_SpreadSheet.VisibleRows = 3;
                m_SpreadSheet.AutoSize = false;
                m_SpreadSheet.TextTip = FPUSpreadADO.TextTipConstants.TextTipOff;
                m_SpreadSheet.OperationMode = FPUSpreadADO.OperationModeConstants.OperationModeNormal;
                m_SpreadSheet.ScrollBarExtMode = true;
                m_SpreadSheet.ScrollBars = FPUSpreadADO.ScrollBarsConstants.ScrollBarsBoth;
                m_SpreadSheet.UserResize = FPUSpreadADO.UserResizeConstants.UserResizeColumns;
                m_SpreadSheet.RetainSelBlock = false;
                m_SpreadSheet.SelectBlockOptions = FPUSpreadADO.SelectBlockOptionsConstants.SelectBlockOptionsBlocks;
                // Column headers are hidden and row headers kept, because column 0 carries the row
                // labels.
                m_SpreadSheet.DisplayColHeaders = false;
                m_SpreadSheet.CursorStyle = FPUSpreadADO.CursorStyleConstants.CursorStyleArrow;
                m_SpreadSheet.DisplayRowHeaders = true;
                m_SpreadSheet.EditModeReplace = true;

                // Column 0 is the row header column. Its text is also the label that validation
                // messages quote, e.g. Row: Energy Deviation Limit Can't be empty.
                m_SpreadSheet.Row = 1;
                m_SpreadSheet.Col = 0;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = "Cal Gas Energy Value";

                m_SpreadSheet.Row = 2;
                m_SpreadSheet.Col = 0;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = "Energy Deviation Limit";

                m_SpreadSheet.Row = 3;
                m_SpreadSheet.Col = 0;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = "Calculated Cal Gas Energy Value";

                m_SpreadSheet.set_ColWidth(0,22);
                m_SpreadSheet.set_ColWidth(1,10);
                m_SpreadSheet.set_ColWidth(2,18);
                
                // Row -1 is used so that the styling below addresses column 1 as a whole: dark
                // blue background, light grey text, static text, locked and protected.
                m_SpreadSheet.Col = 1;
                m_SpreadSheet.Row = -1;

                Color FCalGasEnergyValUnitbgcolor = Color.FromArgb (0, 84, 227);
                m_SpreadSheet.BackColor = FCalGasEnergyValUnitbgcolor;
                Color FCalGasEnergyValUnitfgcolor = Color.FromArgb(207, 207, 207);
                m_SpreadSheet.ForeColor = FCalGasEnergyValUnitfgcolor;
                m_SpreadSheet.BackColorStyle = FPUSpreadADO.BackColorStyleConstants.BackColorStyleUnderGrid;
                m_SpreadSheet.CellType = FPUSpreadADO.CellTypeConstants.CellTypeStaticText;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Lock = true;
                m_SpreadSheet.Protect = true;

                l_CalGasEnergyValUnit = null;
                // Rows 1 and 3 both show the unit returned by GetCalGasEnergyValUnit; row 2 is
                // fixed to PCT.
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.GetCalGasEnergyValUnit(ref l_CalGasEnergyValUnit);
                m_SpreadSheet.Col = 1;
                m_SpreadSheet.Row = 1;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = l_CalGasEnergyValUnit;

                m_SpreadSheet.Row = 3;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = l_CalGasEnergyValUnit;

                m_SpreadSheet.Row = 2;
                m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                m_SpreadSheet.Text = "PCT";

                m_SpreadSheet.ColsFrozen = 1;

                if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
                {
                    try
                    {
                        // If any of the three fields is empty, for example after OnWizardBack
                        // cleared them, GetCalGasEnergyValues is called to refill them before they
                        // are shown. Otherwise the values stored by OnWizardNext are shown
                        // unchanged. A null field would throw on Length and end in the catch
                        // below.
                        if ((0 == l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalGasEnergyValue.Length) || (0 == l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strEnergyDeviationLimit.Length) ||
                            (0 == l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalcCalGasEnergyVal.Length))
                        {
                            l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.GetCalGasEnergyValues();
                        }

                        m_SpreadSheet.Col = 2;
                        m_SpreadSheet.Row = 1;
                        m_SpreadSheet.Text = l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalGasEnergyValue;
                        
                        m_SpreadSheet.Col = 2;
                        m_SpreadSheet.Row = 2;
                        m_SpreadSheet.Text = l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strEnergyDeviationLimit;

                        m_SpreadSheet.Col = 2;
                        m_SpreadSheet.Row = 3;
                        m_SpreadSheet.Text = l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.m_strCalcCalGasEnergyVal;
                        
                        // Row 3, column 2 is still the current cell, so the cyan, locked,
                        // protected styling below is set on the calculated value cell.
                        Color l_CellBgColor = Color.Cyan;
                        // disable editing
                        m_SpreadSheet.BackColor = l_CellBgColor;
                        m_SpreadSheet.BackColorStyle = FPUSpreadADO.BackColorStyleConstants.BackColorStyleUnderGrid;
                        m_SpreadSheet.CellType = FPUSpreadADO.CellTypeConstants.CellTypeStaticText;
                        m_SpreadSheet.TypeHAlign = FPUSpreadADO.TypeHAlignConstants.TypeHAlignLeft;
                        m_SpreadSheet.Lock = true;
                        m_SpreadSheet.Protect = true;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(this, e.Message, "MON2020");
                    }
                }
            }
        }

        /// <summary>
        /// Called on each timer tick. IsChangeModuleFinishedOnLOI returning true closes the wizard
        /// silently. Otherwise IsGCTimeout returning true shows a message first. Both close with
        /// CMW_FINISH_TIMEDOUT; with neither, the page stays as it is.
        /// </summary>
        protected void OnPageTimeout()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;
            bool l_bFinishMsgToBeDispd = false;
            bool l_bCloseDlg = false;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
            {
                if (true == l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.IsChangeModuleFinishedOnLOI())
                {
                    l_bCloseDlg = true;
                }
                else
                {
                    /*Check the status of GC communication*/
                    if (l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.IsGCTimeout())
                    {
                        l_bFinishMsgToBeDispd = true;
                        l_bCloseDlg = true;                        
                    }
                }

                if (l_bCloseDlg)
                {
                    // Stopped before the modal message box, because a Windows Forms timer keeps
                    // ticking while the box is open and would run further checks.
                    pageTimer.Enabled = false;
                    if (l_bFinishMsgToBeDispd)
                    {
                         MessageBox.Show(this, "Module Validation Assistant closing due to page timeout", "MON2020",
                              MessageBoxButtons.OK);
                    }
                    l_ptrChgModuleWizardBase.CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_FINISH_TIMEDOUT, false);
                }
            }
        }

        /// <summary>
        /// Checks column 2 of rows 1 and 2 only. Each must be non-empty, parse as a double in the
        /// current culture, and lie within the inclusive range from GetCVColumnMinMaxValue. Row 2
        /// is checked even when row 1 fails, all messages are joined into one box, and false is
        /// returned if any check failed.
        /// </summary>
        protected bool ValidateSpreadData()
        {
            string l_strPrintMessage = null;
            string l_strTempMsg = null;
            bool l_bValidateStatus = true;
            double LdCalGasEnergyVal = 0;
            double LdCalGasEnergyUL, LdCalGasEnergyLL, LdEnergyDevLimitUL, LdEnergyDevLimitLL;

            ChangeModuleWizard l_ptrChgModuleWizardBase = null;
            l_strPrintMessage = "";
            LdCalGasEnergyVal = 0;

            l_bValidateStatus = true;


            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;
            try
            {

                l_strTempMsg = "";

                // first row and column - Cal Gas Energy Value
                m_SpreadSheet.Col = 2;
                m_SpreadSheet.Row = 1;
                // For an empty cell, Row is still 1, so switching to Col 0 makes Text the row
                // label used in the message.
                if (1 > m_SpreadSheet.Text.Length)
                {
                    m_SpreadSheet.Col = 0;
                    l_strTempMsg = String.Format("Row: {0} Can't be empty\r\n", m_SpreadSheet.Text);
                    l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                    l_bValidateStatus = false;
                }
                else
                {
                    // The parsed value lands in LdCalGasEnergyVal; row 2 later reuses the same
                    // variable for its own value.
                    if (false == double.TryParse(m_SpreadSheet.Text, out LdCalGasEnergyVal))
                    {
                        m_SpreadSheet.Col = 0;
                        m_SpreadSheet.Row = 1;
                        l_strTempMsg = String.Format("Invalid value at Row: {0}\r\n", m_SpreadSheet.Text);
                        l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                        l_bValidateStatus = false;
                    }
                    else
                    {

                        // The limits start at -1 and are filled through ref by
                        // GetCVColumnMinMaxValue for the named column.
                        LdCalGasEnergyLL = -1;
                        LdCalGasEnergyUL = -1;
                        l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.GetCVColumnMinMaxValue("cal_gas_cert_cv", ref LdCalGasEnergyLL, ref LdCalGasEnergyUL);

                        // Both bounds are inclusive. With limits 10 and 20, the values 10 and 20
                        // pass, 9.5 gives the lower-limit message, and 25 gives Row: Cal Gas
                        // Energy Value exceeding its upper limit. Limit is 20.
                        if (LdCalGasEnergyLL > LdCalGasEnergyVal)
                        {
                            m_SpreadSheet.Col = 0;
                            m_SpreadSheet.Row = 1;
                            l_strTempMsg = String.Format("Row: {0} value lower than its limit. Limit is {1}\r\n", m_SpreadSheet.Text, LdCalGasEnergyLL.ToString());
                            l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                            l_bValidateStatus = false;
                        }
                        else
                        {
                            if (LdCalGasEnergyUL < LdCalGasEnergyVal)
                            {
                                m_SpreadSheet.Col = 0;
                                m_SpreadSheet.Row = 1;
                                l_strTempMsg = String.Format("Row: {0} exceeding its upper limit. Limit is {1}\r\n", m_SpreadSheet.Text, LdCalGasEnergyUL.ToString());
                                l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                                l_bValidateStatus = false;
                            }
                        }
                    }
                }

                // second row and column - Energy Deviation Limit
                m_SpreadSheet.Col = 2;
                m_SpreadSheet.Row = 2;
                // Row 2 repeats the same three checks, taking its range from a different column
                // name.
                if (1 > m_SpreadSheet.Text.Length)
                {
                    m_SpreadSheet.Col = 0;
                    l_strTempMsg = String.Format("Row: {0} Can't be empty\r\n", m_SpreadSheet.Text);
                    l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                    l_bValidateStatus = false;
                }
                else
                {
                    if (false == double.TryParse(m_SpreadSheet.Text, out LdCalGasEnergyVal))
                    {
                        m_SpreadSheet.Col = 0;
                        m_SpreadSheet.Row = 2;
                        l_strTempMsg = String.Format("Invalid value at Row: {0}\r\n", m_SpreadSheet.Text);
                        l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                        l_bValidateStatus = false;
                    }
                    else
                    {
                        LdEnergyDevLimitLL = -1;
                        LdEnergyDevLimitUL = -1;
                        l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.GetCVColumnMinMaxValue("cv_check_allowed_dev", ref LdEnergyDevLimitLL, ref LdEnergyDevLimitUL);

                        if (LdEnergyDevLimitLL > LdCalGasEnergyVal)
                        {
                            m_SpreadSheet.Col = 0;
                            m_SpreadSheet.Row = 2;
                            l_strTempMsg = String.Format("Row: {0} value lower than its limit. Limit is {1}\r\n", m_SpreadSheet.Text, LdEnergyDevLimitLL.ToString());
                            l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                            l_bValidateStatus = false;
                        }
                        else
                        {
                            if (LdEnergyDevLimitUL < LdCalGasEnergyVal)
                            {
                                m_SpreadSheet.Col = 0;
                                m_SpreadSheet.Row = 2;
                                l_strTempMsg = String.Format("Row: {0} exceeding its upper limit. Limit is {1}\r\n", m_SpreadSheet.Text, LdEnergyDevLimitUL.ToString());
                                l_strPrintMessage = l_strPrintMessage + l_strTempMsg;
                                l_bValidateStatus = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception gets its own box and keeps the user on the page. Lines collected
                // before it still follow if a check had already failed.
                MessageBox.Show(this, e.Message, "MON2020");
                l_bValidateStatus = false;
            }

            /* Dispplay possible error messages before return.*/
            if (0 < l_strPrintMessage.Length)
            {
                MessageBox.Show(this, l_strPrintMessage, "MON2020");
            }

            // True only when every check passed and no exception occurred.
            return l_bValidateStatus;
        }

        /// <summary>
        /// Runs on the UI thread at the one-second interval while the page is active.
        /// </summary>
        private void OnTimerEvent(System.Object sender,System.EventArgs e)
        {
            OnPageTimeout();
        }
      
       
        private void OnEditModeEvent(object sender, AxFPUSpreadADO._DSpreadEvents_EditModeEvent e)
        {
            m_sEditMode = e.mode;
        }

       
        /// <summary>
        /// Cancelling any move whose target is column 1 keeps the cursor where it was instead of
        /// landing on a locked unit cell.
        /// </summary>
        private void OnLeaveCell(object sender, AxFPUSpreadADO._DSpreadEvents_LeaveCellEvent e)
        {
            if (1 == e.newCol)
            {
                e.cancel = true;
            }
        } 
    }       
}
