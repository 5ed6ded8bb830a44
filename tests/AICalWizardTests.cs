using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace XPCLR.Tests
{
	public unsafe class AICalWizardTests
	{
		private static AICalWizard Start(int nAINum)
		{
			Analyzer.PowerUp();
			return Program.CreateAICalWizard(nAINum, Program.Allocate<CDialogEx>());
		}

		[Fact]
		public void StepsThroughItsFourPagesAndFinishes()
		{
			AICalWizard wizard = Start(1);
			List<string> pages = new List<string>();
			DialogResult result = Ui.Run(wizard,
				() => pages.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_nextButton"),
				() => pages.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_nextButton"),
				() => pages.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_nextButton"),
				() => pages.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_finishButton"));
			Assert.Equal(new[] { "AIFirstPage", "AISecondPage", "AIThird_Page", "AIFourthPage" }, pages);
			Assert.Equal(DialogResult.OK, result);
		}
	}
}
