using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace XPCLR
{
	/// <summary>
	/// The do_cal commands used are 3 for full scale (step 3), 0 for update (Finish) and 4 for
	/// restore (Cancel, or closing before Finish).
	/// </summary>
	public class AICalWizard : WizardForm
	{
		private System.ComponentModel.Container components = null;
		private int				m_nAINum;
		private bool			m_bFinish;
		private	XPTABLE2		m_hAIConfigTable;
		private XPHelp			m_hxpHelp;

		public CXPCalibrationWizard							m_ptrCalibrationWizardExt;

		public AICalWizard()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Pages are added in step order, which each page's "Step n of 4" subtitle assumes.
			Controls.Add (new AIFirstPage());
			Controls.Add (new AISecondPage());
			Controls.Add (new AIThirdPage());
			Controls.Add (new AIFourthPage());

			//
			// These Initializations are required before any functions can be called by the Clients
			//
			m_nAINum = 1;
			m_bFinish = false;
			m_hAIConfigTable = new XPTABLE2();
			m_hxpHelp = new XPHelp();

		}

		// Component overrides dispose to clean up the component list.
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try 
				{
					if (components != null)
						components.Dispose();
				} 
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AICalWizard));
			SuspendLayout();
			// 
			// AICalWizard
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Location = new System.Drawing.Point(0, 245);
			Name = "AICalWizard";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Analog Input Calibration Assistant";

			FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AICalWizard_FormClosing);
			m_backButton.Location = new System.Drawing.Point(188, 246);
			m_nextButton.Location = new System.Drawing.Point(263, 246);
			m_cancelButton.Click += new EventHandler(this.m_cancelButton_Click);
			m_cancelButton.Location = new System.Drawing.Point(348, 246);
			m_finishButton.Location = new System.Drawing.Point(263, 246);
			m_separator.Location = new System.Drawing.Point(4, 232);

			ClientSize = new System.Drawing.Size(443, 281);
			ResumeLayout(false);
		}
		#endregion
		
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
		}

		public XPTABLE2 AIConfigTable
		{
			get
			{
				return m_hAIConfigTable;
			}

			set
			{
				m_hAIConfigTable = value;
			}
		}

		public void SetAINum(int nAINum)
		{
			m_nAINum = nAINum;
		}

		public int GetAINum()
		{
			return m_nAINum;
		}

		/// <summary>
		/// Writes nCmd to the do_cal column of this input's row. For example, AI 2 uses row 1 and
		/// needs GetStoredRows() of at least 2. Returns false after a message box on a bad index or
		/// a failed write.
		/// </summary>
		public bool WriteAIConfigTable(int nCmd)
		{

			int				nIndx;
			bool			bRetVal = false;
			string			strErrMsg = null;

			nIndx = GetAINum() - 1;

			int nTotalRows = AIConfigTable.GetStoredRows();
			if( (nIndx >= 0) && (nIndx < nTotalRows))
			{
				AIConfigTable.Set("do_cal", nIndx, nCmd);
				if( AIConfigTable.WriteTableData() == false)
				{
					MessageBox.Show( "Error writting to the Analog Input Config table");
				}
				else
				{
					bRetVal = true;
				}
			}
			else
			{
				// Reports the 0-based row rather than the AI number, so AI 1 with an empty table
				// shows index 0.
				strErrMsg = "Invalid Analog Input Index " + nIndx;
				MessageBox.Show( strErrMsg);
			}

			return bRetVal;
		}

		public void EnableCancelButton(bool bEnable)
		{
			m_cancelButton.Enabled = bEnable;
		}

		public string GetAITitle()
		{
			string	retArg = "Analog Input " ;
			retArg += GetAINum();
			retArg += " Calibration";

			return retArg;
		}

		/// <summary>
		/// With no calibration extension attached, the check always passes.
		/// </summary>
		public bool PreValidateWizardPage()
		{
			bool retArg = true;

			if (m_ptrCalibrationWizardExt != null)
			{
				if (m_ptrCalibrationWizardExt.IsSecuritySwitchLocked() == true)
				{
					MessageBox.Show( this, "GC is locked - Changes are not allowed", "MON2020");
					retArg = false;
				}
			}

			return retArg;
		}

		//
		// Event Handler for the Cancel Button
		//
		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			// Without an extension, or while the switch is locked, nothing is restored. The finish
			// flag is set either way so FormClosing does not write command 4 a second time.
			if (m_ptrCalibrationWizardExt != null)
			{
				//
				// Reset config table if the GC is not locked
				//
				if (m_ptrCalibrationWizardExt.IsSecuritySwitchLocked() == false)
				{
					//
					// Restore the calibration data to its original value.
					//
					WriteAIConfigTable(4);
				}
					
			}//endif m_ptrCalibrationWizardExt != null

			//
			// Exit Wizard.
			//
			SetFinish(true);
		}

		//
		// Event Handler for Closing and Exiting the Wizard
		//
		private void AICalWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//
			// If Finish has been pressed then no need to do anything
			//
			if( m_bFinish == false)
			{
				//
				// Restore the calibration data to its original value.
				//
				if (m_ptrCalibrationWizardExt != null)
				{
					//
					// Reset config table if the GC is not locked
					//
					if (m_ptrCalibrationWizardExt.IsSecuritySwitchLocked() == false)
					{
						//
						// Restore the calibration data to its original value.
						//
						WriteAIConfigTable(4);
					}
				}
			}
		}

		/// <summary>
		/// This is also set by Cancel. While it is false, closing the form writes command 4 if the
		/// switch is unlocked.
		/// </summary>
		public void SetFinish(bool bFinish)
		{
			m_bFinish = bFinish;
		}
	}
}
