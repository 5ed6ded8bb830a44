/*
 * Runs the second calibration step. The user types the device reading taken while the output sits
 * at zero scale or 4 mA. On Next, the page validates the entry, converts it to mA in
 * engineering-unit mode, and stores it in the wizard as NewZeroAdj. It then sets the output's
 * fixed value to its full-scale value and waits for the status table to report it, using the same
 * ten-read polling and progress bar scheme as AOFirstPage. Errors are shown on textBox1 through
 * errorProvider1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SMS.Windows.Forms;
using System.Threading;

namespace XPCLR
{
	public class AOSecondPage : WizardPage
	{
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label m_subtitleLabel;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Panel m_headerPanel;
		private System.Windows.Forms.Label m_recordval;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label m_description;
		private System.ComponentModel.IContainer components;
		
		#region Constructors
		public AOSecondPage()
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
			this.components = new System.ComponentModel.Container();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.m_recordval = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_description = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(90, 110);
			this.m_progressBar.Maximum = 10;
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(235, 20);
			this.m_progressBar.Step = 1;
			this.m_progressBar.TabIndex = 16;
			this.m_progressBar.Visible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(90, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 20);
			this.label2.TabIndex = 15;
			this.label2.Text = "Click Next to continue.";
			// 
			// m_subtitleLabel
			// 
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(42, 33);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 14);
			this.m_subtitleLabel.TabIndex = 14;
			this.m_subtitleLabel.Text = "Step 2 of 4";
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(20, 10);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(410, 20);
			this.m_titleLabel.TabIndex = 13;
			this.m_titleLabel.Text = "Analog Output Calibration";
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 2);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(540, 59);
			this.m_headerPanel.TabIndex = 12;
			// 
			// m_recordval
			// 
			this.m_recordval.AutoSize = true;
			this.m_recordval.Location = new System.Drawing.Point(90, 146);
			this.m_recordval.Name = "m_recordval";
			this.m_recordval.Size = new System.Drawing.Size(177, 13);
			this.m_recordval.TabIndex = 17;
			this.m_recordval.Text = "Record the current device value, in ";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(90, 170);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(73, 20);
			this.textBox1.TabIndex = 18;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// m_description
			// 
			this.m_description.Location = new System.Drawing.Point(90, 80);
			this.m_description.Name = "m_description";
			this.m_description.Size = new System.Drawing.Size(292, 20);
			this.m_description.TabIndex = 24;
			this.m_description.Text = "The Analog Output is set to 4mA.";
			// 
			// AOSecondPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_description);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.m_recordval);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_subtitleLabel);
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_headerPanel);
			this.Name = "AOSecondPage";
			this.Size = new System.Drawing.Size(544, 376);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	


		#region OnSetActive
		/// <summary>
		/// Rebuilds the prompt and description from the wizard's current mode each time the page is
		/// shown, so a unit change on the first page shows up here. The text box keeps whatever was
		/// typed before.
		/// </summary>
		protected override bool OnSetActive()
		{
			AOCalWizard cw = null;
			string msg = null;
			
			cw = (AOCalWizard) Wizard;

			// Title
			m_titleLabel.Text = cw.GetAOTitle();

			msg = "Record the current device value, in " + cw.GetUnitString();
			m_recordval.Text = msg;
			
			if (cw.GetmAMode())
			{
				m_description.Text ="The Analog Output is set to 4mA.";
			}
			else if (cw.GetEUMode())
			{
				m_description.Text ="The Analog Output is set to Zero Scale.";
			}


			cw.XpHelp.PageNumber = 2;	
	
			return true;
		}
		#endregion	
		

		#region OnWizardNext
		protected override string OnWizardNext()
		{
			AOCalWizard cw = null;
			int status;
			bool result;
			int portNum;
			float fval;
			float fullVal;
			int i;

			cw = (AOCalWizard)Wizard;

			if (cw.PreValidateWizardPage() == false)
			{
				return null;				
			}
			
			try 
			{
				// An empty entry is rejected before parsing. float.Parse throws on text it cannot
				// read under the current culture; both cases end in the catch below.
				if (textBox1.Text.Length == 0) 
				{
					throw new Exception("Please enter the result");
				}

				fval = float.Parse(textBox1.Text);
		
				float delta = 0.0f;

				// In mA mode the entry is used as typed; in engineering-unit mode it is converted
				// to mA first. If the wizard reports neither mode, delta stays 0 and is
				// range-checked as such.
				if (cw.GetmAMode())
				{
					delta = fval;
				}
				else if (cw.GetEUMode())
				{
					delta = cw.ConvertEngineeringUnitTomA(fval);
				}

				
				// Only the lower bound is checked here. The third page checks both bounds.
				if (delta < AOCalWizard.AO_MA_MIN)
				{
					throw new Exception("Value out of range");
				}

				// Save the data
				cw.NewZeroAdj = delta;

				// Clearing the error here removes any earlier message. Note that NewZeroAdj is
				// already stored even if the table write or polling below fails.
				errorProvider1.SetError(textBox1, "");					

				// Same row mapping as the first page: output 1 uses row 0.
				portNum = cw.AONum-1;

				// Get full scale value
				fullVal = 0.0f;
				// fullVal is written to fixed_value and is the value the status loop waits for.
				cw.AOConfigTable.Get("full_scale", portNum, ref fullVal);


				// Set the appropriate value to fixed_value field
				cw.AOConfigTable.Set("fixed_value", portNum, fullVal);

				// Write data to table
				if (cw.AOConfigTable.WriteTableData() == false)
				{
					// This early return happens before the wait cursor and progress bar are set,
					// so there is nothing to restore.
					MessageBox.Show("Unable to write to the Analog Output table");
					return null;
				}
				
				cw.Cursor = Cursors.WaitCursor;

				// Progress Bar
				m_description.Visible = false;
				m_progressBar.Visible = true;
				m_progressBar.Value = 0;
					
				result = true;
				float currVal;
				const int STATUS_TRY_COUNT = 10;	
						

				// Each miss against fullVal steps the bar once and sleeps one second; a read
				// failure ends the loop early with result false.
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
			
					if (currVal == fullVal)
					{
						break;
					}
				
					m_progressBar.PerformStep();
					System.Threading.Thread.Sleep(1000);
				}

				// Only ten misses in a row give status equal to STATUS_TRY_COUNT; an early break
				// from a read failure still takes the fill branch below.
				if (status == STATUS_TRY_COUNT)
				{
					MessageBox.Show("Analog Output Status Table timed out.");
					result = false;
				}
				else
				{
					// For example, a match on the first read (status 0) adds all ten steps here.
					for (i=status; i < STATUS_TRY_COUNT; i++) 
					{
						m_progressBar.PerformStep();
					}
				}

				// This pause runs on every path that does not throw, before the description is
				// shown again.
				System.Threading.Thread.Sleep(1000);

				// Progress Bar
				m_progressBar.Visible = false;
				m_description.Visible = true;

				cw.Cursor = Cursors.Default;
				
				if (result == false)
				{
					return null;					
				}

				return "";
			}
			catch (Exception E) 
			{
				// Any exception in the try, including one from the table calls, is shown on
				// textBox1 and makes the method return null, with the page out of its busy state.
				errorProvider1.SetError(textBox1, E.Message);					
				m_progressBar.Visible = false;
				m_description.Visible = true;
				cw.Cursor = Cursors.Default;
				return null;
			}			
		}
		#endregion

		#region OnWizardBack
		/// <summary>
		/// Going back only requires the wizard's pre-validation; the typed value is neither checked
		/// nor saved.
		/// </summary>
		protected override string OnWizardBack()
		{
			AOCalWizard cw = null;

			cw = (AOCalWizard)Wizard;

			if (cw.PreValidateWizardPage() == false)
			{
				return null;
			}
			return "";
		}
		#endregion		
	}		
}
