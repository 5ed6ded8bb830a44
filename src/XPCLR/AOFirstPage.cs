/*
 * Runs the first step of the analog output calibration wizard. It restores the unit choice (mA or
 * engineering unit) from the AOCalWizard and records each change back into it. On Next, it puts
 * the selected output into fixed mode with the configured zero-scale value and writes that to the
 * device configuration table. It then polls the status table once a second, up to ten times, until
 * the reported value matches. The page keeps no calibration state of its own; everything goes
 * through the wizard reached via Wizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SMS.Windows.Forms;
using System.Threading;

namespace XPCLR
{
	public class AOFirstPage : WizardPage
	{
		private System.Windows.Forms.Label m_description;
		private System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label m_subtitleLabel;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Panel m_headerPanel;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ProgressBar m_progressBar;
		/// <summary>
		/// components is never assigned in InitializeComponent, so Dispose skips it and only the
		/// base disposal runs.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructors
		public AOFirstPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

	
		private void InitializeComponent()
		{
			this.m_description = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(90, 80);
			this.m_description.Name = "m_description";
			this.m_description.Size = new System.Drawing.Size(292, 39);
			this.m_description.TabIndex = 12;
			this.m_description.Text = "Welcome to the Analog Output Calibration Assistant. This assistant will guide yo" +
				"u through the steps to calibrate the Analog Output.";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(90, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(292, 20);
			this.label2.TabIndex = 11;
			this.label2.Text = "Click Next to continue.";
			// 
			// m_subtitleLabel
			// 
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(42, 33);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.TabIndex = 10;
			this.m_subtitleLabel.Text = "Step 1 of 4";
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(20, 10);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(410, 20);
			this.m_titleLabel.TabIndex = 9;
			this.m_titleLabel.Text = "Analog Output Calibration";
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 1);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(489, 59);
			this.m_headerPanel.TabIndex = 8;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(90, 168);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(40, 17);
			this.radioButton1.TabIndex = 13;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "mA";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(180, 168);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(103, 17);
			this.radioButton2.TabIndex = 14;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Engineering Unit";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(90, 146);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(262, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Select the unit you\'ll use for Analog Output Calibration:";
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(90, 110);
			this.m_progressBar.Maximum = 10;
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(235, 20);
			this.m_progressBar.Step = 1;
			this.m_progressBar.TabIndex = 17;
			this.m_progressBar.Visible = false;
			// 
			// AOFirstPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_subtitleLabel);
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_headerPanel);
			this.Name = "AOFirstPage";
			this.Size = new System.Drawing.Size(502, 337);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		

		
		#region OnSetActive
		/// <summary>
		/// Runs each time the page becomes active: the title is refreshed from the wizard and only
		/// the Next button is enabled.
		/// </summary>
		protected override bool OnSetActive()
		{
			AOCalWizard cw = null;

			cw = (AOCalWizard)Wizard;

			// Title
			m_titleLabel.Text = cw.GetAOTitle();
			
			cw.SetWizardButtons(WizardButton.Next);

			// Set saved unit mode
			if (cw.GetmAMode())
			{
				radioButton1.Checked = true;
				radioButton2.Checked = false;
			}
			else if (cw.GetEUMode())
			{
				radioButton1.Checked = false;
				radioButton2.Checked = true;
			}

			cw.XpHelp.PageNumber = 1;
				
			return true;
		}
		#endregion


		#region radioButton event handlers
		/// <summary>
		/// CheckedChanged is raised both when this button becomes checked and when it is cleared;
		/// the handler forwards to the wizard in either case.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetmAMode();
		}
		
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetEUMode();
		}
		#endregion


		#region Methods to set calibration unit mode
		
		public void SetmAMode()
		{
			AOCalWizard cw;

			cw = (AOCalWizard)Wizard;

			cw.SetmAMode();		
		}
		
		public void SetEUMode()
		{
			AOCalWizard cw;

			cw = (AOCalWizard)Wizard;

			cw.SetEUMode();
		}
		#endregion
		

		#region OnWizardNext
		protected override string OnWizardNext()
		{
			AOCalWizard cw = null;
			int status;
			int portNum;
			float zeroVal;
			bool result;

			cw = (AOCalWizard)Wizard;

			if (cw.PreValidateWizardPage() == false)
			{
				return null;
			}

			// The table row is AONum minus one, so output 1 uses row 0.
			portNum = cw.AONum-1;

			// The wizard is marked changed before the write, so it stays marked even if
			// WriteTableData fails.
			cw.SetChanged(true);
			
			// Set the Analog Output Switch to enabled
			cw.AOConfigTable.Set("switch", portNum, AOCalWizard.AO_SWITCH_FIXED);

			// Set the mininum limit
			cw.AOConfigTable.Set("min_ma", portNum, AOCalWizard.AO_ZEROS_MA);

			// Set the maxinum limit
			cw.AOConfigTable.Set("max_ma", portNum, AOCalWizard.AO_FULLS_MA);
							
			// Get zero scale value
			zeroVal = 0.0f;
			// The zero-scale value read here is both written as fixed_value and used as the target
			// the status loop waits for.
			cw.AOConfigTable.Get("zero_scale", portNum, ref zeroVal);

			// Set the appropriate value to fixed_value field
			cw.AOConfigTable.Set("fixed_value", portNum, zeroVal);

			// Write data to table
			if (cw.AOConfigTable.WriteTableData() == false)
			{
				MessageBox.Show("Unable to write to the Analog Output table");
				return null;
			}
				
			cw.Cursor = Cursors.WaitCursor;

			// Progress Bar
			m_description.Visible = false;
			m_progressBar.Visible = true;
			m_progressBar.Value = 0;
					
			// read Analog Output Status table until calibrated output value is updated
			result = true;
			float currVal;
			int STATUS_TRY_COUNT = 10;			

			// Each pass rereads the status table and compares current_val to zeroVal with exact
			// float equality. A miss advances the bar one step and sleeps one second on the
			// calling thread, so a full timeout blocks for about ten seconds.
			for (status = 0; status < STATUS_TRY_COUNT; status++)
			{
				if (cw.AOStatusTable.ReadTableData() == false)
				{
					MessageBox.Show("Unable to read the Analog Output table");
					result = false;
					break;
				}			

				currVal = 0.0f;
				cw.AOStatusTable.Get("current_val", portNum, ref currVal);
			
				if (currVal == zeroVal)
				{
					break;
				}
				
				m_progressBar.PerformStep();
				System.Threading.Thread.Sleep(1000);
			}

			// status reaches STATUS_TRY_COUNT only when all ten reads missed. A read failure
			// leaves the loop early with status below ten, so the fill loop below also runs in
			// that case while result stays false.
			if (status == STATUS_TRY_COUNT)
			{
				MessageBox.Show("Analog Output Status Table timed out.");
				result = false;
			}
			else
			{
				// Fills the bar up to its Maximum of 10. For example, a match on the third read
				// (status 2) has already stepped twice, so eight more steps are added.
				for (int i=status; i < STATUS_TRY_COUNT; i++) 
				{
					m_progressBar.PerformStep();
				}
			}

			// This one-second pause runs on every path, success or failure, before the description
			// is shown again.
			Thread.Sleep(1000);

			// Progress Bar
			m_progressBar.Visible = false;
			m_description.Visible = true;
					
			cw.Cursor = Cursors.Default;
						
			if (result == false)
			{
				return null;
			}

			// Back is enabled only after a successful pass; failure paths return null and leave
			// the buttons as OnSetActive set them.
			cw.SetWizardButtons(WizardButton.Back|WizardButton.Next);
			
			return "";
		}
		#endregion
	}
}
