// Stand-in for the third-party wizard framework: one step of a WizardForm.
using System.Windows.Forms;

namespace SMS.Windows.Forms
{
	public class WizardPage : UserControl
	{
		/// <summary>
		/// The WizardForm this page is on, or null before it is added to one.
		/// </summary>
		public WizardForm Wizard
		{
			get
			{
				return Parent as WizardForm;
			}
		}

		protected virtual bool OnSetActive()
		{
			return true;
		}

		/// <summary>
		/// false keeps the page active.
		/// </summary>
		protected virtual bool OnKillActive()
		{
			return true;
		}

		/// <summary>
		/// null stays on this page, "" goes to the next one, another string to the page of that
		/// Name.
		/// </summary>
		protected virtual string OnWizardNext()
		{
			return "";
		}

		protected virtual string OnWizardBack()
		{
			return "";
		}

		/// <summary>
		/// true closes the wizard with OK.
		/// </summary>
		protected virtual bool OnWizardFinish()
		{
			return true;
		}

		internal bool SetActive()
		{
			return OnSetActive();
		}

		internal bool KillActive()
		{
			return OnKillActive();
		}

		internal string WizardNext()
		{
			return OnWizardNext();
		}

		internal string WizardBack()
		{
			return OnWizardBack();
		}

		internal bool WizardFinish()
		{
			return OnWizardFinish();
		}
	}
}
