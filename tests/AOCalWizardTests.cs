/*
 * Drives the analog output calibration wizard for output 1, which works on row 0 of the tables. It
 * types readings into the active page's textBox1 and clicks Next, Finish or Cancel. It checks the
 * validation error the page's errorProvider1 shows, the four adjustments shown on the last step,
 * the dialog result and the captured writes. The constructor builds a new wizard for each test
 * after PowerUp and the write capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace XPCLR.Tests
{
	public unsafe class AOCalWizardTests
	{
		private readonly Func<string[]> m_writes;
		private readonly AOCalWizard m_wizard;

		public AOCalWizardTests()
		{
			Analyzer.PowerUp();
			m_writes = Ui.CaptureWrites();
			m_wizard = Program.CreateAOCalWizard(1, Program.Allocate<CDialogEx>());
		}

		private Control ActivePage()
		{
			// Ui.Page gives the active page's Name, which is also its key in the wizard's
			// Controls.
			return m_wizard.Controls[Ui.Page(m_wizard)];
		}

		private Action Type(string text)
		{
			return () => Ui.Find<TextBox>(ActivePage(), "textBox1").Text = text;
		}

		private string Error()
		{
			Control page = ActivePage();
			// errorProvider1 is a private field reached by reflection. If the field is renamed,
			// GetField returns null and this line throws.
			ErrorProvider provider = (ErrorProvider)page.GetType().GetField("errorProvider1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
			return provider.GetError(Ui.Find<TextBox>(page, "textBox1"));
		}

		private string[] Shown()
		{
			// The order is old zero, old full, new zero, new full, which is the order the expected
			// arrays below use.
			return new[] { "textBoxOldZeroAdj", "textBoxOldFullAdj", "textBoxNewZeroAdj", "textBoxNewFullAdj" }.Select(name => Ui.Find<TextBox>(m_wizard, name).Text).ToArray();
		}

		[Fact]
		public void InMilliampsTheReadingsBecomeTheNewAdjustments()
		{
			string[] shown = null;
			DialogResult result = Ui.Run(m_wizard,
				Ui.Click(m_wizard, "m_nextButton"),
				Type("4.02"), Ui.Click(m_wizard, "m_nextButton"),
				Type("19.9"), Ui.Click(m_wizard, "m_nextButton"),
				() => shown = Shown(), Ui.Click(m_wizard, "m_finishButton"));
			Assert.Equal(DialogResult.OK, result);
			// The old adjustments 4 and 20 come from the table. The typed readings 4.02 and 19.9
			// become the new zero and full adjustments unchanged, because the readings are in
			// milliamps.
			Assert.Equal(new[] { "4", "20", "4.02", "19.9" }, shown);
			Assert.Equal(new[]
			{
				// Step 1 drives the output to zero scale, step 2 to full scale; Finish writes the new adjustments.
				"Analog Output Config, row 0: switch = 2", "Analog Output Config, row 0: min_ma = 4", "Analog Output Config, row 0: max_ma = 20", "Analog Output Config, row 0: fixed_value = 0",
				"Analog Output Config, row 0: fixed_value = 100",
				"Analog Output Config, row 0: switch = 0", "Analog Output Config, row 0: min_ma = 4.02", "Analog Output Config, row 0: max_ma = 19.9", "Analog Output Config, row 0: fixed_value = 0"
			}, m_writes());
		}

		[Fact]
		public void EmptyAndOutOfRangeReadingsStayOnTheStep()
		{
			List<string> errors = new List<string>();
			List<string> pages = new List<string>();
			Action check = () => { errors.Add(Error()); pages.Add(Ui.Page(m_wizard)); };
			Ui.Run(m_wizard,
				Ui.Click(m_wizard, "m_nextButton"),
				Ui.Click(m_wizard, "m_nextButton"), check,
				Type("3.4"), Ui.Click(m_wizard, "m_nextButton"), check,
				Type("4"), Ui.Click(m_wizard, "m_nextButton"),
				Type("21.1"), Ui.Click(m_wizard, "m_nextButton"), check,
				Ui.Click(m_wizard, "m_cancelButton"));
			// An empty box and 3.4 are refused on the zero step, 4 is accepted, and 21.1 is
			// refused on the full-scale step. Each refusal sets the error text and leaves the page
			// where it was.
			Assert.Equal(new[] { "Please enter the result", "Value out of range", "Value out of range" }, errors);
			// The third check is on AOThirdPage because the accepted 4 moved the wizard one step
			// before 21.1 was typed.
			Assert.Equal(new[] { "AOSecondPage", "AOSecondPage", "AOThirdPage" }, pages);
		}

		[Fact]
		public void InEngineeringUnitsAReadingIsConvertedToMilliamps()
		{
			string[] shown = null;
			Ui.Run(m_wizard,
				() => Ui.Find<RadioButton>(m_wizard, "radioButton2").PerformClick(), Ui.Click(m_wizard, "m_nextButton"),
				Type("25"), Ui.Click(m_wizard, "m_nextButton"),
				Type("100"), Ui.Click(m_wizard, "m_nextButton"),
				() => shown = Shown(), Ui.Click(m_wizard, "m_cancelButton"));
			// The expected values match a 0 to 100 span mapped linearly onto 4 to 20 mA: 4 + 16 ×
			// 25 / 100 = 8 and 4 + 16 × 100 / 100 = 20.
			Assert.Equal(new[] { "4", "20", "8", "20" }, shown);
		}

		[Fact]
		public void CancelAfterTheFirstStepWritesTheOldAdjustmentsBack()
		{
			Ui.Run(m_wizard, Ui.Click(m_wizard, "m_nextButton"), Ui.Click(m_wizard, "m_cancelButton"));
			// Skip(4) passes over the four writes of the first step. The next four are Cancel's,
			// which put back the old adjustments. Split(':')[1] drops the table and row prefix.
			Assert.Equal(new[] { "switch = 0", "min_ma = 4", "max_ma = 20", "fixed_value = 0" }, m_writes().Skip(4).Take(4).Select(line => line.Split(':')[1].Trim()));
			// The expected values are a float and an int because the stored values are compared as
			// boxed objects, and Equals on boxed values of different types is false.
			Assert.Equal(4f, Analyzer.Table("Analog Output Config").Get("min_ma", 0));
			Assert.Equal(0, Analyzer.Table("Analog Output Config").Get("switch", 0));
		}
	}
}
