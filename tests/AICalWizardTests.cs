/*
 * Drives the analog input calibration wizard from Program.CreateAICalWizard by clicking its
 * buttons. It checks the pages visited, the help id each step leaves in the native dialog, the
 * dialog result, the message shown and the table writes captured. xUnit makes a new instance for
 * each test, so each test gets its own PowerUp, its own write capture and its own zeroed
 * CDialogEx.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace XPCLR.Tests
{
	public unsafe class AICalWizardTests
	{
		private readonly Func<string[]> m_writes;
		private readonly List<string> m_messages = new List<string>();
		/// <summary>
		/// The wizard's XPHelpExt points at this native dialog, and the tests read
		/// m_dialog.m_nIDHelp from it to see which step's help id was set last.
		/// </summary>
		private readonly CDialogEx* m_pDialog = Program.Allocate<CDialogEx>();

		public AICalWizardTests()
		{
			Analyzer.PowerUp();
			m_writes = Ui.CaptureWrites();
		}

		private AICalWizard Start(int nAINum)
		{
			return Program.CreateAICalWizard(nAINum, m_pDialog);
		}

		[Fact]
		public void StepsThroughItsFourPagesWritingFullScaleThenUpdate()
		{
			// The input number is one-based: input 2 works on row 1 of Analog Input Config, and
			// input 1 in the next test on row 0.
			AICalWizard wizard = Start(2);
			List<string> pages = new List<string>();
			Action see = () => pages.Add(Ui.Page(wizard) + " " + m_pDialog->m_dialog.m_nIDHelp);
			DialogResult result = Ui.Run(wizard,
				see, Ui.Click(wizard, "m_nextButton"),
				see, Ui.Click(wizard, "m_nextButton"),
				see, Ui.Click(wizard, "m_nextButton"),
				see, Ui.Click(wizard, "m_finishButton"));
			// Each step also sets the host dialog's help id.
			Assert.Equal(new[] { "AIFirstPage 21001", "AISecondPage 21002", "AIThirdPage 21003", "AIFourthPage 21004" }, pages);
			Assert.Equal(DialogResult.OK, result);
			// do_cal is written twice, 3 on an earlier step and 0 on Finish, and both writes go to
			// the same row.
			Assert.Equal(new[] { "Analog Input Config, row 1: do_cal = 3", "Analog Input Config, row 1: do_cal = 0" }, m_writes());
		}

		[Fact]
		public void CancelRestoresOnceAndClosing()
		{
			AICalWizard wizard = Start(1);
			DialogResult result = Ui.Run(wizard, Ui.Click(wizard, "m_nextButton"), Ui.Click(wizard, "m_cancelButton"));
			Assert.Equal(DialogResult.Cancel, result);
			// Cancel after one step writes do_cal = 4 once, on row 0 for input 1. A second write
			// would mean the restore ran both on Cancel and on closing.
			Assert.Equal(new[] { "Analog Input Config, row 0: do_cal = 4" }, m_writes());
		}

		[Fact]
		public void InputPastTheTableIsReportedAndNothingWritten()
		{
			// Input 3 is reported as index 2 (3 − 1), a row past those the table holds, so the
			// wizard shows the message and writes nothing.
			AICalWizard wizard = Start(3);
			Ui.Run(wizard, Ui.Click(wizard, "m_cancelButton"), Ui.Answer(m_messages));
			Assert.Equal(new[] { "Invalid Analog Input Index 2" }, m_messages);
			Assert.Empty(m_writes());
		}

		[Fact]
		public void LockedSwitchKeepsTheStepAndWritesNothing()
		{
			AICalWizard wizard = Start(1);
			string page = null;
			// Locking the switch after the wizard is built but before it runs lets the first Next
			// pass, and the second one is refused.
			Analyzer.SecuritySwitchLocked = true;
			Ui.Run(wizard, Ui.Click(wizard, "m_nextButton"), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				() => page = Ui.Page(wizard), Ui.Click(wizard, "m_cancelButton"));
			Assert.Equal(new[] { "GC is locked - Changes are not allowed" }, m_messages);
			// The page after the refused Next is still the second one, so a refusal keeps the step
			// instead of skipping ahead.
			Assert.Equal("AISecondPage", page);
			Assert.Empty(m_writes());
		}
	}
}
