using System;
using System.Windows.Forms;

using SMS.Windows.Forms;

namespace XPCLR
{
	//
	// The Cal Certificate Wizard page
	//
	public class CMWCalibCertPage : WizardPage
	{
		private bool m_bIsFeatureAvailable;
		protected System.Windows.Forms.Panel m_headerPanel;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Label m_subtitleLabel;
		protected System.Windows.Forms.TextBox m_ctlCalibCertDetails;
		protected System.Windows.Forms.Timer pageTimer;
		protected System.ComponentModel.IContainer components;

        /// <summary>
        /// If InitializeComponent throws, the flag stays false and the finally block disposes the
        /// partly built page before the exception propagates.
        /// </summary>
        public CMWCalibCertPage()
		{
            bool bInitializeContainer = false;

            try
            {
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
                // Stays false until OnSetActive finds the certificate column; OnWizardNext skips
                // validation while it is false.
                m_bIsFeatureAvailable = false;
                bInitializeContainer = true;

            }
            finally
            {
                if (bInitializeContainer == false)
                    base.Dispose(true);
            }
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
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
		} // Dispose

		private void DisposeComponents()
		{
			if ( components != null )
				{
					components.Dispose();
				}

		} // DisposeComponents

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.m_ctlCalibCertDetails = new System.Windows.Forms.TextBox();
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
			this.m_headerPanel.Size = new System.Drawing.Size(491, 60);
			this.m_headerPanel.TabIndex = 10;
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(13, 26);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(470, 21);
			this.m_titleLabel.TabIndex = 7;
			this.m_titleLabel.Text = "Enter Calibration Certificate Details";
			// 
			// m_subtitleLabel
			// 
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(13, 10);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.TabIndex = 6;
			this.m_subtitleLabel.Text = "Step 3 of 5";
			// 
			// m_ctlCalibCertDetails
			// 
			this.m_ctlCalibCertDetails.Location = new System.Drawing.Point(18, 76);
			this.m_ctlCalibCertDetails.Multiline = true;
			this.m_ctlCalibCertDetails.Name = "m_ctlCalibCertDetails";
			this.m_ctlCalibCertDetails.Size = new System.Drawing.Size(444, 31);
			this.m_ctlCalibCertDetails.TabIndex = 11;
			// 
			// pageTimer
			// 
			this.pageTimer.Tick += new System.EventHandler(this.OnTimerEvent);
			// 
			// CMWCalibCertPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_ctlCalibCertDetails);
			this.Controls.Add(this.m_headerPanel);
			this.Name = "CMWCalibCertPage";
			this.Size = new System.Drawing.Size(489, 261);
			this.m_headerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#region WIZARD_VIRTUAL_MEMBER_FUNCTIONS
		// <summary>
		// This method returns the path for the page that directly follows this page in the wizard.
		// For the last page of the wizard, this method should return and Empty string.
		// </summary>
		protected override string OnWizardNext()
		{
			ChangeModuleWizard hWizard = null;
			hWizard = (ChangeModuleWizard)Wizard;
			 

			// A locked analyzer keeps the technician on this page; returning null cancels
			// navigation.
			if (false == hWizard.PreValidateWizardPage())
				return null;
			//otherwise

			if (m_bIsFeatureAvailable == true)
			{
				// Text is stored only after it validates, so the stored value never holds rejected
				// input.
				if (true == hWizard.m_ptrChangeModuleExt.IsValidCalibrationCertDetails(m_ctlCalibCertDetails.Text))
				{
					hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = m_ctlCalibCertDetails.Text;
				}
				else
				{
					// Invalid details also block navigation, and the timer keeps running while the
					// page stays active.
					return null;
				}
			}

			// Stopping the timer before leaving keeps a tick from closing the wizard during
			// navigation.
			pageTimer.Enabled = false;
			if (hWizard.m_ptrChangeModuleExt != null)
			{
				hWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
			}


			return "";
             
		} // OnWizardNext


        // <summary>
        // This method returns the path for the page that directly precedes this page in the wizard.
        // For the first page of the wizard, this method should return an Empty string.
        // </summary>
        protected override string OnWizardBack()
		{
			ChangeModuleWizard hWizard = null;
            hWizard = (ChangeModuleWizard)Wizard;

			if (false == hWizard.PreValidateWizardPage())
				return null;
			//otherwise

			hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = "__NULL__";
			pageTimer.Enabled = false;
			if (hWizard.m_ptrChangeModuleExt != null)
			{
				hWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
			}

			return "";
		} // OnWizardBack


		
        // <summary>
        // When a page is no longer the active, it is called OnKillActive where the page has the opportunity to cancel its destruction.Returning true
        // from this virtual member function allows the page to destruct. Returning false prevents the active page from being destroyed, and allow
        // to do any necessary input validation.
        // </summary>
        protected override bool OnKillActive()
		{
            pageTimer.Enabled = false;
			return true;

		} 
        //OnKillActive


