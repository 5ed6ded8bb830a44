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
		/// <summary>
		/// If InitializeComponent throws, the controls built so far are disposed before the
		/// exception leaves the constructor.
		/// </summary>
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
			IDisposable disposable;
			if ((disposable = this.components) != null)
			{
			disposable.Dispose();
			}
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
			System.Drawing.Point location = new System.Drawing.Point(90, 200);
			this.labelFinish.Location = location;
			this.labelFinish.Name = "labelFinish";
			System.Drawing.Size size = new System.Drawing.Size(300, 33);
			this.labelFinish.Size = size;
			this.labelFinish.TabIndex = 18;
			this.labelFinish.Text = "Analog Output Calibration is complete. Click Finish to close this assistant.";
			System.Drawing.Color backColor = System.Drawing.Color.White;
			this.m_subtitleLabel.BackColor = backColor;
			System.Drawing.Point location2 = new System.Drawing.Point(42, 33);
			this.m_subtitleLabel.Location = location2;
			this.m_subtitleLabel.Name = "m_subtitleLabel";
			System.Drawing.Size size2 = new System.Drawing.Size(389, 17);
			this.m_subtitleLabel.Size = size2;
			this.m_subtitleLabel.TabIndex = 17;
			this.m_subtitleLabel.Text = "Step 4 of 4";
			System.Drawing.Color backColor2 = System.Drawing.Color.White;
			this.m_titleLabel.BackColor = backColor2;
			this.m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			System.Drawing.Point location3 = new System.Drawing.Point(20, 10);
			this.m_titleLabel.Location = location3;
			this.m_titleLabel.Name = "m_titleLabel";
			System.Drawing.Size size3 = new System.Drawing.Size(410, 20);
			this.m_titleLabel.Size = size3;
			this.m_titleLabel.TabIndex = 16;
			this.m_titleLabel.Text = "Analog Output Calibration";
			System.Drawing.Color backColor3 = System.Drawing.Color.White;
			this.m_headerPanel.BackColor = backColor3;
			System.Drawing.Point location4 = new System.Drawing.Point(1, 2);
			this.m_headerPanel.Location = location4;
			this.m_headerPanel.Name = "m_headerPanel";
			System.Drawing.Size size4 = new System.Drawing.Size(548, 59);
			this.m_headerPanel.Size = size4;
			this.m_headerPanel.TabIndex = 15;
			System.Drawing.Point location5 = new System.Drawing.Point(242, 149);
			this.textBoxNewFullAdj.Location = location5;
			this.textBoxNewFullAdj.Name = "textBoxNewFullAdj";
			this.textBoxNewFullAdj.ReadOnly = true;
			System.Drawing.Size size5 = new System.Drawing.Size(75, 20);
			this.textBoxNewFullAdj.Size = size5;
			this.textBoxNewFullAdj.TabIndex = 27;
			System.Drawing.Point location6 = new System.Drawing.Point(242, 124);
			this.textBoxNewZeroAdj.Location = location6;
			this.textBoxNewZeroAdj.Name = "textBoxNewZeroAdj";
			this.textBoxNewZeroAdj.ReadOnly = true;
			System.Drawing.Size size6 = new System.Drawing.Size(75, 20);
			this.textBoxNewZeroAdj.Size = size6;
			this.textBoxNewZeroAdj.TabIndex = 26;
			System.Drawing.Point location7 = new System.Drawing.Point(242, 98);
			this.textBoxOldFullAdj.Location = location7;
			this.textBoxOldFullAdj.Name = "textBoxOldFullAdj";
			this.textBoxOldFullAdj.ReadOnly = true;
			System.Drawing.Size size7 = new System.Drawing.Size(75, 20);
			this.textBoxOldFullAdj.Size = size7;
			this.textBoxOldFullAdj.TabIndex = 25;
			System.Drawing.Point location8 = new System.Drawing.Point(242, 72);
			this.textBoxOldZeroAdj.Location = location8;
			this.textBoxOldZeroAdj.Name = "textBoxOldZeroAdj";
			this.textBoxOldZeroAdj.ReadOnly = true;
			System.Drawing.Size size8 = new System.Drawing.Size(75, 20);
			this.textBoxOldZeroAdj.Size = size8;
			this.textBoxOldZeroAdj.TabIndex = 24;
			this.label4.AutoSize = true;
			System.Drawing.Point location9 = new System.Drawing.Point(90, 150);
			this.label4.Location = location9;
			this.label4.Name = "label4";
			System.Drawing.Size size9 = new System.Drawing.Size(103, 13);
			this.label4.Size = size9;
			this.label4.TabIndex = 23;
			this.label4.Text = "New Full Adjustment";
			this.label3.AutoSize = true;
			System.Drawing.Point location10 = new System.Drawing.Point(90, 126);
			this.label3.Location = location10;
			this.label3.Name = "label3";
			System.Drawing.Size size10 = new System.Drawing.Size(109, 13);
			this.label3.Size = size10;
			this.label3.TabIndex = 22;
			this.label3.Text = "New Zero Adjustment";
			this.label2.AutoSize = true;
			System.Drawing.Point location11 = new System.Drawing.Point(90, 101);
			this.label2.Location = location11;
			this.label2.Name = "label2";
			System.Drawing.Size size11 = new System.Drawing.Size(97, 13);
			this.label2.Size = size11;
			this.label2.TabIndex = 21;
			this.label2.Text = "Old Full Adjustment";
			this.labelOldZeroAdj.AutoSize = true;
			System.Drawing.Point location12 = new System.Drawing.Point(90, 75);
			this.labelOldZeroAdj.Location = location12;
			this.labelOldZeroAdj.Name = "labelOldZeroAdj";
			System.Drawing.Size size12 = new System.Drawing.Size(103, 13);
			this.labelOldZeroAdj.Size = size12;
			this.labelOldZeroAdj.TabIndex = 20;
			this.labelOldZeroAdj.Text = "Old Zero Adjustment";
			System.Drawing.SizeF autoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleDimensions = autoScaleDimensions;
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
			System.Drawing.Size size13 = new System.Drawing.Size(552, 394);
			base.Size = size13;
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool OnSetActive()
		{
			AOCalWizard aOCalWizard = null;
			aOCalWizard = (AOCalWizard)base.Wizard;
			// Replaces the designer title with one naming the output number.
			this.m_titleLabel.Text = aOCalWizard.GetAOTitle();
			aOCalWizard.SetWizardButtons(WizardButton.Finish | WizardButton.Back);
			this.textBoxOldZeroAdj.Text = string.Format("{0}", aOCalWizard.OldZeroAdj);
			this.textBoxOldFullAdj.Text = string.Format("{0}", aOCalWizard.OldFullAdj);
			this.textBoxNewZeroAdj.Text = string.Format("{0}", aOCalWizard.NewZeroAdj);
			this.textBoxNewFullAdj.Text = string.Format("{0}", aOCalWizard.NewFullAdj);
			aOCalWizard.XpHelp.PageNumber = 4;
			bool result = true;
			return result;
		}

		/// <summary>
		/// When the device is locked nothing is written, and false keeps the assistant open.
		/// Clearing the changed flag after the write stops FormClosing from restoring the old
		/// adjustments over the new ones.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool OnWizardFinish()
		{
			AOCalWizard aOCalWizard = null;
			aOCalWizard = (AOCalWizard)base.Wizard;
			bool result;
			if (!aOCalWizard.PreValidateWizardPage())
			{
				result = false;
			}
			else
			{
				aOCalWizard.WriteAOColumns(true);
				aOCalWizard.SetChanged(false);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// The buttons go back to Next and Back only after validation passes; a locked device gets
		/// null and no button change.
		/// </summary>
		protected override string OnWizardBack()
		{
			AOCalWizard aOCalWizard = null;
			aOCalWizard = (AOCalWizard)base.Wizard;
			string result;
			if (!aOCalWizard.PreValidateWizardPage())
			{
				result = null;
			}
			else
			{
				aOCalWizard.SetWizardButtons(WizardButton.Next | WizardButton.Back);
				result = "";
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
