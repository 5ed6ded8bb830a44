/*
 * Final page of the analog input calibration wizard. When shown, it puts the channel title in the
 * header, offers only the Finish button and selects help page 4. On Finish, it checks the security
 * switch, writes command 0 to the channel's do_cal row and marks the wizard as finished.
 */
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace XPCLR
{
    public class AIFourthPage : WizardPage
    {
        private System.ComponentModel.Container components = null;
        protected Label m_subtitleLabel;
        protected Label m_titleLabel;
        protected Panel m_headerPanel;
        private Label label2;

        public AIFourthPage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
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
            label2 = new Label();
            m_subtitleLabel = new Label();
            m_titleLabel = new Label();
            m_headerPanel = new Panel();
            SuspendLayout();
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.SystemColors.Control;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(90, 200);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(300, 43);
            label2.TabIndex = 14;
            label2.Text = "Analog Input Calibration is complete. Click Finish to close this assistant.";
            // 
            // m_subtitleLabel
            // 
            m_subtitleLabel.BackColor = System.Drawing.Color.White;
            m_subtitleLabel.Location = new System.Drawing.Point(41, 32);
            m_subtitleLabel.Name = "m_subtitleLabel";
            m_subtitleLabel.Size = new System.Drawing.Size(389, 17);
            m_subtitleLabel.TabIndex = 13;
            m_subtitleLabel.Text = "Step 4 of 4";
            // 
            // m_titleLabel
            // 
            m_titleLabel.BackColor = System.Drawing.Color.White;
            m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_titleLabel.Location = new System.Drawing.Point(20, 10);
            m_titleLabel.Name = "m_titleLabel";
            m_titleLabel.Size = new System.Drawing.Size(413, 20);
            m_titleLabel.TabIndex = 12;
            m_titleLabel.Text = "Analog Input Calibration";
            // 
            // m_headerPanel
            // 
            m_headerPanel.BackColor = System.Drawing.Color.White;
            m_headerPanel.Location = new System.Drawing.Point(0, 0);
            m_headerPanel.Name = "m_headerPanel";
            m_headerPanel.Size = new System.Drawing.Size(497, 59);
            m_headerPanel.TabIndex = 11;
            // 
            // AIFourthPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label2);
            Controls.Add(m_subtitleLabel);
            Controls.Add(m_titleLabel);
            Controls.Add(m_headerPanel);
            Name = "AIFourthPage";
            ResumeLayout(false);
        }
        #endregion

		protected override bool OnWizardFinish()
		{

			AICalWizard	ptrAICalWizard = null;
			// The cast assumes the host wizard is an AICalWizard, because every call below uses
			// its members.
			ptrAICalWizard = (AICalWizard)Wizard;

			// Validate the values
			if (ptrAICalWizard.PreValidateWizardPage() == false)
				return false;

			// Write Config Entry (update command)
			ptrAICalWizard.WriteAIConfigTable(0);

			// Enable Wizard Exit
			ptrAICalWizard.SetFinish(true);

			// SetFinish(true) has already run, so AICalWizard_FormClosing skips its command 4
			// restore write when the form closes.
			return true;

		} //end OnWizardFinish

		protected override bool OnSetActive()
		{
			AICalWizard		ptrAICalWizard = null;
			ptrAICalWizard = (AICalWizard)Wizard;

			// GetAITitle builds the header from the channel number; for channel 2 it gives "Analog
			// Input 2 Calibration".
			m_titleLabel.Text = ptrAICalWizard.GetAITitle();

			// Finish Enable
			ptrAICalWizard.SetWizardButtons( WizardButton.Finish);

			// Help Page Number
			ptrAICalWizard.XpHelp.PageNumber = 4;

			return true;
		} //end OnSetActive

    }

};
