/*
 * Bridges COM connection-point events into .NET. The provider casts a container to
 * IConnectionPointContainer, and Init looks up the connection point for one fixed interface ID and
 * starts an empty list of sink helpers, each holding a cookie.
 */
#pragma warning disable 1591

namespace COMPANYLOGOLib
{
    /// <summary>
    /// _DCompanyLogoEvents_SinkHelper
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DCompanyLogoEvents_SinkHelper :
        _DCompanyLogoEvents
    {
        /// <summary>
        /// Connection cookie, zero until set; public so the provider can read and write it.
        /// </summary>
        public int m_dwCookie;

        internal _DCompanyLogoEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }

    /// <summary>
    /// _DCompanyLogoEvents_EventProvider
    /// </summary>
    internal sealed partial class _DCompanyLogoEvents_EventProvider :
        _DCompanyLogoEvents_Event,
        System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            System.Guid g = new System.Guid("6F452FD4-2727-11D4-8EF5-00001D0641CA");
            // If the container lacks this interface ID, the failing HRESULT surfaces as a
            // COMException and both fields below stay unset.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _DCompanyLogoEvents_EventProvider(object container)
        {
            // Throws InvalidCastException for a non-container; the connection point lookup waits
            // for Init.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            Cleanup();
            // Skips finalization once Cleanup has run.
            System.GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
