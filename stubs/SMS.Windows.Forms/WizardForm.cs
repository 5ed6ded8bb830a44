// Stand-in for the third-party wizard framework the assistants derive from: a form that shows the
// WizardPage controls added to it one at a time, with Back, Next, Finish and Cancel buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SMS.Windows.Forms
{
	/// <summary>
	/// The buttons SetWizardButtons shows and enables. Help needs no button; NextFinishCancel
	/// enables Back and Next.
	/// </summary>
	[Flags]
	public enum WizardButton
	{
		Back = 1,
		Next = 2,
		Finish = 4,
		Help = 8,
		NextFinishCancel = Back | Next
	}

	public class WizardForm : Form
	{
		protected Button m_backButton;
		protected Button m_nextButton;
		protected Button m_cancelButton;
		protected Button m_finishButton;
		protected Label m_separator;

		private List<WizardPage> m_lstPages;
		private int m_nActivePage;
		private DialogResult m_enmDialogResult;
		private bool m_bInButtonClick;

		/// <summary>
		/// The default layout fits a 490 by 361 client area; a form of another size moves the
		/// buttons and the separator itself.
		/// </summary>
		public WizardForm()
		{
			m_lstPages = new List<WizardPage>();
			m_nActivePage = -1;
			m_enmDialogResult = DialogResult.None;

			m_backButton = AddButton("m_backButton", "< &Back", 240);
			m_nextButton = AddButton("m_nextButton", "&Next >", 315);
			m_finishButton = AddButton("m_finishButton", "&Finish", 315);
			m_cancelButton = AddButton("m_cancelButton", "Cancel", 405);
			m_finishButton.Visible = false;

			m_separator = new Label();
			m_separator.Name = "m_separator";
			m_separator.BorderStyle = BorderStyle.Fixed3D;
			m_separator.Bounds = new Rectangle(4, 316, 482, 2);
			Controls.Add(m_separator);

			m_backButton.Click += new EventHandler(OnBackClick);
			m_nextButton.Click += new EventHandler(OnNextClick);
			m_finishButton.Click += new EventHandler(OnFinishClick);
			m_cancelButton.Click += new EventHandler(OnCancelClick);
			ClientSize = new Size(490, 361);
		}

		private Button AddButton(string strName, string strText, int nLeft)
		{
			Button button = new WizardFormButton();
			button.Name = strName;
			button.Text = strText;
			button.Bounds = new Rectangle(nLeft, 326, 75, 23);
			Controls.Add(button);
			return button;
		}

		/// <summary>
		/// As on Windows, a result other than None set in a button's Click closes a modal wizard only
		/// once all the Click handlers have run, so a later handler can still set None and stay
		/// open. (Mono's own DialogResult closes at once, and a Button's DialogResult sets that one.)
		/// </summary>
		public new DialogResult DialogResult
		{
			get
			{
				return m_enmDialogResult;
			}
			set
			{
				m_enmDialogResult = value;
				if (!m_bInButtonClick)
					CloseWithDialogResult();
			}
		}

		private void CloseWithDialogResult()
		{
			if (IsDisposed || m_enmDialogResult == DialogResult.None)
				return;
			if (Modal)
				base.DialogResult = m_enmDialogResult;
			else
				Close();
		}

		private class WizardFormButton : Button
		{
			protected override void OnClick(EventArgs e)
			{
				WizardForm wizard = (WizardForm)FindForm();
				wizard.m_bInButtonClick = true;
				try
				{
					base.OnClick(e);
				}
				finally
				{
					wizard.m_bInButtonClick = false;
				}
				wizard.CloseWithDialogResult();
			}
		}

		/// <summary>
		/// The WizardPage controls are the steps, in the order they were added; the first one is
		/// activated once the Load handlers have run.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (Control control in Controls)
			{
				WizardPage page = control as WizardPage;
				if (page != null)
				{
					page.Visible = false;
					m_lstPages.Add(page);
				}
			}
			ActivatePage(0);
		}

		public void SetWizardButtons(WizardButton enmButtons)
		{
			bool bFinish = (enmButtons & WizardButton.Finish) != 0;
			bool bNext = (enmButtons & WizardButton.Next) != 0;

			m_backButton.Enabled = (enmButtons & WizardButton.Back) != 0;
			// Next and Finish may share a place, so Next gives way when only Finish is offered.
			m_nextButton.Visible = bNext || !bFinish;
			m_nextButton.Enabled = bNext;
			m_finishButton.Visible = bFinish;
			m_finishButton.Enabled = bFinish;
		}

		/// <summary>
		/// Leaving the active page needs its OnKillActive; the page entered gets OnSetActive.
		/// </summary>
		private void ActivatePage(int nPage)
		{
			if (nPage < 0 || nPage >= m_lstPages.Count)
				return;
			if (m_nActivePage >= 0)
			{
				if (!m_lstPages[m_nActivePage].KillActive())
					return;
				m_lstPages[m_nActivePage].Visible = false;
			}
			m_nActivePage = nPage;
			WizardPage page = m_lstPages[nPage];
			page.SetBounds(0, 0, ClientSize.Width, m_separator.Top);
			page.Visible = true;
			page.SetActive();
		}

		/// <summary>
		/// null stays on the page, "" moves by one step, any other string to the page of that Name.
		/// </summary>
		private void GoTo(string strPage, int nStep)
		{
			if (strPage == null)
				return;
			if (strPage.Length == 0)
				ActivatePage(m_nActivePage + nStep);
			else
				ActivatePage(m_lstPages.FindIndex(page => page.Name == strPage));
		}

		private void OnNextClick(object sender, EventArgs e)
		{
			if (m_nActivePage >= 0)
				GoTo(m_lstPages[m_nActivePage].WizardNext(), 1);
		}

		private void OnBackClick(object sender, EventArgs e)
		{
			if (m_nActivePage >= 0)
				GoTo(m_lstPages[m_nActivePage].WizardBack(), -1);
		}

		private void OnFinishClick(object sender, EventArgs e)
		{
			if (m_nActivePage >= 0 && m_lstPages[m_nActivePage].WizardFinish())
				DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Runs before the Click handlers a subclass adds, as a Cancel button's own DialogResult
		/// does.
		/// </summary>
		private void OnCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
	}
}
