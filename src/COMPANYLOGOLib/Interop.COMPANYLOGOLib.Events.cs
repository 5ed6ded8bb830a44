/*
 * Declares the logo control's COM event interfaces and the cleanup of their event provider:
 * Cleanup disconnects every registered sink helper from the connection point, then releases the
 * connection point itself.
 */
#pragma warning disable 1591

namespace COMPANYLOGOLib
{
    /// <summary>
    /// _DCompanyLogoEvents, the control's event dispatch interface; no code handles its events.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("6F452FD4-2727-11D4-8EF5-00001D0641CA")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DCompanyLogoEvents
    {
    }

    /// <summary>
    /// _DCompanyLogoEvents_Event
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_DCompanyLogoEvents), typeof(_DCompanyLogoEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _DCompanyLogoEvents_Event
    {
    }

    internal sealed partial class _DCompanyLogoEvents_EventProvider
    {
        private void Cleanup()
        {
            // Init never ran, so there is no connection point to release.
            if (m_ConnectionPoint == null)
            {
                return;
            }
            // The provider's own monitor guards the sink list and the connection point; the
            // finally releases it even if an Unadvise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                foreach (_DCompanyLogoEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                {
                    // Each helper's cookie, obtained when it was advised, tells the connection
                    // point which sink to stop calling.
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }
                m_aEventSinkHelpers.Clear();
                if (System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
                {
                    // Only a runtime-callable wrapper can be released this way, hence the
                    // IsComObject check.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                }
                // Nulling it makes any later Cleanup stop at the early return.
                m_ConnectionPoint = null;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}

#pragma warning restore 1591
