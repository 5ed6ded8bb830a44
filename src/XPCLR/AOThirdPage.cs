/*
 * Runs the third calibration step. The user types the device reading taken at full scale or 20 mA;
 * on Next, the entry is converted to mA if needed, checked against both mA limits, and stored in
 * the wizard as NewFullAdj. Unlike the second page, it writes nothing to the device tables and
 * does no polling. Failures are shown on textBox1 through errorProvider1 and make OnWizardNext
 * return null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace XPCLR
{
	public class AOThirdPage : WizardPage
	{
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label m_subtitleLabel;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Panel m_headerPanel;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label m_recordval;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label m_description;
		private System.ComponentModel.IContainer components;
		#region Constructors
		public AOThirdPage()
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.m_recordval = new System.Windows.Forms.Label();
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
			this.m_progressBar.TabIndex = 20;
			this.m_progressBar.Visible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(90, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 20);
			this.label2.TabIndex = 19;
			this.label2.Text = "Click Next to continue.";
			// 
			// m_subtitleLabel
			// 
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(42, 33);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 14);
			this.m_subtitleLabel.TabIndex = 18;
			this.m_subtitleLabel.Text = "Step 3 of 4";
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(20, 10);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(410, 20);
			this.m_titleLabel.TabIndex = 17;
			this.m_titleLabel.Text = "Analog Output Calibration";
			// 
			// m_headerPanel
			// 
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 2);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(509, 59);
			this.m_headerPanel.TabIndex = 16;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(90, 170);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(73, 20);
			this.textBox1.TabIndex = 22;
			// 
			// m_recordval
			// 
			this.m_recordval.AutoSize = true;
			this.m_recordval.Location = new System.Drawing.Point(90, 146);
			this.m_recordval.Name = "m_recordval";
			this.m_recordval.Size = new System.Drawing.Size(177, 13);
			this.m_recordval.TabIndex = 21;
			this.m_recordval.Text = "Record the current device value, in ";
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
			this.m_description.TabIndex = 23;
			this.m_description.Text = "The Analog Output is set to 20mA.";
			// 
			// AOThirdPage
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
			this.Name = "AOThirdPage";
			this.Size = new System.Drawing.Size(513, 326);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	

		#region OnSetActive
		/// <summary>
		/// Prompt and description are rebuilt from the wizard's unit mode each time the page
		/// becomes active; the text box keeps its previous entry.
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
				m_description.Text ="The Analog Output is set to 20mA.";
			}
			else if (cw.GetEUMode())
			{
				m_description.Text ="The Analog Output is set to Full Scale.";
			}			

			cw.XpHelp.PageNumber = 3;	
			return true;
		}
		#endregion


		#region OnWizardNext
		protected override string OnWizardNext()
		{
			AOCalWizard cw = null;
			float fval;
			float delta;

			cw = (AOCalWizard)Wizard;

			if (cw.PreValidateWizardPage() == false)
			{
				return null;				
			}
		
			try 
			{
				// An empty entry is rejected before parsing, and a parse failure from float.Parse
				// is caught the same way.
				if (textBox1.Text.Length == 0) 
				{
					throw new Exception("Please enter the result");
				}

				fval = float.Parse(textBox1.Text);

				delta = 0.0f;

				// In mA mode the typed value is used directly; in engineering-unit mode it is
				// converted to mA. If neither mode is reported, delta stays 0 and is checked as
				// such.
				if (cw.GetmAMode())
				{
					delta = fval;
				}
				else if (cw.GetEUMode())
				{
					delta = cw.ConvertEngineeringUnitTomA(fval);
				}

				// Both bounds are inclusive: a value from AO_MA_MIN to AO_MA_MAX passes.
				if (delta < AOCalWizard.AO_MA_MIN || delta > AOCalWizard.AO_MA_MAX)
				{
					throw new Exception("Value out of range");
				}

				// Save the data
				cw.NewFullAdj = delta;				

				// The error is cleared only after the value has passed the range check and been
				// stored.
				errorProvider1.SetError(textBox1, "");	
				
				return "";
			}
			catch (Exception E) 
			{
				errorProvider1.SetError(textBox1, E.Message);					
				return null;
			}
		}
		#endregion


		#region OnWizardBack
		/// <summary>
		/// Going back needs only the wizard's pre-validation; the entry in textBox1 is neither
		/// checked nor saved.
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
