/*
 * Final wizard page, telling the user the GC will warm start and run the module validation. Finish
 * writes the calorific values to the GC through the module extension object, then closes the
 * wizard with a normal status. Back restores the Back and Next buttons and resets the timeout
 * point. While the page is active, a one-second timer calls OnPageTimeout, which closes the wizard
 * with a timed-out status when the change is reported finished on LOI or GC communication times
 * out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SMS.Windows.Forms;
using System.Windows.Forms;

namespace XPCLR
{   
    public class CMWThirdPage : WizardPage
    {
        protected Panel m_headerPanel;
        protected Label m_titleLabel;
        protected Label m_subtitleLabel;
        private Label label1;
        private Timer pageTimer;

        /// <summary>
        /// Required field for the Windows Forms designer
        /// </summary>
        private IContainer components;

        public CMWThirdPage() : base()
        {
            // This call is required by the Windows Form Designer
            InitializeComponent();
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
            components = new System.ComponentModel.Container();
            this.m_headerPanel = new System.Windows.Forms.Panel();
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_subtitleLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pageTimer = new System.Windows.Forms.Timer(this.components);
            this.m_headerPanel.SuspendLayout();
            this.SuspendLayout();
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
            // m_titleLabel
            // 
            this.m_titleLabel.BackColor = System.Drawing.Color.White;
            this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_titleLabel.Location = new System.Drawing.Point(13, 30);
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.Size = new System.Drawing.Size(410, 20);
            this.m_titleLabel.TabIndex = 7;
            this.m_titleLabel.Text = "Click Finish to close the assistant";
            // 
            // m_subtitleLabel
            // 
            this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
            this.m_subtitleLabel.Location = new System.Drawing.Point(13, 10);
            this.m_subtitleLabel.Name = "m_subtitleLabel";
            this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
            this.m_subtitleLabel.TabIndex = 6;
            this.m_subtitleLabel.Text = "Step 5 of 5";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(258, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "GC will warm start and then run the Module Validation";
            // 
            // pageTimer
            // 
            this.pageTimer.Tick += new System.EventHandler(this.OnTimerEvent);
            // 
            // CMWThirdPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_headerPanel);
            this.Controls.Add(this.label1);
            this.Name = "CMWThirdPage";
            this.Size = new System.Drawing.Size(489, 259);
            this.m_headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Returns false without writing or closing when PreValidateWizardPage fails. Otherwise
        /// WriteCalorificValuesToGC runs only if the module extension object exists, and the wizard
        /// is closed in either case.
        /// </summary>
        protected override bool OnWizardFinish()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            if (false == l_ptrChgModuleWizardBase.PreValidateWizardPage())
                return false;

            if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
            {
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.WriteCalorificValuesToGC();
            }

            l_ptrChgModuleWizardBase.CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_FINISH_NORMAL, false);
            pageTimer.Enabled = false;

            return true;
        }

        protected override bool OnSetActive()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            // When validation was started from a run, the sequence has one step fewer, so Step 5
            // of 5 becomes Step 4 of 4.
            if (XP_MODULE_VAL_START_STATUS.ENUM_MODULE_VAL_START_FROM_RUN == l_ptrChgModuleWizardBase.m_enmModuleValStartStatus)
            {
                m_subtitleLabel.Text = "Step 4 of 4";
            }

            // While this page is shown, the timer runs OnPageTimeout once a second.
            pageTimer.Enabled = true;
            pageTimer.Interval = 1000;
            // On this last page, Finish takes the place of Next.
            l_ptrChgModuleWizardBase.SetWizardButtons(WizardButton.Back | WizardButton.Finish);
            l_ptrChgModuleWizardBase.XpHelp.PageNumber = 5;
            return true;
        }

        protected override string OnWizardBack()
        {
            ChangeModuleWizard l_ptrChgModuleWizardBase = null;

            l_ptrChgModuleWizardBase = (ChangeModuleWizard)Wizard;

            if (false == l_ptrChgModuleWizardBase.PreValidateWizardPage())
                return null;

            // Puts the buttons back to Back and Next before leaving, undoing the Finish set in
            // OnSetActive.
            l_ptrChgModuleWizardBase.SetWizardButtons(WizardButton.Back | WizardButton.Next);
            pageTimer.Enabled = false;

            if (null != l_ptrChgModuleWizardBase.m_ptrChangeModuleExt)
            {
                l_ptrChgModuleWizardBase.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
            }
            return "";
        }
        protected override bool OnKillActive()
        {
            pageTimer.Enabled = false;

            return true;
        }

        /// <summary>
        /// Same polling as the energy value page: a finish on LOI closes silently, while a GC
        /// timeout shows a message first. Both close with CMW_FINISH_TIMEDOUT.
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
                    // Stopped before the modal box so that further ticks do not run more checks
                    // while it is open.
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

        private void OnTimerEvent(System.Object sender,System.EventArgs e)
        {
            OnPageTimeout();
        } 
    }
}
