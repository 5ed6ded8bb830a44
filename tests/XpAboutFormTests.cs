using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace XPCLR.Tests
{
	public class XpAboutFormTests
	{
		// The settings key the form reads, under HKEY_CURRENT_USER.
		private const string SettingsKey = @"Software\Velledex\MON2020\Settings";

		/// <summary>
		/// Shows the box as the start builds it, reads its version line and registration box, and
		/// closes it with the given step.
		/// </summary>
		private static string[] Show(System.Func<Form, System.Action> close, DialogResult expected)
		{
			XpAboutForm form = Program.CreateAboutForm();
			string[] shown = null;
			DialogResult result = Ui.Run(form,
				() => shown = new[] { Ui.Find<Label>(form, "labelVersion").Text, Ui.Find<RichTextBox>(form, "richTextBox1").Text },
				close(form));
			Assert.Equal(expected, result);
			return shown;
		}

		[Fact]
		public void ShowsTheVersionAndTheRegistrationAndClosesWithEscapeOrOK()
		{
			string version = typeof(Program).Assembly.GetName().Version.ToString();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
			{
				key.SetValue("Registered Name", "A. Technician");
				key.SetValue("Registered Company", "Gas Works");
			}
			// Escape reaches the focused control first; KeyPreview lets the form see it.
			string[] shown = Show(form => Ui.TypeKey(form, Keys.Escape), DialogResult.Cancel);
			Assert.EndsWith(" Version " + version, shown[0]);
			Assert.Equal("Name:\tA. Technician\nCompany:\tGas Works", shown[1]);

			Registry.CurrentUser.DeleteSubKeyTree(SettingsKey);
			Assert.Equal("Name:\t\nCompany:\t", Show(form => Ui.Click(form, "buttonOK"), DialogResult.OK)[1]);
		}
	}
}
