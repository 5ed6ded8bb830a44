using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using SMS.Windows.Forms;

namespace XPCLR
{
	public class AISecondPage : WizardPage
	{
		private System.ComponentModel.Container components = null;
		protected Label m_subtitleLabel;
		protected Label m_titleLabel;
		protected Panel m_headerPanel;
		private Label label2;

		public AISecondPage()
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
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new System.Drawing.Point(90, 200);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(300, 37);
			label2.TabIndex = 14;
			label2.Text = "Set the Analog Input to Zero Scale Value. Click Next to continue.";
			// 
			// m_subtitleLabel
			// 
			m_subtitleLabel.BackColor = System.Drawing.Color.White;
			m_subtitleLabel.Location = new System.Drawing.Point(41, 32);
			m_subtitleLabel.Name = "m_subtitleLabel";
			m_subtitleLabel.Size = new System.Drawing.Size(389, 14);
			m_subtitleLabel.TabIndex = 13;
			m_subtitleLabel.Text = "Step 2 of 4";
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
			// AISecondPage
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(label2);
			Controls.Add(m_subtitleLabel);
			Controls.Add(m_titleLabel);
			Controls.Add(m_headerPanel);
			Name = "AISecondPage";
			Size = new System.Drawing.Size(470, 275);
			ResumeLayout(false);
		}
		#endregion

/// <summary>
/// Returns null when the security check fails; nothing is written on this step.
/// </summary>
protected override string OnWizardNext()
{
    AICalWizard ptrAICalWizard = null;
    ptrAICalWizard = (AICalWizard)Wizard;

    // Validate the values
    if( ptrAICalWizard.PreValidateWizardPage() == false )
    {
        return null;
    }

    return "";
}

/// <summary>
/// The title is rebuilt each time the page becomes active so it follows the current AI number.
/// Help page 2 selects XpHelp.IntArray[1].
/// </summary>
protected override bool OnSetActive()
{
    AICalWizard ptrAICalWizard = null;
    ptrAICalWizard = (AICalWizard)Wizard;

    m_titleLabel.Text = ptrAICalWizard.GetAITitle();

    // Back and Next
    ptrAICalWizard.SetWizardButtons( WizardButton.Back | WizardButton.Next );

    // Help Page Number
    ptrAICalWizard.XpHelp.PageNumber = 2;

    return true;
}

	}
}
