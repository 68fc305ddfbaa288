using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WMIAutoTest
{
	public partial class Form1
	{
		/// <summary>
		/// Creates the WMI interface and connects it to the BIOS; the Start button stays disabled
		/// when the BIOS's WMI interface does not answer.
		/// </summary>
		public unsafe Form1()
		{
			InitializeComponent();

			m_pWMI = (WMI*)Marshal.AllocHGlobal(sizeof(WMI));
			*m_pWMI = new WMI();
			if(m_pWMI->Connect() == 0)
			{
				listBox_Result.Items.Add("The BIOS's WMI interface does not answer\n");
				return;
			}

			// From Vista (Windows NT 6) on, the LCD brightness goes through WDDM and ePresentation is not used.
			bVista = 0;
			if(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
			{
				bVista = 1;
			}
			radioButton_ePresentation.Visible = bVista == 0;
			radioButton_GraviSense.Visible = m_pWMI->IsSupported(WMI.GSENSOR) == 1;
			button_AutoTest.Enabled = true;
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		private void ePowerAutoTest()
		{
		}

		private void ePresentationAutoTest()
		{
		}

		private void GraviSenseAutoTest()
		{
		}

		private void eSettingAutoTest()
		{
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
		}

		private void WLAN_timer_Tick(object sender, System.EventArgs e)
		{
		}

		private void Bluetooth_timer_Tick(object sender, System.EventArgs e)
		{
		}

		private void LCD_timer_Tick(object sender, System.EventArgs e)
		{
		}

		private void timer_3G_Tick(object sender, System.EventArgs e)
		{
		}

		private void timer_LANConnectStatus_Tick(object sender, System.EventArgs e)
		{
		}

		private void Monitor_timer_HotKey_Tick(object sender, System.EventArgs e)
		{
		}
	}
}
