using System;
using System.IO;
using System.Linq;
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

		/// <summary>
		/// Selects a test, presses Start as the tester does and pumps the message loop until the
		/// button is enabled again; returns the lines shown, after checking that the log holds them.
		/// </summary>
		private static string Run(Form1 form, string radioButton, string log)
		{
			((RadioButton)Find(form, radioButton)).Checked = true;
			Button start = (Button)Find(form, "button_AutoTest");
			start.PerformClick();
			DateTime limit = DateTime.Now.AddSeconds(90);
			while(!start.Enabled && DateTime.Now < limit)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(start.Enabled);
			string shown = string.Concat(((ListBox)Find(form, "listBox_Result")).Items.Cast<string>());
			Assert.Equal(shown, File.ReadAllText(log));
			return shown;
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

		[Fact]
		public void ePowerTestsEachEventOnItsTimer()
		{
			using(Form1 form = Open("WLAN LCD LAN MONITOR", "LAN"))
			{
				string shown = Run(form, "radioButton_ePower", "ePower.log");
				Assert.Contains("WLAN event test: PASS\n", shown);
				Assert.Contains("LCD (WMI) event test: PASS\n", shown);
				Assert.Contains("LAN connect status event test: FAIL\n", shown);
				Assert.Contains("Monitor event test: PASS\n", shown);
				Assert.Contains("Bluetooth is not supported\n", shown);
				Assert.Contains("3G is not supported\n", shown);
				Assert.DoesNotContain("Bluetooth event", shown);
				Assert.DoesNotContain("3G event", shown);
			}
		}

		[Fact]
		public void ePresentationTestsTheVGAEvent()
		{
			using(Form1 form = Open(null, null))
			{
				Assert.Contains("VGA event test: PASS\n", Run(form, "radioButton_ePresentation", "ePresentation.log"));
			}
		}

		[Fact]
		public void GraviSenseTestsTheGsensorEvent()
		{
			using(Form1 form = Open(null, "GSENSOR"))
			{
				Assert.Contains("G-sensor event test: FAIL\n", Run(form, "radioButton_GraviSense", "GraviSense.log"));
			}
		}

		[Fact]
		public void eSettingWritesAndReadsBackTheSettings()
		{
			using(Form1 form = Open(null, "D2D"))
			{
				string shown = Run(form, "radioButton_eSetting", "eSetting.log");
				Assert.Contains("Boot sequence setting test: PASS\n", shown);
				Assert.Contains("D2D Recovery setting test: FAIL\n", shown);
			}
		}
	}
}