        // <summary>
        // When a page is selected as the active page, it is called OnSetActive.Returning false from this virtual member function 
        // makes the page active. Returning true will cause the system to activate the next or back page depending upon navigation direction.
        // </summary>
        protected override bool OnSetActive()
		{
			ChangeModuleWizard hWizard = null;
			hWizard = (ChangeModuleWizard)Wizard;			

			// When started for the other module the first page is never added, so this page
			// becomes step 2 of 4 instead of 3 of 5.
			if ((XP_MODULE_VAL_START_STATUS.XP_MVA_OTHER_MODULE_STARTED == hWizard.m_enmModuleValStartStatus))
			{
				m_subtitleLabel.Text = "Step 2 of 4";
			}

            

			hWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Back|
						 	 SMS.Windows.Forms.WizardButton.Next);
			
			if(null != hWizard.m_ptrChangeModuleExt && (true == hWizard.m_ptrChangeModuleExt.IsColumnAvailable("CDT_CV_1", "cal_gas_cert_id")))
			{
				m_bIsFeatureAvailable = true;
				
			}

			// The flag is never cleared, so once the column was seen the feature stays on for
			// later visits.
			if (m_bIsFeatureAvailable == true)
			{
				// Details are fetched only while the marker is present; after a read or a Next,
				// returning shows the kept value without a new read.
				if(0 == hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails.CompareTo("__NULL__"))
				{
					if(null != hWizard.m_ptrChangeModuleExt)
					{
						if (hWizard.m_ptrChangeModuleExt.GetCalibCertificateDetails() == true)
						{
							// A successful read that set nothing still replaces the marker with
							// empty text so the box never shows "__NULL__".
							if(0 == hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails.CompareTo("__NULL__"))
							{
								hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = "";
							}
						}
						else
						{
							hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = "";
							// After a failed read the field is emptied and the page still opens,
							// so the technician can type the details.
							MessageBox.Show(this, "Failed to read Calibration Certificate Details from GC", "MON2020", MessageBoxButtons.OK);
						}
					}

					else
					{
						hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = "";
					}
				}
			}

			else
			{
				// Without the column the box is shown empty and read-only, and OnWizardNext stores
				// nothing.
				hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails = "";
				m_ctlCalibCertDetails.ReadOnly = true;
				m_ctlCalibCertDetails.Enabled = true;

			}

			m_ctlCalibCertDetails.Text =  hWizard.m_ptrChangeModuleExt.m_strCalibrationCertDetails;

			hWizard.XpHelp.PageNumber = 3;
			pageTimer.Enabled = true;
			// Polls once a second for a finished or timed-out state.
			pageTimer.Interval = 1000;
			return true;
		} // OnSetActive

        protected void OnPageTimeout()
		{
			ChangeModuleWizard hWizard = null;
			hWizard = (ChangeModuleWizard)Wizard;

			if (null != hWizard.m_ptrChangeModuleExt)
			{
				bool bReadyToFinishForm = false;
				bool bGCTimeout = false;

				// A finish reported elsewhere closes the wizard silently; only a timeout shows a
				// message first.
				if (hWizard.m_ptrChangeModuleExt.IsChangeModuleFinishedOnLOI() == true)
				{
					bReadyToFinishForm = true;
				}
				else if(true == hWizard.m_ptrChangeModuleExt.IsGCTimeout())
				{
					bGCTimeout = true;
					bReadyToFinishForm = true;
				}
				if (bReadyToFinishForm == true)
				{
					// The timer stops before the message box so ticks cannot queue while the modal
					// dialog is open.
					pageTimer.Enabled = false;
					if (bGCTimeout == true)
					{
						MessageBox.Show(this, "Module Validation Assistant closing due to page timeout", "MON2020", MessageBoxButtons.OK);
					}
					// Closed status skips the confirmation and writes nothing to the configuration
					// table.
					hWizard.CloseChangeModuleWizard(CMW_FINISH_STATUS.CMW_CM_CLOSED, false);
				}
			}
		} // OnPageTimeout

		private void OnTimerEvent(object sender, EventArgs e)
		{
			OnPageTimeout();
		}
		#endregion
	}
}
