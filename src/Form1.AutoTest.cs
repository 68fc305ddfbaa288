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

		/// <summary>
		/// Opens a log and writes into it what the list already shows, the start line.
		/// </summary>
		private unsafe _iobuf* OpenLog(string name)
		{
			_iobuf* pfile = _iobuf.fopen(name, "w");
			foreach(string line in listBox_Result.Items)
			{
				_iobuf.fputs(line, pfile);
			}
			return pfile;
		}

		/// <summary>
		/// Shows a line in the result list and writes it into the test's log.
		/// </summary>
		private unsafe void ShowLine(_iobuf* pfile, string line)
		{
			listBox_Result.Items.Add(line);
			_iobuf.fputs(line, pfile);
		}

		private unsafe void ShowResult(_iobuf* pfile, string name, int flag)
		{
			ShowLine(pfile, name + (flag == 1 ? ": PASS\n" : ": FAIL\n"));
		}

		/// <summary>
		/// Writes the closing line, closes the log and lets the tester start another test.
		/// </summary>
		private unsafe void EndTest(_iobuf* pfile, string line)
		{
			ShowLine(pfile, line);
			_iobuf.fclose(pfile);
			button_AutoTest.Enabled = true;
		}

		/// <summary>
		/// Takes every event the BIOS has raised and sets its flag. An event counts only while its
		/// own test runs, so each flag takes the 0 or 1 of that test's Start flag; others are dropped.
		/// </summary>
		private unsafe void ReadEvents()
		{
			int ev;
			while((ev = m_pWMI->GetEvent()) != 0)
			{
				switch(ev)
				{
					case WMI.WLAN:
						ePowerWLANEventTestFlag |= ePowerEventTestStart;
						break;
					case WMI.BT:
						ePowerBTEventTestFlag |= ePowerEventTestStart;
						break;
					case WMI.LCD:
						if(WDDMSupported == 1)
						{
							ePowerLCD_WDDM_EventTestFlag |= ePowerEventTestStart;
						}
						else
						{
							ePowerLCD_WMI_EventTestFlag |= ePowerEventTestStart;
						}
						break;
					case WMI._3G:
						ePower3GEventTestFlag |= ePowerEventTestStart;
						break;
					case WMI.LAN:
						ePowerLANConnectStatusEventTestFlag |= ePowerEventTestStart;
						break;
					case WMI.MONITOR:
						ePowerMonitorStatusEventTestFlag |= ePowerEventTestStart;
						break;
					case WMI.VGA:
						VGAEventTestFlag |= VGAEventTestStart;
						break;
					case WMI.GSENSOR:
						GsensorEventTestFlag |= GsensorEventTestStart;
						break;
				}
			}
		}

		private unsafe void ePowerAutoTest()
		{
			pfile_ePower = OpenLog("ePower.log");

			WLANSupported = m_pWMI->IsSupported(WMI.WLAN);
			BTSupported = m_pWMI->IsSupported(WMI.BT);
			Supported3G = m_pWMI->IsSupported(WMI._3G);
			CableSenseSupported = m_pWMI->IsSupported(WMI.LAN);
			// From Vista on, the LCD brightness goes through WDDM; on XP through the BIOS's WMI.
			WDDMSupported = bVista;
			string[] names = { "WLAN", "Bluetooth", "3G", "LAN cable sense", "WDDM" };
			int[] supported = { WLANSupported, BTSupported, Supported3G, CableSenseSupported, WDDMSupported };
			for(int i = 0; i < names.Length; i++)
			{
				ShowLine(pfile_ePower, names[i] + (supported[i] == 1 ? " is supported\n" : " is not supported\n"));
			}

			ePowerWLANEventTestFlag = 0;
			ePowerBTEventTestFlag = 0;
			ePowerLCD_WMI_EventTestFlag = 0;
			ePowerLCD_WDDM_EventTestFlag = 0;
			ePower3GEventTestFlag = 0;
			ePowerLANConnectStatusEventTestFlag = 0;
			ePowerMonitorStatusEventTestFlag = 0;
			ePowerEventTestStart = 1;
			ePowerStep(0);
		}

		/// <summary>
		/// Starts ePower step 'step' or the first after it whose device the notebook has: 0 WLAN,
		/// 1 Bluetooth, 2 LCD brightness, 3 3G, 4 LAN connect status, 5 monitor hotkey. The LCD
		/// and monitor steps always run.
		/// </summary>
		private unsafe void ePowerStep(int step)
		{
			int[] supported = { WLANSupported, BTSupported, 1, Supported3G, CableSenseSupported, 1 };
			int[] device = { WMI.WLAN, WMI.BT, WMI.LCD, WMI._3G, WMI.LAN, WMI.MONITOR };
			string[] prompt = {
				"Please switch WLAN off and on with its hotkey\n",
				"Please switch Bluetooth off and on with its hotkey\n",
				"Please change the LCD brightness with its hotkeys\n",
				"Please switch 3G off and on with its hotkey\n",
				"Please unplug the LAN cable and plug it back\n",
				"Please turn the monitor off and on with its hotkey\n" };
			Timer[] timer = { WLAN_timer, Bluetooth_timer, LCD_timer, timer_3G, timer_LANConnectStatus, Monitor_HotKey };
			while(supported[step] == 0)
			{
				step++;
			}
			m_pWMI->EnableEvent(device[step]);
			ShowLine(pfile_ePower, prompt[step]);
			timer[step].Start();
		}

		private unsafe void ePresentationAutoTest()
		{
			pfile_ePresentation = OpenLog("ePresentation.log");
			VGAEventTestFlag = 0;
			VGAEventTestStart = 1;
			Timerflag = 1;
			m_pWMI->EnableEvent(WMI.VGA);
			ShowLine(pfile_ePresentation, "Please switch the display with its hotkey\n");
			timer1.Start();
		}

		private unsafe void GraviSenseAutoTest()
		{
			pfile_GraviSense = OpenLog("GraviSense.log");
			GsensorEventTestFlag = 0;
			GsensorEventTestStart = 1;
			Timerflag = 2;
			m_pWMI->EnableEvent(WMI.GSENSOR);
			ShowLine(pfile_GraviSense, "Please tilt the notebook\n");
			timer1.Start();
		}

		private unsafe void eSettingAutoTest()
		{
			pfile_eSetting = OpenLog("eSetting.log");
			SettingTest(WMI.BOOT, "Boot sequence setting test");
			SettingTest(WMI.D2D, "D2D Recovery setting test");
			EndTest(pfile_eSetting, "eSetting & eRecovery auto test for WMI ends\n");
		}

		/// <summary>
		/// Writes a different value into a BIOS setting, checks that it reads back, and writes
		/// the first value back.
		/// </summary>
		private unsafe void SettingTest(int setting, string name)
		{
			int value = m_pWMI->GetSetting(setting);
			m_pWMI->SetSetting(setting, value ^ 1);
			ShowResult(pfile_eSetting, name, m_pWMI->GetSetting(setting) == (value ^ 1) ? 1 : 0);
			m_pWMI->SetSetting(setting, value);
		}

		/// <summary>
		/// Ends the ePresentation test (Timerflag 1) or the GraviSense test (Timerflag 2).
		/// </summary>
		private unsafe void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Stop();
			ReadEvents();
			if(Timerflag == 1)
			{
				ShowResult(pfile_ePresentation, "VGA event test", VGAEventTestFlag);
				VGAEventTestStart = 0;
				Timerflag = 0;
				EndTest(pfile_ePresentation, "ePresentation auto test for WMI ends\n");
			}
			if(Timerflag == 2)
			{
				ShowResult(pfile_GraviSense, "G-sensor event test", GsensorEventTestFlag);
				GsensorEventTestStart = 0;
				Timerflag = 0;
				EndTest(pfile_GraviSense, "GraviSense auto test for WMI ends\n");
			}
		}

		private unsafe void WLAN_timer_Tick(object sender, System.EventArgs e)
		{
			WLAN_timer.Stop();
			ReadEvents();
			ShowResult(pfile_ePower, "WLAN event test", ePowerWLANEventTestFlag);
			ePowerStep(1);
		}

		private unsafe void Bluetooth_timer_Tick(object sender, System.EventArgs e)
		{
			Bluetooth_timer.Stop();
			ReadEvents();
			ShowResult(pfile_ePower, "Bluetooth event test", ePowerBTEventTestFlag);
			ePowerStep(2);
		}

		private unsafe void LCD_timer_Tick(object sender, System.EventArgs e)
		{
			LCD_timer.Stop();
			ReadEvents();
			if(WDDMSupported == 1)
			{
				ShowResult(pfile_ePower, "LCD (WDDM) event test", ePowerLCD_WDDM_EventTestFlag);
			}
			else
			{
				ShowResult(pfile_ePower, "LCD (WMI) event test", ePowerLCD_WMI_EventTestFlag);
			}
			ePowerStep(3);
		}

		private unsafe void timer_3G_Tick(object sender, System.EventArgs e)
		{
			timer_3G.Stop();
			ReadEvents();
			ShowResult(pfile_ePower, "3G event test", ePower3GEventTestFlag);
			ePowerStep(4);
		}

		private unsafe void timer_LANConnectStatus_Tick(object sender, System.EventArgs e)
		{
			timer_LANConnectStatus.Stop();
			ReadEvents();
			ShowResult(pfile_ePower, "LAN connect status event test", ePowerLANConnectStatusEventTestFlag);
			ePowerStep(5);
		}

		private unsafe void Monitor_timer_HotKey_Tick(object sender, System.EventArgs e)
		{
			Monitor_HotKey.Stop();
			ReadEvents();
			ShowResult(pfile_ePower, "Monitor event test", ePowerMonitorStatusEventTestFlag);
			ePowerEventTestStart = 0;
			EndTest(pfile_ePower, "ePower auto test for WMI ends\n");
		}
	}
}
