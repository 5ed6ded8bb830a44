/// <summary>
/// Maps 1-based wizard page numbers to help IDs held in a five-slot array, and setting PageNumber
/// passes the matching ID to SetHelpID.
/// </summary>
public class XPHelp
{
    private int m_pageIndex;

    private int[] m_intArray;

    public XPHelp()
    {
        m_pageIndex = 0;
        m_intArray = new int[5];
    }

    public int PageNumber
    {
        get
        {
            return m_pageIndex + 1;
        }

        set
        {
            // Page 4 becomes index 3 and sends m_intArray[3]; a page out of range is stored but
            // sends nothing.
            m_pageIndex = value - 1;

            if( m_pageIndex >= 0 && m_pageIndex < m_intArray.Length)
            {
                SetHelpID(m_intArray[m_pageIndex]);
            }
        }
    }


    public int[] IntArray
    {
        get
        {
            return m_intArray;
        }

        set
        {
            m_intArray = value;
        }
    }

    protected virtual void SetHelpID( int nHelpID)
    {}
}
