using System;
using System.Windows.Forms;
using Xunit;

namespace WMIAutoTest.Tests
{
	/// <summary>
	/// One class, so the tests that set the process-wide WMI_DEVICES and WMI_SILENT never run
	/// side by side.
	/// </summary>
	public class Form1Tests
	{
		/// <summary>
		/// Sets up the simulated notebook and opens the form as Main does.
		/// </summary>
		private static Form1 Open(string devices, string silent)
		{
			Environment.SetEnvironmentVariable("WMI_DEVICES", devices);
			Environment.SetEnvironmentVariable("WMI_SILENT", silent);
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		private static Control Find(Form1 form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void StartFindsTheBIOS()
		{
			using(Form1 form = Open("WLAN LCD", null))
			{
				Assert.True(Find(form, "button_AutoTest").Enabled);
				Assert.True(Find(form, "radioButton_ePresentation").Visible);
				Assert.False(Find(form, "radioButton_GraviSense").Visible);
			}
			using(Form1 form = Open("NONE", null))
			{
				Assert.False(Find(form, "button_AutoTest").Enabled);
			}
		}
	}
}
