using System.Windows.Forms;

namespace XPCLR
{
    public partial class CMWEditCVDataPage
    {
        /// <summary>
        /// Delete clears the active cell while the grid is not editing it, unless the cell is
        /// locked.
        /// </summary>
        private void OnKeyDownEvent(object sender, AxFPUSpreadADO._DSpreadEvents_KeyDownEvent e)
        {
            if ((0 == m_sEditMode) && ((short)Keys.Delete == e.keyCode))
            {
                m_SpreadSheet.Col = m_SpreadSheet.ActiveCol;
                m_SpreadSheet.Row = m_SpreadSheet.ActiveRow;
                if (false == m_SpreadSheet.Lock)
                {
                    m_SpreadSheet.Text = "";
                }
            }
        }
    }
}
