namespace AxCOMPANYLOGOLib {

    /// <summary>
    /// Windows Forms host of the company-logo ActiveX control. Its class id is not recorded here;
    /// the one used is assumed to follow the events interface's id, as such ids are numbered in
    /// sequence.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{6f452fd5-2727-11d4-8ef5-00001d0641ca}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxCompanyLogo : System.Windows.Forms.AxHost {

        private object ocx;

        private AxCompanyLogoEventMulticaster eventMulticaster;

        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        public AxCompanyLogo() :
                base("6f452fd5-2727-11d4-8ef5-00001d0641ca") {
        }

        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxCompanyLogoEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(COMPANYLOGOLib._DCompanyLogoEvents));
            }
            catch (System.Exception) {
            }
        }

        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }

        protected override void AttachInterfaces() {
            try {
                this.ocx = this.GetOcx();
            }
            catch (System.Exception) {
            }
        }
    }
}
