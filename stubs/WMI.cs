// A plain stand-in for the notebook's ACPI BIOS as seen through Windows WMI, which this machine
// lacks. WMI_DEVICES names, separated by spaces, the devices and settings the simulated notebook
// has (all of them when it is unset; none means a BIOS with no WMI interface). WMI_SILENT names
// those whose events are not raised and whose settings do not stick, as on a BIOS that misses
// the spec. An enabled event is raised at once, standing for the tester's action.
using System;

namespace WMIAutoTest
{
	public struct WMI
	{
		public const int WLAN = 1;
		public const int BT = 2;
		public const int LCD = 4;
		public const int _3G = 8;
		public const int LAN = 16;
		public const int MONITOR = 32;
		public const int VGA = 64;
		public const int GSENSOR = 128;
		public const int BOOT = 256;
		public const int D2D = 512;

		private int devices;
		private int silent;
		private int raised;
		private int boot;
		private int d2d;

		/// <summary>
		/// Parses a list of device words into their bits; all of them when the list is unset.
		/// </summary>
		private static int Devices(string words)
		{
			string[] names = { "WLAN", "BT", "LCD", "3G", "LAN", "MONITOR", "VGA", "GSENSOR", "BOOT", "D2D" };
			int mask = 0;
			for(int i = 0; i < names.Length; i++)
			{
				if(words == null || Array.IndexOf(words.Split(' '), names[i]) >= 0)
				{
					mask |= 1 << i;
				}
			}
			return mask;
		}

		/// <summary>
		/// Returns 1 when the BIOS's WMI interface answers, else 0.
		/// </summary>
		public int Connect()
		{
			devices = Devices(Environment.GetEnvironmentVariable("WMI_DEVICES"));
			silent = Devices(Environment.GetEnvironmentVariable("WMI_SILENT") ?? "");
			return devices != 0 ? 1 : 0;
		}

		public int IsSupported(int device)
		{
			return (devices & device) != 0 ? 1 : 0;
		}

		private int Works(int device)
		{
			return (devices & device & ~silent) != 0 ? 1 : 0;
		}

		public void EnableEvent(int device)
		{
			if(Works(device) == 1)
			{
				raised |= device;
			}
		}

		/// <summary>
		/// Returns the next raised event and takes it, 0 when none is left.
		/// </summary>
		public int GetEvent()
		{
			int next = raised & -raised;
			raised &= ~next;
			return next;
		}

		public int GetSetting(int setting)
		{
			return setting == BOOT ? boot : d2d;
		}

		public void SetSetting(int setting, int value)
		{
			if(Works(setting) == 1 && setting == BOOT)
			{
				boot = value;
			}
			if(Works(setting) == 1 && setting == D2D)
			{
				d2d = value;
			}
		}
	}
}
