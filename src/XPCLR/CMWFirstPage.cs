/*
 * Runs the first page of a wizard that asks what changed on the GC: the analytical module, the CPU
 * board or a cold boot, or both, plus a configuration file to restore when the CPU board is
 * chosen. OnSetActive rebuilds the checkboxes from the change-module value stored on the
 * ChangeModuleWizard. Every checkbox click or file pick calls EnableDisableNextButton, which keeps
 * Next enabled only while the choices are complete. OnWizardNext checks the choices again and
 * writes the chosen mode and file into the wizard. While the page is active, a timer polls the
 * wizard's extension object and closes the wizard when IsChangeModuleFinishedOnLOI or IsGCTimeout
 * reports true.
 */
using System;
using System.Windows.Forms;

namespace XPCLR
{
	public class CMWFirstPage : SMS.Windows.Forms.WizardPage
	{
		protected System.Windows.Forms.CheckBox m_chkAnalyticalModule;
		protected System.Windows.Forms.Label m_lblConfigFilePath;
		protected System.Windows.Forms.Button m_btnConfigFile;
		protected System.Windows.Forms.CheckBox m_chkCPUBoard;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.OpenFileDialog objBrowseDlg;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Panel m_headerPanel;
		protected System.Windows.Forms.Label m_subtitleLabel;
		/// <summary>
		/// Drives OnPageTimeout. It is enabled in OnSetActive and disabled on Next, in
		/// OnKillActive, and before the wizard is closed on timeout.
		/// </summary>
		private System.Windows.Forms.Timer pageTimer;
		private System.Windows.Forms.Label m_lblFileName;
		private System.ComponentModel.IContainer components = null;

