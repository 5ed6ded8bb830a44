using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SMS.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XPCLR.Tests
{
	/// <summary>
	/// Drives a modal form as a user would. Each step runs from a timer tick, once the step before
	/// it has returned or is waiting in a message box, which the next step can then read and answer.
	/// </summary>
	static class Ui
	{
		private class NotYet : Exception
		{
		}

		public static DialogResult Run(Form form, params Action[] steps)
		{
			Exception failure = null;
			int next = 0;
			DateTime waitSince = DateTime.MaxValue;
			Action<Exception> fail = ex =>
			{
				failure = failure ?? ex;
				next = steps.Length + 1;
				foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList())
					open.Close();
			};
			Action tick = null;
			tick = () =>
			{
				// A timer of its own for the next step, so the script goes on while this step waits
				// in a message box.
				if (next > steps.Length)
				{
					// After a failure, a message box that closing the form opens is answered, so
					// the form closes and the test fails rather than waits.
					if (failure != null && form.Visible)
					{
						After(100, tick);
						Form box = MessageBoxForm();
						if (box != null)
							box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes" || b.Text == "OK").PerformClick();
					}
					return;
				}
				After(100, tick);
				if (next == steps.Length)
				{
					fail(new Exception("the form is still open after the last step"));
					return;
				}
				int step = next++;
				try
				{
					steps[step]();
					waitSince = DateTime.MaxValue;
				}
				catch (NotYet)
				{
					next = step;
					if (waitSince == DateTime.MaxValue)
						waitSince = DateTime.Now;
					else if (DateTime.Now - waitSince > TimeSpan.FromSeconds(20))
						fail(new TimeoutException("step " + step + " waited too long"));
				}
				catch (Exception ex)
				{
					fail(ex);
				}
			};
			After(100, tick);
			DialogResult result = form.ShowDialog();
			next = steps.Length + 1;
			if (failure != null)
				throw failure;
			return result;
		}

		private static void After(int milliseconds, Action action)
		{
			Timer timer = new Timer();
			timer.Interval = milliseconds;
			timer.Tick += (sender, e) =>
			{
				timer.Stop();
				timer.Dispose();
				action();
			};
			timer.Start();
		}

		/// <summary>
		/// A step that holds the script until the condition is met.
		/// </summary>
		public static Action Until(Func<bool> condition)
		{
			return () =>
			{
				if (!condition())
					throw new NotYet();
			};
		}

		/// <summary>
		/// The lines the analyzer prints from now on, one for each value it receives.
		/// </summary>
		public static Func<string[]> CaptureWrites()
		{
			System.IO.StringWriter writer = new System.IO.StringWriter();
			Console.SetOut(writer);
			return () => writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		public static Action Click(Form form, string name)
		{
			return () => ((Button)form.Controls[name]).PerformClick();
		}

		/// <summary>
		/// A click as the user's mouse gives it, for controls that have no PerformClick.
		/// </summary>
		public static Action UserClick(Control parent, string name)
		{
			return () => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Control>(parent, name), new object[] { EventArgs.Empty });
		}

		public static string Page(Form wizard)
		{
			return wizard.Controls.OfType<WizardPage>().Single(page => page.Visible).GetType().Name;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Types a value into a grid cell and leaves the cell, as the user does.
		/// </summary>
		public static Action Edit(DataGridView grid, int col, int row, string text)
		{
			return () =>
			{
				grid.CurrentCell = grid.Rows[row - 1].Cells[col - 1];
				grid.BeginEdit(true);
				grid.EditingControl.Text = text;
				grid.EndEdit();
			};
		}

		public static Action PressKey(Control control, Keys key)
		{
			return () => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		/// <summary>
		/// A key as the keyboard gives it: the key-down message to the form's focused control.
		/// </summary>
		public static Action TypeKey(Form form, Keys key)
		{
			return () =>
			{
				Message message = Message.Create(form.ActiveControl.Handle, 0x0100 /* WM_KEYDOWN */, (IntPtr)key, IntPtr.Zero);
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.ActiveControl, new object[] { message });
			};
		}

		/// <summary>
		/// Types the path into the open file dialog and presses Open.
		/// </summary>
		public static Action ChooseFile(string path)
		{
			return () =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Text == "Open");
				if (dialog == null)
					throw new NotYet();
				dialog.Controls.OfType<ComboBox>().Single(box => box.Text == "").Text = path;
				dialog.Controls.OfType<Button>().Single(button => button.Text == "Open").PerformClick();
			};
		}

		private static Form MessageBoxForm()
		{
			return Application.OpenForms.Cast<Form>().LastOrDefault(form => form.GetType().Name == "MessageBoxForm");
		}

		/// <summary>
		/// Reads the open message box's text into messages and presses its button.
		/// </summary>
		public static Action Answer(System.Collections.Generic.List<string> messages, string button = "OK")
		{
			return () =>
			{
				Form box = MessageBoxForm();
				if (box == null)
					throw new NotYet();
				messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
				box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
			};
		}
	}
}
