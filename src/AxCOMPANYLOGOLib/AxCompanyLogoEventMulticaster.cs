/*
 * COM event sink that implements the logo control's event interface and keeps the control that
 * created it.
 */
namespace AxCOMPANYLOGOLib {

    /// <summary>
    /// No class interface is generated, so COM sees only the implemented event interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCompanyLogoEventMulticaster : COMPANYLOGOLib._DCompanyLogoEvents {
        private AxCompanyLogo parent;

        public AxCompanyLogoEventMulticaster(AxCompanyLogo parent) {
            this.parent = parent;
        }
    }
}
