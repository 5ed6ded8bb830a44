using System.Windows.Forms;

namespace XPCLR
{
	public partial class CMWSecondPage
	{
		/// <summary>
		/// Delete clears the active cell while the grid is not editing it, unless the cell is
		/// locked. Text set from code raises no Change, so methane and the total are recalculated
		/// here.
		/// </summary>
		private void OnKeyDownEvent(System.Object sender, AxFPUSpreadADO._DSpreadEvents_KeyDownEvent e)
		{
			if ((0 == m_sEditMode) && ((short) Keys.Delete == e.keyCode))
			{
				m_Spread.Col = m_Spread.ActiveCol;
				m_Spread.Row = m_Spread.ActiveRow;
				if (false == m_Spread.Lock)
				{
					m_Spread.Text = "";
					AutoCalculateMethaneConc();
					CalculationAndUpdateTotalConcentration();
				}
			}
		}
	}
}
