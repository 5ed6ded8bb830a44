using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace XPCLR.Tests
{
	public class XpAboutFormTests
	{
		// The settings key the form reads, under HKEY_CURRENT_USER.
		private const string SettingsKey = @"Software\Velledex\MON2020\Settings";

		private static string[] Load()
		{
			XpAboutForm form = Program.CreateAboutForm();
			typeof(Form).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { System.EventArgs.Empty });
			return new[] { Ui.Find<Label>(form, "labelVersion").Text, Ui.Find<RichTextBox>(form, "richTextBox1").Text };
		}

		[Fact]
		public void LoadShowsTheVersionAndTheRegistrationFromTheRegistry()
		{
			string version = typeof(Program).Assembly.GetName().Version.ToString();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
			{
				key.SetValue("Registered Name", "A. Technician");
				key.SetValue("Registered Company", "Gas Works");
			}
			string[] shown = Load();
			Assert.EndsWith(" Version " + version, shown[0]);
			Assert.Equal("Name:\tA. Technician\nCompany:\tGas Works", shown[1]);

			Registry.CurrentUser.DeleteSubKeyTree(SettingsKey);
			Assert.Equal("Name:\t\nCompany:\t", Load()[1]);
		}
	}
}