		public CMWFirstPage()
		{
			// This call is required by the Windows.Forms WizardPage Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows.Forms WizardPage Designer generated code
		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.m_chkAnalyticalModule = new System.Windows.Forms.CheckBox();
			this.m_lblConfigFilePath = new System.Windows.Forms.Label();
			this.m_btnConfigFile = new System.Windows.Forms.Button();
			this.m_chkCPUBoard = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_lblFileName = new System.Windows.Forms.Label();
			this.objBrowseDlg = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.pageTimer = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.m_headerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_chkAnalyticalModule
			// 
			this.m_chkAnalyticalModule.AutoSize = true;
			this.m_chkAnalyticalModule.Location = new System.Drawing.Point(17, 12);
			this.m_chkAnalyticalModule.Name = "m_chkAnalyticalModule";
			this.m_chkAnalyticalModule.Size = new System.Drawing.Size(109, 17);
			this.m_chkAnalyticalModule.TabIndex = 0;
			this.m_chkAnalyticalModule.Text = "&Analytical Module";
			this.m_chkAnalyticalModule.UseVisualStyleBackColor = true;
			this.m_chkAnalyticalModule.Click += new System.EventHandler(this.OnClickAnalyticalModuleChkbox);
			// 
			// m_lblConfigFilePath
			// 
			this.m_lblConfigFilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_lblConfigFilePath.Location = new System.Drawing.Point(130, 173);
			this.m_lblConfigFilePath.Name = "m_lblConfigFilePath";
			this.m_lblConfigFilePath.Size = new System.Drawing.Size(316, 44);
			this.m_lblConfigFilePath.TabIndex = 13;
			// 
			// m_btnConfigFile
			// 
			this.m_btnConfigFile.Location = new System.Drawing.Point(259, 133);
			this.m_btnConfigFile.Name = "m_btnConfigFile";
			this.m_btnConfigFile.Size = new System.Drawing.Size(112, 29);
			this.m_btnConfigFile.TabIndex = 12;
			this.m_btnConfigFile.Text = "&Select Config File";
			this.m_btnConfigFile.UseVisualStyleBackColor = true;
			this.m_btnConfigFile.Click += new System.EventHandler(this.OnClickBtnSelectConfigFile);
			// 
			// m_chkCPUBoard
			// 
			this.m_chkCPUBoard.AutoSize = true;
			this.m_chkCPUBoard.Location = new System.Drawing.Point(17, 45);
			this.m_chkCPUBoard.Name = "m_chkCPUBoard";
			this.m_chkCPUBoard.Size = new System.Drawing.Size(198, 17);
			this.m_chkCPUBoard.TabIndex = 1;
			this.m_chkCPUBoard.Text = "C&PU Board Change or GC Cold-Boot";
			this.m_chkCPUBoard.UseVisualStyleBackColor = true;
			this.m_chkCPUBoard.Click += new System.EventHandler(this.OnClickCPUBoardChkbox);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_lblFileName);
			this.groupBox1.Controls.Add(this.m_chkCPUBoard);
			this.groupBox1.Controls.Add(this.m_chkAnalyticalModule);
			this.groupBox1.Location = new System.Drawing.Point(18, 95);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(452, 142);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			// 
			// m_lblFileName
			// 
			this.m_lblFileName.AutoSize = true;
			this.m_lblFileName.Location = new System.Drawing.Point(40, 78);
			this.m_lblFileName.Name = "m_lblFileName";
			this.m_lblFileName.Size = new System.Drawing.Size(54, 13);
			this.m_lblFileName.TabIndex = 2;
			this.m_lblFileName.Text = "File Name";
			// 
			// objBrowseDlg
			// 
			this.objBrowseDlg.DefaultExt = "xcfg";
			this.objBrowseDlg.Filter = "GC Configuration File (*.xcfg)|*.xcfg|Old GC Configuration File (*.gccfg)|*.gccf" +
				"g||";
			this.objBrowseDlg.RestoreDirectory = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 76);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(141, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Please select what changed";
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(13, 26);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(470, 30);
			this.m_titleLabel.TabIndex = 7;
			this.m_titleLabel.Text = "The Analytical Module or the CPU board has been changed, or the GC has been cold-" +
				"booted ";
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Controls.Add(this.m_titleLabel);
			this.m_headerPanel.Controls.Add(this.m_subtitleLabel);
			this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(491, 60);
			this.m_headerPanel.TabIndex = 9;
			// 
			// m_subtitleLabel
			// 
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(13, 10);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.TabIndex = 6;
			this.m_subtitleLabel.Text = "Step 1 of 5";
			// 
			// pageTimer
			// 
			this.pageTimer.Tick += new System.EventHandler(this.OnTimerEvent);
			// 
			// CMWFirstPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lblConfigFilePath);
			this.Controls.Add(this.m_btnConfigFile);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_headerPanel);
			this.Name = "CMWFirstPage";
			this.Size = new System.Drawing.Size(489, 261);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.m_headerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns null on every failed check, after a message where one applies, and "" once the
		/// choices are stored in the wizard.
		/// </summary>
		protected override string OnWizardNext()
		{
			
			ChangeModuleWizard objWizard = null;

			objWizard = (ChangeModuleWizard)Wizard;

			if(objWizard.PreValidateWizardPage() == false)
				return null;


			// The collection is cleared before the checks below run, so even a rejected Next
			// leaves it empty.
			objWizard.m_Collection.Clear();

			if(m_chkAnalyticalModule.Checked == false && m_chkCPUBoard.Checked == false)
			{
				MessageBox.Show(this, "Please select what is changed on GC", 
                    "MON2020");
				return null;
			}
				
			// Repeats the rule from EnableDisableNextButton: choosing the CPU board requires a
			// selected file path.
			if(m_chkCPUBoard.Checked == true &&
				m_lblConfigFilePath.Text.Length == 0)
			{
				MessageBox.Show(this, "Please select configuration file to restore", 
                    "MON2020");
				return null;
			}

			// Both boxes checked selects RESTORE_CONFIG_ANALYTICAL_MODULE, and the CPU board alone
			// selects RESTORE_CONFIG_OPERATOR_PANEL. Both restore modes store the bare file name
			// (SafeFileName) and the full path from the label, and mark the configuration as not
			// yet restored.
			if(m_chkAnalyticalModule.Checked == true && m_chkCPUBoard.Checked == true)
			{
				objWizard.SetChangeModule(CHANGE_MODULE.RESTORE_CONFIG_ANALYTICAL_MODULE);

				objWizard.m_strConfigFileName = objBrowseDlg.SafeFileName;
				objWizard.m_strConfigPath = m_lblConfigFilePath.Text;
				objWizard.m_bIsConfigurationRestored = false;
			}
            else if (m_chkAnalyticalModule.Checked == true)
            {
                objWizard.SetChangeModule(CHANGE_MODULE.ANALYTICAL_MODULE_CHANGED);
            }
			else if(m_chkCPUBoard.Checked == true)
			{
				objWizard.SetChangeModule(CHANGE_MODULE.RESTORE_CONFIG_OPERATOR_PANEL);
				objWizard.m_strConfigFileName = objBrowseDlg.SafeFileName;
				objWizard.m_strConfigPath = m_lblConfigFilePath.Text;
				objWizard.m_bIsConfigurationRestored = false;
			}	
			
			// Stops polling before the page is left, so no timeout check runs against a page that
			// is no longer shown.
			pageTimer.Enabled = false;

			if(objWizard.m_ptrChangeModuleExt != null)
			{
				objWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();
			}

			return "";
			
		}

