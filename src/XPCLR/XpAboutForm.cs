using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace XPCLR
{
    public class XpAboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelRegInfo;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageUSA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageWorldWide;
        private System.Windows.Forms.LinkLabel linkLabelUsaUrl;
        private System.Windows.Forms.Label labelUsaEmail;
        private System.Windows.Forms.Label labelUsaFax;
        private System.Windows.Forms.Label labelUsaPhone;
        private System.Windows.Forms.LinkLabel linkLabelWWUrl;
        private System.Windows.Forms.Label labelWWPhone;
        private System.Windows.Forms.Label labelUsaWebsite;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button buttonOK;
        private AxCOMPANYLOGOLib.AxCompanyLogo axCompanyLogo1;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set through VersionStr and read only in InitVersionAndRegistration at Load, so it must
        /// be assigned before the form is shown; if it is null, the concatenation adds nothing and
        /// the label keeps its designer text.
        /// </summary>
        private string m_strVersion;

        public XpAboutForm()
        {
            // Stays false unless every setup step finishes, so the finally block releases the
            // partly built form when InitializeComponent or the link setup throws, and the
            // exception still propagates.
            bool initialized = false;

            //
            // Required for Windows Form Designer support
            //
            try
            {
                InitializeComponent();

                // A LinkLabel starts with one link covering its whole text, and copying that text
                // into LinkData lets the click handlers read the URL from e.Link rather than from
                // the control.
                linkLabelUsaUrl.Links[0].LinkData = linkLabelUsaUrl.Text;

                linkLabelWWUrl.Links[0].LinkData = linkLabelWWUrl.Text;

                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The null check is needed because the field starts null and InitializeComponent never
        /// creates the container.
        /// </summary>
        private void DisposeComponents()
        {
            if (null != components)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XpAboutForm));
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelRegInfo = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageUSA = new System.Windows.Forms.TabPage();
            this.labelUsaWebsite = new System.Windows.Forms.Label();
            this.linkLabelUsaUrl = new System.Windows.Forms.LinkLabel();
            this.labelUsaEmail = new System.Windows.Forms.Label();
            this.labelUsaFax = new System.Windows.Forms.Label();
            this.labelUsaPhone = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageWorldWide = new System.Windows.Forms.TabPage();
            this.linkLabelWWUrl = new System.Windows.Forms.LinkLabel();
            this.labelWWPhone = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.axCompanyLogo1 = new AxCOMPANYLOGOLib.AxCompanyLogo();
            this.tabControl.SuspendLayout();
            this.tabPageUSA.SuspendLayout();
            this.tabPageWorldWide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axCompanyLogo1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(30, 9);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(97, 13);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "MON2020 Version ";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new System.Drawing.Point(30, 30);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(276, 13);
            this.labelCopyright.TabIndex = 1;
            this.labelCopyright.Text = "Copyright (C) 2009-2017, Vendor,  All rights reserved.";
            // 
            // labelRegInfo
            // 
            this.labelRegInfo.AutoSize = true;
            this.labelRegInfo.Location = new System.Drawing.Point(30, 51);
            this.labelRegInfo.Name = "labelRegInfo";
            this.labelRegInfo.Size = new System.Drawing.Size(120, 13);
            this.labelRegInfo.TabIndex = 2;
            this.labelRegInfo.Text = "Registration information:";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageUSA);
            this.tabControl.Controls.Add(this.tabPageWorldWide);
            this.tabControl.Location = new System.Drawing.Point(26, 141);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(365, 144);
            this.tabControl.TabIndex = 3;
            // 
            // tabPageUSA
            // 
            this.tabPageUSA.Controls.Add(this.labelUsaWebsite);
            this.tabPageUSA.Controls.Add(this.linkLabelUsaUrl);
            this.tabPageUSA.Controls.Add(this.labelUsaEmail);
            this.tabPageUSA.Controls.Add(this.labelUsaFax);
            this.tabPageUSA.Controls.Add(this.labelUsaPhone);
            this.tabPageUSA.Controls.Add(this.label1);
            this.tabPageUSA.Location = new System.Drawing.Point(4, 22);
            this.tabPageUSA.Name = "tabPageUSA";
            this.tabPageUSA.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUSA.Size = new System.Drawing.Size(357, 118);
            this.tabPageUSA.TabIndex = 0;
            this.tabPageUSA.Text = "USA";
            this.tabPageUSA.UseVisualStyleBackColor = true;
            // 
            // labelUsaWebsite
            // 
            this.labelUsaWebsite.AutoSize = true;
            this.labelUsaWebsite.Location = new System.Drawing.Point(0, 88);
            this.labelUsaWebsite.Name = "labelUsaWebsite";
            this.labelUsaWebsite.Size = new System.Drawing.Size(49, 13);
            this.labelUsaWebsite.TabIndex = 5;
            this.labelUsaWebsite.Text = "Website:";
            // 
            // linkLabelUsaUrl
            // 
            this.linkLabelUsaUrl.AutoSize = true;
            this.linkLabelUsaUrl.Location = new System.Drawing.Point(55, 88);
            this.linkLabelUsaUrl.Name = "linkLabelUsaUrl";
            this.linkLabelUsaUrl.Size = new System.Drawing.Size(270, 13);
            this.linkLabelUsaUrl.TabIndex = 4;
            this.linkLabelUsaUrl.TabStop = true;
            this.linkLabelUsaUrl.Text = "http://www.vendor.example/en-us/automation";
            this.linkLabelUsaUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUsaUrl_LinkClicked);
            // 
            // labelUsaEmail
            // 
            this.labelUsaEmail.AutoSize = true;
            this.labelUsaEmail.Location = new System.Drawing.Point(0, 64);
            this.labelUsaEmail.Name = "labelUsaEmail";
            this.labelUsaEmail.Size = new System.Drawing.Size(144, 13);
            this.labelUsaEmail.TabIndex = 3;
            this.labelUsaEmail.Text = "Email: support@vendor.example";
            // 
            // labelUsaFax
            // 
            this.labelUsaFax.AutoSize = true;
            this.labelUsaFax.Location = new System.Drawing.Point(0, 40);
            this.labelUsaFax.Name = "labelUsaFax";
            this.labelUsaFax.Size = new System.Drawing.Size(96, 13);
            this.labelUsaFax.TabIndex = 2;
            this.labelUsaFax.Text = "Fax: 555-010-0002";
            // 
            // labelUsaPhone
            // 
            this.labelUsaPhone.AutoSize = true;
            this.labelUsaPhone.Location = new System.Drawing.Point(0, 16);
            this.labelUsaPhone.Name = "labelUsaPhone";
            this.labelUsaPhone.Size = new System.Drawing.Size(110, 13);
            this.labelUsaPhone.TabIndex = 1;
            this.labelUsaPhone.Text = "Phone: 555-010-0001";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 0;
            // 
            // tabPageWorldWide
            // 
            this.tabPageWorldWide.Controls.Add(this.linkLabelWWUrl);
            this.tabPageWorldWide.Controls.Add(this.labelWWPhone);
            this.tabPageWorldWide.Location = new System.Drawing.Point(4, 22);
            this.tabPageWorldWide.Name = "tabPageWorldWide";
            this.tabPageWorldWide.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWorldWide.Size = new System.Drawing.Size(357, 118);
            this.tabPageWorldWide.TabIndex = 2;
            this.tabPageWorldWide.Text = "Worldwide";
            this.tabPageWorldWide.UseVisualStyleBackColor = true;
            // 
            // linkLabelWWUrl
            // 
            this.linkLabelWWUrl.AutoSize = true;
            this.linkLabelWWUrl.Location = new System.Drawing.Point(0, 40);
            this.linkLabelWWUrl.Name = "linkLabelWWUrl";
            this.linkLabelWWUrl.Size = new System.Drawing.Size(248, 13);
            this.linkLabelWWUrl.TabIndex = 2;
            this.linkLabelWWUrl.TabStop = true;
            this.linkLabelWWUrl.Text = "http://www2.vendor.example/en-us/contacts";
            this.linkLabelWWUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWWUrl_LinkClicked);
            // 
            // labelWWPhone
            // 
            this.labelWWPhone.AutoSize = true;
            this.labelWWPhone.Location = new System.Drawing.Point(0, 16);
            this.labelWWPhone.Name = "labelWWPhone";
            this.labelWWPhone.Size = new System.Drawing.Size(309, 13);
            this.labelWWPhone.TabIndex = 0;
            this.labelWWPhone.Text = "Please go to the following website to find your regional contacts.";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(33, 69);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(216, 59);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(319, 291);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(68, 28);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // axCompanyLogo1
            // 
            this.axCompanyLogo1.Enabled = true;
            this.axCompanyLogo1.Location = new System.Drawing.Point(278, 54);
            this.axCompanyLogo1.Name = "axCompanyLogo1";
            this.axCompanyLogo1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCompanyLogo1.OcxState")));
            this.axCompanyLogo1.Size = new System.Drawing.Size(113, 76);
            this.axCompanyLogo1.TabIndex = 7;
            // 
            // XpAboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 331);
            this.Controls.Add(this.axCompanyLogo1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.labelRegInfo);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XpAboutForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About MON2020";
            this.Load += new System.EventHandler(this.XpAboutForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XpAboutForm_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabPageUSA.ResumeLayout(false);
            this.tabPageUSA.PerformLayout();
            this.tabPageWorldWide.ResumeLayout(false);
            this.tabPageWorldWide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axCompanyLogo1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public string VersionStr
        {
            get
            {
                return m_strVersion;
            }
            set
            {
                m_strVersion = value;
            }
        }

        private void InitVersionAndRegistration()
        {
            string ROOT_KEY, HKEY_CURRENT_USER, REG_SOFTWARE_KEY, REG_COMPANY_KEY, REG_PRODUCT_KEY, REG_SETTINGS_KEY, RegName, RegCompany;
            string strText = null;

            // Appends rather than replaces, so the designer text of the label acts as the prefix
            // for the version string.
            labelVersion.Text = labelVersion.Text + m_strVersion;

            // Registry
            HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
            REG_SOFTWARE_KEY = "Software";
            REG_COMPANY_KEY = "Velledex";
            REG_PRODUCT_KEY = "MON2020";
            REG_SETTINGS_KEY = "Settings";

            // Registry.GetValue takes a full path whose first segment names the hive, so the
            // result reads HKEY_CURRENT_USER\Software\Velledex\MON2020\Settings.
            ROOT_KEY = HKEY_CURRENT_USER + @"\" + REG_SOFTWARE_KEY;
            ROOT_KEY = ROOT_KEY + @"\" + REG_COMPANY_KEY;
            ROOT_KEY = ROOT_KEY + @"\" + REG_PRODUCT_KEY;
            ROOT_KEY = ROOT_KEY + @"\" + REG_SETTINGS_KEY;

            // Registry.GetValue returns the "" default when the key exists but the value does not,
            // and null when the key is missing; either way the field shows empty, while a
            // non-string value would make the cast throw.
            RegName = (string)Microsoft.Win32.Registry.GetValue(ROOT_KEY, "Registered Name", "");
            RegCompany = (string)Microsoft.Win32.Registry.GetValue(ROOT_KEY, "Registered Company", "");

            // For name A and company B this builds "Name:\tA\nCompany:\tB", two lines with
            // tab-separated values.
            strText = "Name:\t" + RegName + "\n" + "Company:\t" + RegCompany;

            richTextBox1.Text = strText;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = null;

            // Determine which link was clicked within the LinkLabel.
            target = e.Link.LinkData as string;
            // If a browser is associated with the link, launch the browser.
            if (null != target && target.StartsWith("http://www"))
            {
                Process.Start(target);
            }
            else
            {
                // Otherwise, display a message.
                MessageBox.Show("Item clicked: {0}", target);
            }
        }

        private void linkLabelUsaUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = null;

            // Determine which link was clicked within the LinkLabel.
            target = e.Link.LinkData as string;
            // If a browser is associated with the link, launch the browser.
            if (null != target && target.StartsWith("http://www"))
            {
                Process.Start(target);
            }
            else
            {
                // Otherwise, display a message.
                MessageBox.Show("Item clicked: {0}", target);
            }
        }

        /// <summary>
        /// Uses the same test and branches as the USA handler, for the worldwide link.
        /// </summary>
        private void linkLabelWWUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = null;

            // Determine which link was clicked within the LinkLabel.
            target = e.Link.LinkData as string;
            // If a browser is associated with the link, launch the browser.
            if (null != target && target.StartsWith("http://www"))
            {
                Process.Start(target);
            }
            else
            {
                // Otherwise, display a message.
                MessageBox.Show("Item clicked: {0}", target);
            }
        }

        /// <summary>
        /// Records OK as the result for a caller using ShowDialog before closing.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;

            Close();
        }

        private void XpAboutForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview gives the form the key events before its focused control.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Closing without setting DialogResult leaves a ShowDialog caller with Cancel.
                Close();
            }
        }

        private void XpAboutForm_Load(object sender, System.EventArgs e)
        {
            // Reading at Load rather than in the constructor lets a VersionStr assigned after
            // construction still appear.
            InitVersionAndRegistration();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // When disposing is true, the managed components are released first and the finally
            // block still runs base disposal if that throws; the finalizer path skips the managed
            // objects.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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
