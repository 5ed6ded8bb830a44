/*
 * Third step of the analog input calibration wizard. On Next, it checks the security switch and
 * writes command 3 to the channel's do_cal row. It then shows a progress bar for about five
 * seconds before letting the wizard move on.
 */
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace XPCLR
{
	public class AIThirdPage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		protected Label m_subtitleLabel;
		protected Label m_titleLabel;
		protected Panel m_headerPanel;
		private Label label2;
		private ProgressBar m_progressBar;

		public AIThirdPage()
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
			m_progressBar = new ProgressBar();
			SuspendLayout();
			// 
			// label2
			// 
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new System.Drawing.Point(90, 200);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(300, 37);
			label2.TabIndex = 14;
			label2.Text = "Set the Analog Input to Full Scale Value. Click Next to continue.";
			// 
			// m_subtitleLabel
			// 
			m_subtitleLabel.BackColor = System.Drawing.Color.White;
			m_subtitleLabel.Location = new System.Drawing.Point(41, 32);
			m_subtitleLabel.Name = "m_subtitleLabel";
			m_subtitleLabel.Size = new System.Drawing.Size(389, 14);
			m_subtitleLabel.TabIndex = 13;
			m_subtitleLabel.Text = "Step 3 of 4";
			// 
			// m_titleLabel
			// 
			m_titleLabel.BackColor = System.Drawing.Color.White;
			m_titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_titleLabel.Location = new System.Drawing.Point(20, 10);
			m_titleLabel.Name = "m_titleLabel";
			m_titleLabel.Size = new System.Drawing.Size(410, 20);
			m_titleLabel.TabIndex = 12;
			m_titleLabel.Text = "Analog Input Calibration";
			// 
			// m_headerPanel
			// 
			m_headerPanel.BackColor = System.Drawing.Color.White;
			m_headerPanel.Location = new System.Drawing.Point(1, 0);
			m_headerPanel.Name = "m_headerPanel";
			m_headerPanel.Size = new System.Drawing.Size(474, 59);
			m_headerPanel.TabIndex = 11;
			// 
			// m_progressBar
			// 
			m_progressBar.Location = new System.Drawing.Point(90, 120);
			m_progressBar.Maximum = 50;
			m_progressBar.Name = "m_progressBar";
			m_progressBar.Size = new System.Drawing.Size(235, 28);
			m_progressBar.TabIndex = 15;
			m_progressBar.Visible = false;
			// 
			// AIThirdPage
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_progressBar);
			Controls.Add(label2);
			Controls.Add(m_subtitleLabel);
			Controls.Add(m_titleLabel);
			Controls.Add(m_headerPanel);
			Name = "AIThirdPage";
			Size = new System.Drawing.Size(470, 275);
			ResumeLayout(false);
		}
		#endregion

protected override string OnWizardNext()
{
    AICalWizard ptrAICalWizard = null;
    ptrAICalWizard = (AICalWizard)Wizard;

    // Validate the values  
    if( ptrAICalWizard.PreValidateWizardPage() == false )
    {
        // When the GC is locked, returning null here skips both the config write and the progress
        // display.
        return null;
    }

    // Write Config Entry (full scale command)
    ptrAICalWizard.WriteAIConfigTable( 3 );

    m_progressBar.Visible = true;

	ptrAICalWizard.Cursor = System.Windows.Forms.Cursors.WaitCursor;

	// Update the progress visual
	for ( int i=0; i<5; i++)
    {          
        // The bar's Maximum is 50 and ProgressBar's default Step is 10, so the five calls fill it
        // through 10, 20, 30, 40 and 50.
        m_progressBar.PerformStep();
        // Sleep runs on the UI thread, so the form does not respond for about five seconds in
        // total.
        System.Threading.Thread.Sleep(1000); //interval in milliseconds
    }

	ptrAICalWizard.Cursor = System.Windows.Forms.Cursors.Default;
    m_progressBar.Visible = false;

    return "";
}

protected override bool OnSetActive()
{
    AICalWizard ptrAICalWizard = null;
    ptrAICalWizard = (AICalWizard)Wizard;

    // Sets the header from the current channel number, so the title matches the channel set
    // through SetAINum.
    m_titleLabel.Text = ptrAICalWizard.GetAITitle();

    // Next
    ptrAICalWizard.SetWizardButtons( WizardButton.Next );

    // Help Page Number
    ptrAICalWizard.XpHelp.PageNumber = 3;

    return true;
}

	}
}
