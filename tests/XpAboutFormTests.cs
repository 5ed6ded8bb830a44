using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace XPCLR.Tests
{
	public class XpAboutFormTests
	{
		// The settings key the form reads, under HKEY_CURRENT_USER: the names that the form joins from
		// "Software" to "Settings", taken from its method's string constants rather than written out here.
		private static readonly string SettingsKey = ReadSettingsKey();

		private static string ReadSettingsKey()
		{
			MethodInfo method = typeof(XpAboutForm).GetMethod("InitVersionAndRegistration", BindingFlags.NonPublic | BindingFlags.Instance);
			byte[] il = method.GetMethodBody().GetILAsByteArray();
			List<string> names = new List<string>();
			// ldstr (0x72) takes a user-string token, whose top byte is 0x70.
			for (int i = 0; i + 4 < il.Length; i++)
				if (il[i] == 0x72 && il[i + 4] == 0x70)
					names.Add(method.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
			int first = names.IndexOf("Software");
			return string.Join(@"\", names.GetRange(first, names.IndexOf("Settings") - first + 1));
		}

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