		/// <summary>
		/// Only three modes are handled here. For any other value, the checkboxes keep whatever
		/// state they already had.
		/// </summary>
		protected override bool OnSetActive() 
		{
			ChangeModuleWizard objWizard = (ChangeModuleWizard)Wizard;
			CHANGE_MODULE enmModule = objWizard.GetChangeModule();

			switch (enmModule)
			{
				case CHANGE_MODULE.ANALYTICAL_MODULE_CHANGED:			// set/Check Analytical Module
					m_chkAnalyticalModule.Checked = true;
					this.m_btnConfigFile.Enabled = false;
					break;

				case CHANGE_MODULE.RESTORE_CONFIG_OPERATOR_PANEL:		// set/Check OP
					// In this case the analytical box is unchecked and disabled only for that
					// start status. Otherwise its earlier state is kept.
					if (objWizard.m_enmModuleValStartStatus == XP_MODULE_VAL_START_STATUS.OP_ANALYTICAL_MOD_CHANGED)
					{
						// if we have just started the wizard and the Analytical mod was changed
						// then we don't allow the OP to reset the Analytical Module 
						m_chkAnalyticalModule.Checked = false;
						m_chkAnalyticalModule.Enabled = false;
					}
					m_chkCPUBoard.Checked = true;
					this.m_lblConfigFilePath.Text = objWizard.m_strConfigPath;
					m_btnConfigFile.Enabled = true;
					break;

				case CHANGE_MODULE.RESTORE_CONFIG_ANALYTICAL_MODULE:	// Check Analytical Module and OP
					m_chkAnalyticalModule.Checked = true;
					m_chkCPUBoard.Checked = true;
					this.m_lblConfigFilePath.Text = objWizard.m_strConfigPath;
					m_btnConfigFile.Enabled = true;
					break;
			}


			// Runs after the switch, so a locked security switch overrides the browse-button
			// enables set above.
			if (objWizard.m_ptrChangeModuleExt != null)
			{
				objWizard.m_ptrChangeModuleExt.ResetTimeoutDBPoint();

				// Disable the configuration file browse button 

				if (objWizard.m_ptrChangeModuleExt.IsSecuritySwitchLocked() == true)
				{
					m_btnConfigFile.Enabled = false;
				}
			}

			// Called after the checkboxes are restored, so the Next button reflects the restored
			// state.
			EnableDisableNextButton();

			objWizard.XpHelp.PageNumber = 1;
			// With a 1000 ms interval, OnPageTimeout runs about once per second while the page is
			// active.
			pageTimer.Enabled = true;
			pageTimer.Interval = 1000;

			return true;
		}

		protected override bool OnKillActive() 
		{
			pageTimer.Enabled = false;

			return true;
		}

		/// <summary>
		/// Returns null when the wizard has no extension object.
		/// </summary>
		protected string GetDefaultConfigFileLocation()
		{
			ChangeModuleWizard objWizard = (ChangeModuleWizard)Wizard;

			String strFileLocation = null;

			if (objWizard.m_ptrChangeModuleExt != null)
			{
				strFileLocation = objWizard.m_ptrChangeModuleExt.GetDefaultFileLocation();
			}

			return strFileLocation;
		}

