/*
 * Drives the module validation assistant from Program.CreateChangeModuleWizard through its steps.
 * These are the checklist and configuration file, the component concentration grid, the
 * calibration certificate, the energy value sheet and the last step, along with its Cancel prompt,
 * page timeout and front panel finish. Ui.Answer records each message box text in m_messages and
 * answers it, and m_writes gives the table writes captured since the constructor ran. Each test
 * starts from its own PowerUp and capture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxFPUSpreadADO;
using Xunit;

namespace XPCLR.Tests
{
	public unsafe class ChangeModuleWizardTests
	{
		private readonly Func<string[]> m_writes;
		private readonly List<string> m_messages = new List<string>();

		public ChangeModuleWizardTests()
		{
			Analyzer.PowerUp();
			m_writes = Ui.CaptureWrites();
		}

		private static ChangeModuleWizard Start(XP_MODULE_VAL_START_STATUS enmStatus)
		{
			// The status decides the first step, and the main window is a new native CWnd whose
			// handle receives the context help ids.
			return Program.CreateChangeModuleWizard((int)enmStatus, Program.CreateMainWindow());
		}

		private static string Cell(DataGridView grid, int col, int row)
		{
			// col and row are one-based, like the spread control's own, and are turned into
			// zero-based DataGridView indexes. An AxfpSpread is passed to this method, so it is
			// used here as a DataGridView. Convert.ToString gives "" for a null cell, which is
			// where the empty half of "|95" comes from.
			return Convert.ToString(grid.Rows[row - 1].Cells[col - 1].Value);
		}

		private static string Subtitle(Form wizard)
		{
			return Ui.Find<Label>(wizard.Controls[Ui.Page(wizard)], "m_subtitleLabel").Text;
		}

		[Fact]
		public void FirstTwoStepsRestoreTheFileAndWriteTheEditedConcentrations()
		{
			// A temporary file for the configuration restore, with a random name so parallel runs
			// do not clash. It is deleted at the end of the test.
			string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xcfg");
			File.WriteAllText(config, "configuration");
			ChangeModuleWizard wizard = Start(XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED);
			AxfpSpread grid = Ui.Find<AxfpSpread>(wizard, "m_Spread");
			Button next = (Button)wizard.Controls["m_nextButton"];
			List<bool> nextEnabled = new List<bool>();
			List<string> seen = new List<string>();
			Action checkNext = () => nextEnabled.Add(next.Enabled);
			Action<string> see = text => seen.Add(text);

			Ui.Run(wizard,
				Ui.UserClick(wizard, "m_chkAnalyticalModule"), checkNext,
				Ui.UserClick(wizard, "m_chkCPUBoard"), checkNext,
				() => Ui.Find<Button>(wizard, "m_btnConfigFile").PerformClick(), Ui.ChooseFile(config), checkNext,
				Ui.Click(wizard, "m_nextButton"),
				() => see(string.Join(",", Enumerable.Range(1, grid.RowCount).Select(row => Cell(grid, 1, row)))),
				Ui.Edit(grid, 2, 2, "6"), () => see(Cell(grid, 2, 1) + " " + Ui.Find<TextBox>(wizard, "m_edTotalConcentration").Text),
				Ui.PressKey(grid, Keys.Delete), () => see(Cell(grid, 2, 2) + "|" + Cell(grid, 2, 1)),
				() => grid.CurrentCell = grid.Rows[2].Cells[0], Ui.PressKey(grid, Keys.Delete), () => see(Cell(grid, 1, 3)),
				Ui.Edit(grid, 2, 2, "5"), Ui.Edit(grid, 2, 3, "150"), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				() => see(Ui.Page(wizard)),
				Ui.Edit(grid, 2, 3, "2.5"), Ui.Click(wizard, "m_nextButton"),
				() => see(Ui.Page(wizard)), Ui.Click(wizard, "m_cancelButton"), Ui.Answer(m_messages, "Yes"));

			// Next stays disabled after each checkbox alone and is enabled once the configuration
			// file is also chosen.
			Assert.Equal(new[] { false, false, true }, nextEnabled);
			// Tracing the expected values: with Ethane empty, Methane is 95, so the other rows
			// total 5. Ethane 6 gives 100 − 5 − 6 = 89. Delete on a name cell leaves "Propane",
			// and Propane 150 is refused with the page kept. Propane 2.5 then passes.
			Assert.Equal(new[]
			{
				"Methane,Ethane,Propane,n-Butane,Nitrogen,Carbon Dioxide",
				"89 100.00000%",
				"|95",
				"Propane",
				"CMWSecondPage",
				"CMWCalibCertPage"
			}, seen);
			// Methane follows the others, so it falls under its limit too.
			Assert.Equal("Column:calibration_conc, Row:1 value lower than its limit. Limit is 0\r\nColumn:calibration_conc, Row:3 exceeding its upper limit. Limit is 100\r\n", m_messages[0]);
			string[] writes = m_writes();
			Assert.Contains("Configuration restored from " + config, writes);
			// Writes use zero-based rows, so Propane, which the messages call Row:3, is row 2
			// here.
			Assert.Contains("Component Data, row 2: calibration_conc = 2.5", writes);
			// Methane 89.5 = 100 − 5 (Ethane) − 2.5 (Propane) − 3 (the remaining rows, from the 95
			// above less Propane's old share).
			Assert.Contains("Component Data, row 0: calibration_conc = 89.5", writes);
			File.Delete(config);
		}

		[Fact]
		public void ConcentrationsThatAreNotNumbersAreLeftOutOfTheTotalAndRefusedOnNext()
		{
			ChangeModuleWizard wizard = Start(XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED);
			AxfpSpread grid = Ui.Find<AxfpSpread>(wizard, "m_Spread");
			List<string> seen = new List<string>();
			Ui.Run(wizard,
				Ui.Click(wizard, "m_nextButton"),
				Ui.Edit(grid, 2, 2, "five"), () => seen.Add(Cell(grid, 2, 1) + " " + Ui.Find<TextBox>(wizard, "m_edTotalConcentration").Text),
				Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				// A column the analyzer has no limits for is still parsed.
				Ui.Edit(grid, 2, 2, "5"), () => Analyzer.Limits.Remove("cal_conc_uncertainty"),
				Ui.Edit(grid, 3, 2, "x"), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				() => seen.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_cancelButton"), Ui.Answer(m_messages, "Yes"));
			// A cell that does not parse, "five" here, is left out of the total, so Methane is 95
			// as if the cell were empty.
			Assert.Equal(new[] { "95 100.00000%", "CMWSecondPage" }, seen);
			// The third message is the Cancel prompt, answered Yes, and it ends the run.
			Assert.Equal(new[] { "Invalid value at Column:calibration_conc, Row:2\r\n", "Invalid value at Column:cal_conc_uncertainty, Row:2\r\n", "Do you want to Cancel?" }, m_messages);
			// Neither refusal let anything reach Component Data, and Cancel writes none either.
			Assert.DoesNotContain(m_writes(), line => line.StartsWith("Component Data"));
		}

		[Fact]
		public void CertificateAndEnergyStepsCheckTheirValuesAndFinishWritesThem()
		{
			ChangeModuleWizard wizard = Start(XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED);
			// The dictionary is kept so it can be put back after Limits is set to null in the
			// middle of the run.
			Dictionary<string, double[]> limits = Analyzer.Limits;
			List<string> seen = new List<string>();
			AxfpSpread energy = Ui.Find<AxfpSpread>(wizard, "m_SpreadSheet");
			Action<string> type = text => Ui.Find<TextBox>(wizard, "m_ctlCalibCertDetails").Text = text;

			DialogResult result = Ui.Run(wizard,
				Ui.Click(wizard, "m_nextButton"), Ui.Click(wizard, "m_nextButton"),
				() => seen.Add(Ui.Find<TextBox>(wizard, "m_ctlCalibCertDetails").Text),
				() => type(new string('C', Analyzer.CertIdLength + 1)), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				() => seen.Add(Ui.Page(wizard)),
				() => type("CERT-0002"), Ui.Click(wizard, "m_nextButton"),
				() => seen.Add(Cell(energy, 2, 1) + " " + Cell(energy, 1, 1)),
				// The unit column cannot take the cursor.
				() => energy.CurrentCell = energy.Rows[1].Cells[0], () => seen.Add(energy.ActiveCol + "," + energy.ActiveRow),
				Ui.Edit(energy, 2, 1, ""), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				Ui.Edit(energy, 2, 1, "55"), Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				// A limit lookup that fails keeps the step too.
				Ui.Edit(energy, 2, 1, "40"), () => Analyzer.Limits = null, Ui.Click(wizard, "m_nextButton"), Ui.Answer(m_messages),
				() => seen.Add(Ui.Page(wizard)), () => Analyzer.Limits = limits, Ui.Click(wizard, "m_nextButton"),
				() => seen.Add(Ui.Page(wizard)), Ui.Click(wizard, "m_finishButton"));

			// CERT-0001 is the stored certificate id. The too-long id keeps CMWCalibCertPage. The
			// sheet's first row shows the value 38.5 in column 2 and the unit in column 1. The
			// failed lookup keeps CMWEditCVDataPage until the limits are back.
			Assert.Equal(new[] { "CERT-0001", "CMWCalibCertPage", "38.5 MJ/m3", "2,1", "CMWEditCVDataPage", "CMWThirdPage" }, seen);
			Assert.Equal(new[]
			{
				"Calibration certificate details can hold at most 32 characters",
				"Row: Cal Gas Energy Value Can't be empty\r\n",
				"Row: Cal Gas Energy Value exceeding its upper limit. Limit is 50\r\n"
			}, m_messages.Take(3));
			// The failed lookup shows its own message alone.
			Assert.Equal(4, m_messages.Count);
			string[] writes = m_writes();
			// 40 is within the limit of 50 that refused 55, so it is the value written on Finish.
			Assert.Contains("CDT_CV_1, row 0: cal_gas_cert_cv = 40", writes);
			Assert.Contains("CDT_CV_1, row 0: cal_gas_cert_id = CERT-0002", writes);
			// Finish marks the change as finished and sets changed_module to 1 in GC Config.
			Assert.Contains("GC Config, row 0: change_module_finish = 1", writes);
			Assert.Contains("GC Config, row 0: changed_module = 1", writes);
		}

		[Fact]
		public void StartedForTheOtherModuleItHasFourSteps()
		{
			CWnd* pMainWindow = Program.CreateMainWindow();
			ChangeModuleWizard wizard = Program.CreateChangeModuleWizard((int)XP_MODULE_VAL_START_STATUS.XP_MVA_OTHER_MODULE_STARTED, pMainWindow);
			List<string> seen = new List<string>();
			// Each step also sets the context help id of the host's window.
			Action see = () => seen.Add(Ui.Page(wizard) + " " + Subtitle(wizard) + " " + NativeMethods.GetWindowContextHelpId(pMainWindow->m_hWnd));
			Ui.Run(wizard,
				see, Ui.Click(wizard, "m_nextButton"), see, Ui.Click(wizard, "m_nextButton"), see, Ui.Click(wizard, "m_nextButton"), see,
				Ui.Click(wizard, "m_finishButton"));
			// The help ids follow the page order. Starting at CMWSecondPage skips 23001, and the
			// subtitle counts four steps instead of the five in the array.
			Assert.Equal(new[] { "CMWSecondPage Step 1 of 4 23002", "CMWCalibCertPage Step 2 of 4 23003", "CMWEditCVDataPage Step 3 of 4 23004", "CMWThirdPage Step 4 of 4 23005" }, seen);
		}

		[Fact]
		public void CancelAsksFirstAndWritesTheCancelledStatus()
		{
			ChangeModuleWizard wizard = Start(XP_MODULE_VAL_START_STATUS.OP_ANALYTICAL_MOD_CHANGED);
			// This write is the first GC Config line captured, and Skip(1) below passes over it so
			// only Cancel's writes are compared.
			Analyzer.Table("GC Config").Set("changed_module", 0, 2);
			Analyzer.Table("GC Config").Write();
			string page = null;
			// Closing from the title bar asks the same.
			DialogResult result = Ui.Run(wizard,
				Ui.Click(wizard, "m_cancelButton"), Ui.Answer(m_messages, "No"), () => wizard.Close(), Ui.Answer(m_messages, "No"),
				() => page = Ui.Page(wizard), Ui.Click(wizard, "m_cancelButton"), Ui.Answer(m_messages, "Yes"));
			// Each Cancel and the title bar close ask once. Answering No twice keeps the wizard on
			// its first page, and the third prompt, answered Yes, closes it.
			Assert.Equal(new[] { "Do you want to Cancel?", "Do you want to Cancel?", "Do you want to Cancel?" }, m_messages);
			Assert.Equal("CMWFirstPage", page);
			// The confirmed Cancel writes change_module_finish = 0 and then changed_module = 0,
			// replacing the 2 written above.
			Assert.Equal(new[] { "GC Config, row 0: change_module_finish = 0", "GC Config, row 0: changed_module = 0" }, m_writes().Where(line => line.StartsWith("GC Config")).Skip(1));
		}

		[Fact]
		public void TimeoutClosesWithItsMessageAndAFrontPanelFinishWithout()
		{
			ChangeModuleWizard wizard = Start(XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED);
			// A one-second page timeout lets the first run end by itself. Its only action answers
			// the timeout message.
			wizard.ChangeModule.m_nPageTimeoutInterval = 1;
			Ui.Run(wizard, Ui.Answer(m_messages));
			Assert.Equal(new[] { "Module Validation Assistant closing due to page timeout" }, m_messages);

			wizard = Start(XP_MODULE_VAL_START_STATUS.XP_MVA_COMP_MODULE_STARTED);
			// Ui.Until waits for the wizard to hide after the front panel reports the change
			// finished.
			Ui.Run(wizard, Ui.Click(wizard, "m_nextButton"), () => Analyzer.FinishedOnFrontPanel = true, Ui.Until(() => !wizard.Visible));
			// m_messages still holds the timeout message from the first run, so one entry means
			// the front panel finish showed no message.
			Assert.Single(m_messages);
		}
	}
}
