/*
 * Final wizard page: it shows the old and new zero and full adjustments held by AOCalWizard in
 * read-only boxes. On Finish it commits the new adjustments, after the lock check. Clearing the
 * changed flag after the write keeps the wizard's closing handler from writing the old values
 * back.
 */
namespace XPCLR
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.ExceptionServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using SMS.Windows.Forms;

	public class AOFourthPage : WizardPage
	{
		private Label labelFinish;
		protected Label m_subtitleLabel;
		protected Label m_titleLabel;
		protected Panel m_headerPanel;
		private TextBox textBoxNewFullAdj;
		private TextBox textBoxNewZeroAdj;
		private TextBox textBoxOldFullAdj;
		private TextBox textBoxOldZeroAdj;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label labelOldZeroAdj;
		private Container components;
		public AOFourthPage()
		{
			bool success = false;
			try
			{
				InitializeComponent();
				success = true;
			}
			finally
			{
				if (!success)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		private void InitializeComponent()
		{
			this.labelFinish = new System.Windows.Forms.Label();
			this.m_subtitleLabel = new System.Windows.Forms.Label();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_headerPanel = new System.Windows.Forms.Panel();
			this.textBoxNewFullAdj = new System.Windows.Forms.TextBox();
			this.textBoxNewZeroAdj = new System.Windows.Forms.TextBox();
			this.textBoxOldFullAdj = new System.Windows.Forms.TextBox();
			this.textBoxOldZeroAdj = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelOldZeroAdj = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.labelFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFinish.Location = new System.Drawing.Point(90, 200);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(300, 33);
			this.labelFinish.TabIndex = 18;
			this.labelFinish.Text = "Analog Output Calibration is complete. Click Finish to close this assistant.";
			this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
			this.m_subtitleLabel.Location = new System.Drawing.Point(42, 33);
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			this.m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.TabIndex = 17;
			this.m_subtitleLabel.Text = "Step 4 of 4";
			this.m_titleLabel.BackColor = System.Drawing.Color.White;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_titleLabel.Location = new System.Drawing.Point(20, 10);
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.Size = new System.Drawing.Size(410, 20);
			this.m_titleLabel.TabIndex = 16;
			this.m_titleLabel.Text = "Analog Output Calibration";
			this.m_headerPanel.BackColor = System.Drawing.Color.White;
			this.m_headerPanel.Location = new System.Drawing.Point(1, 2);
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Size = new System.Drawing.Size(548, 59);
			this.m_headerPanel.TabIndex = 15;
			this.textBoxNewFullAdj.Location = new System.Drawing.Point(242, 149);
			this.textBoxNewFullAdj.Name = "textBoxNewFullAdj";
			this.textBoxNewFullAdj.ReadOnly = true;
			this.textBoxNewFullAdj.Size = new System.Drawing.Size(75, 20);
			this.textBoxNewFullAdj.TabIndex = 27;
			this.textBoxNewZeroAdj.Location = new System.Drawing.Point(242, 124);
			this.textBoxNewZeroAdj.Name = "textBoxNewZeroAdj";
			this.textBoxNewZeroAdj.ReadOnly = true;
			this.textBoxNewZeroAdj.Size = new System.Drawing.Size(75, 20);
			this.textBoxNewZeroAdj.TabIndex = 26;
			this.textBoxOldFullAdj.Location = new System.Drawing.Point(242, 98);
			this.textBoxOldFullAdj.Name = "textBoxOldFullAdj";
			this.textBoxOldFullAdj.ReadOnly = true;
			this.textBoxOldFullAdj.Size = new System.Drawing.Size(75, 20);
			this.textBoxOldFullAdj.TabIndex = 25;
			this.textBoxOldZeroAdj.Location = new System.Drawing.Point(242, 72);
			this.textBoxOldZeroAdj.Name = "textBoxOldZeroAdj";
			this.textBoxOldZeroAdj.ReadOnly = true;
			this.textBoxOldZeroAdj.Size = new System.Drawing.Size(75, 20);
			this.textBoxOldZeroAdj.TabIndex = 24;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(90, 150);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(103, 13);
			this.label4.TabIndex = 23;
			this.label4.Text = "New Full Adjustment";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(90, 126);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(109, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "New Zero Adjustment";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(90, 101);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(97, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "Old Full Adjustment";
			this.labelOldZeroAdj.AutoSize = true;
			this.labelOldZeroAdj.Location = new System.Drawing.Point(90, 75);
			this.labelOldZeroAdj.Name = "labelOldZeroAdj";
			this.labelOldZeroAdj.Size = new System.Drawing.Size(103, 13);
			this.labelOldZeroAdj.TabIndex = 20;
			this.labelOldZeroAdj.Text = "Old Zero Adjustment";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.textBoxNewFullAdj);
			base.Controls.Add(this.textBoxNewZeroAdj);
			base.Controls.Add(this.textBoxOldFullAdj);
			base.Controls.Add(this.textBoxOldZeroAdj);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.labelOldZeroAdj);
			base.Controls.Add(this.labelFinish);
			base.Controls.Add(this.m_subtitleLabel);
			base.Controls.Add(this.m_titleLabel);
			base.Controls.Add(this.m_headerPanel);
			base.Name = "AOFourthPage";
			base.Size = new System.Drawing.Size(552, 394);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool OnSetActive()
		{
			AOCalWizard cw = null;
			// The hosting wizard must be an AOCalWizard; the cast throws otherwise.
			cw = (AOCalWizard)base.Wizard;
			this.m_titleLabel.Text = cw.GetAOTitle();
			// Only Finish and Back are offered on the last step.
			cw.SetWizardButtons(WizardButton.Finish | WizardButton.Back);
			// The boxes are refilled each time the page becomes active, so values set on earlier
			// pages appear here.
			this.textBoxOldZeroAdj.Text = string.Format("{0}", cw.OldZeroAdj);
			this.textBoxOldFullAdj.Text = string.Format("{0}", cw.OldFullAdj);
			this.textBoxNewZeroAdj.Text = string.Format("{0}", cw.NewZeroAdj);
			this.textBoxNewFullAdj.Text = string.Format("{0}", cw.NewFullAdj);
			cw.XpHelp.PageNumber = 4;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool OnWizardFinish()
		{
			AOCalWizard cw = null;
			cw = (AOCalWizard)base.Wizard;
			bool result;
			// A locked security switch keeps the wizard open and writes nothing.
			if (!cw.PreValidateWizardPage())
			{
				result = false;
			}
			else
			{
				cw.WriteAOColumns(true);
				// Without clearing the flag, the FormClosing handler would overwrite the new
				// adjustments with the old ones.
				cw.SetChanged(false);
				result = true;
			}
			return result;
		}

		protected override string OnWizardBack()
		{
			AOCalWizard cw = null;
			cw = (AOCalWizard)base.Wizard;
			string result;
			// Returns null when locked; otherwise it turns Next back on, which this page had
			// replaced with Finish, and returns an empty string.
			if (!cw.PreValidateWizardPage())
			{
				result = null;
			}
			else
			{
				cw.SetWizardButtons(WizardButton.Next | WizardButton.Back);
				result = "";
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The owned components are disposed first, and the base page is disposed even if that
			// throws.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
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
