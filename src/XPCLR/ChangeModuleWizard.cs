/*
 * Runs the module validation wizard. The constructor picks the module being changed from the start
 * status, adds the pages, and creates one XPChangeModule that every page reaches through
 * m_ptrChangeModuleExt. Pages call PreValidateWizardPage before moving on and call
 * CloseChangeModuleWizard to end the run. The Cancel button, the form's own close, and a page
 * timeout all lead into CloseChangeModuleWizard. For cancel and finish it writes the finish status
 * to the GC config table; when closing is committed it stops the page timers, removes the temp
 * folder and closes the form. m_bFinishWizard records that closing is committed, so FormClosing
 * does not start it a second time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Collections.ObjectModel;

using SMS.Windows.Forms;

namespace XPCLR
{
    //
    // The Main Form
    //
    public class ChangeModuleWizard : WizardForm
    {
        /// <summary>
        /// Config table whose single row receives the finish status and the changed module in
        /// WriteGCConfigTableData.
        /// </summary>
        private XPTABLE2 m_hGCConfigTable;
        /// <summary>
        /// Component data rows that WriteUpdatedComponentValues hands to UpdateCDTTbl; that call is
        /// skipped while the collection is empty.
        /// </summary>
        public Collection<ComponentDataTbl> m_Collection;
        private System.ComponentModel.Container components;
        private CHANGE_MODULE m_enmChangeModule;
        private XPHelp m_hxpHelp;

        /// <summary>
        /// Shared by all pages; the ChangeModule property exposes this same field. Several methods
        /// check it for null, but m_cancelButton_Click and OnCloseForm call it without a check.
        /// </summary>
        public XPChangeModule m_ptrChangeModuleExt;

        public String m_strConfigFileName;
        public String m_strConfigPath;
        /// <summary>
        /// Folder deleted with all its contents once the wizard commits to closing.
        /// </summary>
        public String m_strTempFoldPath;
        /// <summary>
        /// Set once closing is committed and never cleared. OnCloseForm reads it, so the Close call
        /// made by CloseChangeModuleWizard does not run the cancel prompt again.
        /// </summary>
        public bool m_bFinishWizard;
        public bool m_bIsConfigurationRestored;
        /// <summary>
        /// Pages read this too: the calibration certificate page shows Step 2 of 4 when it is
        /// XP_MVA_OTHER_MODULE_STARTED.
        /// </summary>
        public XP_MODULE_VAL_START_STATUS m_enmModuleValStartStatus;
        public bool m_bIsAutoCalcMethaneEnabled;
        public ChangeModuleWizard(int nModuleValStartStatus)
        {
            bool bInitializeContainer = false;

            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();

                m_enmModuleValStartStatus = (XP_MODULE_VAL_START_STATUS)nModuleValStartStatus;
                // Only XP_MVA_COMP_MODULE_STARTED selects COMPLETE_MODULE; every other status
                // selects MEASUREMENT_MODULE, including an int with no enum name.
                if (m_enmModuleValStartStatus == XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED)
                {
                    m_enmChangeModule = CHANGE_MODULE.COMPLETE_MODULE;
                }
                else
                {
                    m_enmChangeModule = CHANGE_MODULE.MEASUREMENT_MODULE;
                }

                m_strConfigPath = "";
                m_strConfigFileName = "";
                m_strTempFoldPath = "";
                m_hGCConfigTable = new XPTABLE2();
                m_ptrChangeModuleExt = new XPChangeModule();
                m_bIsConfigurationRestored = true;
                m_bIsAutoCalcMethaneEnabled = true;

                // When another module was started, the first page is left out and the page list
                // starts with CMWSecondPage.
                if (XP_MODULE_VAL_START_STATUS.XP_MVA_OTHER_MODULE_STARTED != m_enmModuleValStartStatus)
                {
                    Controls.Add(new CMWFirstPage());
                }

                Controls.Add(new CMWSecondPage());
                Controls.Add(new CMWCalibCertPage());
                Controls.Add(new CMWEditCVDataPage());
                Controls.Add(new CMWThirdPage());

                m_Collection = new Collection<ComponentDataTbl>();
                m_Collection.Clear();
                m_bFinishWizard = false;
                m_hxpHelp = new XPHelp();
                bInitializeContainer = true;
            }
            finally
            {
                // If anything above throws, the form is disposed before the exception leaves the
                // constructor.
                if (bInitializeContainer == false)
                    base.Dispose(true);
            }
        } // ChangeModuleWizard

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // base.Dispose runs in finally, so the form is released even if disposing the
                // components throws.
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
        } // Dispose
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        } // DisposeComponents

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeModuleWizard));
            this.SuspendLayout();

            this.m_cancelButton.Text = "&Cancel";
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnCloseForm);

            // 
            // ChangeModuleWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 361);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 245);
            this.Name = "ChangeModuleWizard";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Module Validation";
            this.ResumeLayout(false);
        }
        public void SetChangeModule(CHANGE_MODULE enmChangeModule)
        {
            m_enmChangeModule = enmChangeModule;
        }  // SetChangeModule

        public CHANGE_MODULE GetChangeModule()
        {
            return m_enmChangeModule;
        }  // GetChangeModule


        public XPTABLE2 GCConfigTable
        {
            get
            {
                return m_hGCConfigTable;
            }
            set
            {
                m_hGCConfigTable = value;
            }
        } // GCConfigTable


        public XPChangeModule ChangeModule
        {
            get
            {
                return m_ptrChangeModuleExt;
            }
            set
            {
                m_ptrChangeModuleExt = value;
            }
        } // ChangeModule


        public XPHelp XpHelp
        {
            get
            {
                return m_hxpHelp;
            }
            set
            {
                m_hxpHelp = value;
            }
        } // XpHelp


        /// <summary>
        /// Returns false when the GC security switch is locked, after telling the user; with no
        /// XPChangeModule it returns true. Pages return null from OnWizardNext and OnWizardBack
        /// when this is false.
        /// </summary>
        public bool PreValidateWizardPage()
        {
            bool bIsPreValidPage = true;
            if (m_ptrChangeModuleExt != null)
            {
                if (true == this.m_ptrChangeModuleExt.IsSecuritySwitchLocked())
                {
                    MessageBox.Show(this, "GC is locked - Changes are not allowed", "MON2020");
                    bIsPreValidPage = false;
                }

            }
            return bIsPreValidPage;
        } // PreValidateWizardPage


        public void WriteUpdatedComponentValues()
        {
            if ((m_Collection.Count > 0) && (m_ptrChangeModuleExt != null))
            {
                m_ptrChangeModuleExt.UpdateCDTTbl(m_Collection);
            }
        } // WriteUpdatedComponentValues


        /// <summary>
        /// Writes only when the table reads successfully and holds exactly one row, which is row 0.
        /// Cancel writes CMW_CM_CANCEL and CMW_CM_NO_CHANGE; finish writes CMW_CM_FINISHED and the
        /// current m_enmChangeModule. A column missing from the table is skipped without failing.
        /// Any other status changes no column but still writes the table back. A row count other
        /// than one skips everything and shows no message.
        /// </summary>
        public void WriteGCConfigTableData(CMW_FINISH_STATUS enmCMWStatus)
        {
            if (null != m_hGCConfigTable)
            {
                if (true == m_hGCConfigTable.ReadTableData())
                {
                    if (m_hGCConfigTable.GetStoredRows() == 1)
                    {
                        if (CMW_FINISH_STATUS.CMW_CM_CANCEL == enmCMWStatus)
                        {
                            if (true == m_hGCConfigTable.IsValidColumn("change_module_finish"))
                            {
                                m_hGCConfigTable.Set("change_module_finish", 0, (int)CMW_FINISH_STATUS.CMW_CM_CANCEL);
                            }
                            if (true == m_hGCConfigTable.IsValidColumn("changed_module"))
                            {
                                m_hGCConfigTable.Set("changed_module", 0, (int)CHANGE_MODULE.CMW_CM_NO_CHANGE);
                            }

                        }

                        else if (CMW_FINISH_STATUS.CMW_CM_FINISHED == enmCMWStatus)
                        {
                            if (true == m_hGCConfigTable.IsValidColumn("change_module_finish"))
                            {
                                m_hGCConfigTable.Set("change_module_finish", 0, (int)CMW_FINISH_STATUS.CMW_CM_FINISHED);
                            }
                            if (true == m_hGCConfigTable.IsValidColumn("changed_module"))
                            {
                                m_hGCConfigTable.Set("changed_module", 0, (int)m_enmChangeModule);
                            }
                        }
                        if (false == m_hGCConfigTable.WriteTableData())
                        {
                            MessageBox.Show(this, "Failed to write table data", "MON2020");
                        }

                    }
                }
                else
                {
                    MessageBox.Show(this, "Failed to read table data", "MON2020");
                }

            }
        } // WriteGCConfigTableData


        /// <summary>
        /// Cancel asks for confirmation unless bForceCloseCMW is true. Yes writes the cancel status
        /// and commits closing; No sets DialogResult to None and leaves the form open. Finish
        /// writes its status and commits. Any other status, such as CMW_CM_CLOSED, commits without
        /// touching the config table.
        /// </summary>
        public void CloseChangeModuleWizard(CMW_FINISH_STATUS enmCMWStatus, bool bForceCloseCMW)
        {
            switch (enmCMWStatus)
            {
                case CMW_FINISH_STATUS.CMW_CM_CANCEL:
                    if (false == bForceCloseCMW)
                    {
                        if ((MessageBox.Show(this, "Do you want to Cancel?", "MON2020", MessageBoxButtons.YesNo)) == DialogResult.Yes)
                        {
                            DialogResult = DialogResult.Yes;
                        }
                        else
                        {
                            DialogResult = DialogResult.None;
                        }
                    }
                    else
                    {
                        DialogResult = DialogResult.Yes;
                    }

                    if (DialogResult == DialogResult.Yes)
                    {
                        WriteGCConfigTableData(enmCMWStatus);
                        m_bFinishWizard = true;
                    }

                    break;
                case CMW_FINISH_STATUS.CMW_CM_FINISHED:
                    WriteGCConfigTableData(enmCMWStatus);
                    m_bFinishWizard = true;
                    break;
                default:
                    m_bFinishWizard = true;
                    break;
            }
            // m_bFinishWizard is already true here, so the FormClosing raised by Close below
            // passes through OnCloseForm without another prompt.
            if (m_bFinishWizard == true)
            {
                // Timers stop first so that no page tick can start another close while this one is
                // under way.
                KillAllPageTimer();
                if (System.IO.Directory.Exists(m_strTempFoldPath))
                {
                    Directory.Delete(m_strTempFoldPath, true);
                }

                if (null != m_ptrChangeModuleExt)
                {
                    // The start DB point is reset only when the security switch is not locked.
                    if (false == m_ptrChangeModuleExt.IsSecuritySwitchLocked())
                    {
                        m_ptrChangeModuleExt.ResetChangeModuleStartDBPoint();
                    }
                }

                this.Close();
            }

        }

        private void m_cancelButton_Click(Object sender, EventArgs e)
        {
            // A locked GC closes without asking and without writing the config table; otherwise
            // the user is asked to confirm the cancel.
            if (m_ptrChangeModuleExt.IsSecuritySwitchLocked() == true)
            {
                CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_CM_CLOSED, false);
            }
            else
            {
                CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_CM_CANCEL, false);
            }

        } // m_cancelButton_Click


        private void OnCloseForm(Object sender, FormClosingEventArgs e)
        {
            if (false == m_bFinishWizard)
            {
                // Reached only when closing was not yet committed, such as a close from the title
                // bar. In the locked case the form closes without a prompt.
                if (m_ptrChangeModuleExt.IsSecuritySwitchLocked() == true)
                {
                    CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_CM_CLOSED, false);
                }
                else
                {
                    // If the technician declines cancelling, CloseChangeModuleWizard does not call
                    // Close, and this close is cancelled too.
                    CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_CM_CANCEL, false);
                    e.Cancel = (false == m_bFinishWizard);
                }
            }
        }

        private void KillAllPageTimer()
        {
            // Each page keeps its poll timer in a field of its own; every one of them is stopped.
            foreach (Control ctlPage in Controls)
            {
                // Instance | NonPublic includes protected fields such as a page's pageTimer.
                // Fields holding anything other than a Timer give null from the as-cast and are
                // skipped.
                foreach (System.Reflection.FieldInfo fiField in ctlPage.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                {
                    Timer tmrPage = fiField.GetValue(ctlPage) as Timer;
                    if (tmrPage != null)
                    {
                        tmrPage.Enabled = false;
                    }
                }
            }
        } // KillAllPageTimer
    }
}