		protected void OnPageTimeout()
		{
			ChangeModuleWizard objWizard = (ChangeModuleWizard)Wizard;

			if(objWizard.m_ptrChangeModuleExt != null)
			{
				bool bReadyToFinishForm = false;
				bool bFinishedEarly = false;

                bFinishedEarly = objWizard.m_ptrChangeModuleExt.IsChangeModuleFinishedOnLOI();
				

				// Both paths close the wizard with CMW_FINISH_TIMEOUT. Only a real timeout shows
				// the message first.
				if (bFinishedEarly == true)
				{
					bReadyToFinishForm = true;
				}
				else if (objWizard.m_ptrChangeModuleExt.IsGCTimeout())
				{
					// Wizard Timed out
					bReadyToFinishForm = true;
				}
				
				if (bReadyToFinishForm == true)
				{
					// The timer is disabled before the modal message box, because WinForms timers
					// still tick inside its message loop and would repeat the close.
					pageTimer.Enabled = false;

					if (bFinishedEarly == false)
					{
						MessageBox.Show(this, "Module Validation Assistant closing due to page timeout", 
                            "MON2020", MessageBoxButtons.OK);
					}

					objWizard.CloseChangeModuleWizard(XPCLR.CMW_FINISH_STATUS.CMW_FINISH_TIMEOUT, false);
				}
			}
		}

		private void OnClickCPUBoardChkbox(object sender, System.EventArgs e)
		{
			if(m_chkCPUBoard.Checked == true)
			{
				m_btnConfigFile.Enabled = true;
			}
			else if(m_chkCPUBoard.Checked == false)
			{
				// Clearing FileName makes the next browse start again from
				// GetDefaultConfigFileLocation, as shown by the length check in
				// OnClickBtnSelectConfigFile.
				objBrowseDlg.FileName = "";
				objBrowseDlg.InitialDirectory = "";	
				m_btnConfigFile.Enabled = false;
				m_lblConfigFilePath.Text = "";
			}
			EnableDisableNextButton();
		}

		private void OnClickBtnSelectConfigFile(object sender, System.EventArgs e)
		{
			// The default folder is applied only until a file has been picked. After that, the
			// dialog keeps its previous FileName.
			if(objBrowseDlg.FileName.Length == 0)
			{
				objBrowseDlg.InitialDirectory = GetDefaultConfigFileLocation();
			}

			// Cancelling the dialog leaves the existing path label unchanged.
			if(objBrowseDlg.ShowDialog() == DialogResult.OK)
			{
				m_lblConfigFilePath.Text = objBrowseDlg.FileName;
			}

			EnableDisableNextButton();
		}

		private void OnTimerEvent(object sender, System.EventArgs e)
		{
			OnPageTimeout();
		}

		private void OnClickAnalyticalModuleChkbox(object sender, System.EventArgs e)
		{
			EnableDisableNextButton();
		}
	
		/// <summary>
		/// Enable or disable the wizard buttons based on whether input fields are filled.
		/// </summary>
		private void EnableDisableNextButton()
		{
			ChangeModuleWizard objWizard = null;
			objWizard = (ChangeModuleWizard)Wizard;

			// The explicit cast cannot yield null from a wrong type, so this check only guards
			// against Wizard itself being null.
			if(objWizard != null)
			{
				// With nothing checked, or with the CPU board checked but no path, only Help is
				// enabled. Any other case enables Next, so checking the analytical module alone
				// enables Next without a file.
				if(m_chkAnalyticalModule.Checked == false && m_chkCPUBoard.Checked == false)
				{
                    objWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Help);
				}
				else if(m_chkCPUBoard.Checked == true)
				{
					if(m_lblConfigFilePath.Text.Length == 0)
					{
                        objWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Help);
                    }
					else
					{
						objWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Next | SMS.Windows.Forms.WizardButton.Help);
					}
				}
				else
				{
					objWizard.SetWizardButtons(SMS.Windows.Forms.WizardButton.Next |  SMS.Windows.Forms.WizardButton.Help);
				}		
			}

		}
	}
}
