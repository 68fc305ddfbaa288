/*
 * Windows Forms window that runs an automated WMI test for the application chosen with its radio
 * buttons and lists progress in a result box. InitializeComponent builds the controls and seven
 * timers, each wired to its own tick handler. The click handler resets the shared start flags,
 * disables the button, clears the results and calls the selected test routine.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WMIAutoTest
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raw native pointers, so they can only be used inside an unsafe context.
		/// </summary>
		private unsafe WMI* m_pWMI;
		private unsafe Battery* m_pBattery;
		private unsafe _iobuf* pfile_ePower;
		private unsafe _iobuf* pfile_ePresentation;
		private unsafe _iobuf* pfile_GraviSense;
		private unsafe _iobuf* pfile_eSetting;
		private int VGAEventTestFlag;
		private int GsensorEventTestFlag;
		
		private int Timerflag;
		private int VGAEventTestStart;
		private int GsensorEventTestStart;
		private int ePowerEventTestStart;
		private int ePowerWLANEventTestFlag;
		private int ePowerBTEventTestFlag;
		private int ePowerLCD_WMI_EventTestFlag;
		private int ePowerLCD_WDDM_EventTestFlag;
		private int ePower3GEventTestFlag;
		private int ePowerLANConnectStatusEventTestFlag;
		private int ePowerMonitorStatusEventTestFlag;
		private int WLANSupported;
		private int BTSupported;
		private int CableSenseSupported;
		private int WDDMSupported;
		private int Supported3G;
		private int bVista;
		private int bIntel_EIST;
		private System.Windows.Forms.RadioButton radioButton_eSetting;
		private int bIntel_CPU;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton_ePower;
		private System.Windows.Forms.RadioButton radioButton_ePresentation;
		private System.Windows.Forms.RadioButton radioButton_GraviSense;
		private System.Windows.Forms.Button button_AutoTest;
		private System.Windows.Forms.ListBox listBox_Result;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer WLAN_timer;
		private System.Windows.Forms.Timer Bluetooth_timer;
		private System.Windows.Forms.Timer LCD_timer;
		private System.Windows.Forms.Timer timer_3G;
		private System.Windows.Forms.Timer timer_LANConnectStatus;
		private System.Windows.Forms.Timer Monitor_HotKey;
		
		/// <summary>
		/// Disposing the container also disposes all seven timers, because each was constructed
		/// with this.components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Timer intervals are in milliseconds: timer1 ticks every 20 s and the other six every 10
		/// s.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton_eSetting = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.button_AutoTest = new System.Windows.Forms.Button();
			this.radioButton_GraviSense = new System.Windows.Forms.RadioButton();
			this.radioButton_ePresentation = new System.Windows.Forms.RadioButton();
			this.radioButton_ePower = new System.Windows.Forms.RadioButton();
			this.listBox_Result = new System.Windows.Forms.ListBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.WLAN_timer = new System.Windows.Forms.Timer(this.components);
			this.Bluetooth_timer = new System.Windows.Forms.Timer(this.components);
			this.LCD_timer = new System.Windows.Forms.Timer(this.components);
			this.timer_3G = new System.Windows.Forms.Timer(this.components);
			this.timer_LANConnectStatus = new System.Windows.Forms.Timer(this.components);
			this.Monitor_HotKey = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton_eSetting);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.button_AutoTest);
			this.groupBox1.Controls.Add(this.radioButton_GraviSense);
			this.groupBox1.Controls.Add(this.radioButton_ePresentation);
			this.groupBox1.Controls.Add(this.radioButton_ePower);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(516, 173);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "To select an application";
			// 
			// radioButton_eSetting
			// 
			this.radioButton_eSetting.Location = new System.Drawing.Point(240, 72);
			this.radioButton_eSetting.Name = "radioButton_eSetting";
			this.radioButton_eSetting.Size = new System.Drawing.Size(232, 24);
			this.radioButton_eSetting.TabIndex = 5;
			this.radioButton_eSetting.Text = "eSetting && eRecovery (optional)";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(488, 41);
			this.label1.TabIndex = 4;
			this.label1.Text = "This utility test WMI ACPI BIOS spec for eAp V3";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button_AutoTest
			// 
			this.button_AutoTest.Enabled = false;
			this.button_AutoTest.Location = new System.Drawing.Point(240, 104);
			this.button_AutoTest.Name = "button_AutoTest";
			this.button_AutoTest.Size = new System.Drawing.Size(250, 26);
			this.button_AutoTest.TabIndex = 3;
			this.button_AutoTest.Text = "Start auto testing procedure";
			this.button_AutoTest.Click += new System.EventHandler(this.button_AutoTest_Click);
			// 
			// radioButton_GraviSense
			// 
			this.radioButton_GraviSense.Location = new System.Drawing.Point(48, 138);
			this.radioButton_GraviSense.Name = "radioButton_GraviSense";
			this.radioButton_GraviSense.Size = new System.Drawing.Size(125, 28);
			this.radioButton_GraviSense.TabIndex = 2;
			this.radioButton_GraviSense.Text = "GraviSense";
			this.radioButton_GraviSense.Visible = false;
			// 
			// radioButton_ePresentation
			// 
			this.radioButton_ePresentation.Location = new System.Drawing.Point(48, 104);
			this.radioButton_ePresentation.Name = "radioButton_ePresentation";
			this.radioButton_ePresentation.Size = new System.Drawing.Size(200, 28);
			this.radioButton_ePresentation.TabIndex = 1;
			this.radioButton_ePresentation.Text = "ePresentation (For XP only)";
			this.radioButton_ePresentation.Visible = false;
			// 
			// radioButton_ePower
			// 
			this.radioButton_ePower.Checked = true;
			this.radioButton_ePower.Location = new System.Drawing.Point(48, 69);
			this.radioButton_ePower.Name = "radioButton_ePower";
			this.radioButton_ePower.Size = new System.Drawing.Size(125, 28);
			this.radioButton_ePower.TabIndex = 0;
			this.radioButton_ePower.TabStop = true;
			this.radioButton_ePower.Text = "ePower";
			// 
			// listBox_Result
			// 
			this.listBox_Result.ItemHeight = 16;
			this.listBox_Result.Location = new System.Drawing.Point(12, 29);
			this.listBox_Result.Name = "listBox_Result";
			this.listBox_Result.Size = new System.Drawing.Size(492, 468);
			this.listBox_Result.TabIndex = 1;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listBox_Result);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(12, 208);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(516, 512);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Auto-testing Result";
			// 
			// timer1
			// 
			this.timer1.Interval = 20000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// WLAN_timer
			// 
			this.WLAN_timer.Interval = 10000;
			this.WLAN_timer.Tick += new System.EventHandler(this.WLAN_timer_Tick);
			// 
			// Bluetooth_timer
			// 
			this.Bluetooth_timer.Interval = 10000;
			this.Bluetooth_timer.Tick += new System.EventHandler(this.Bluetooth_timer_Tick);
			// 
			// LCD_timer
			// 
			this.LCD_timer.Interval = 10000;
			this.LCD_timer.Tick += new System.EventHandler(this.LCD_timer_Tick);
			// 
			// timer_3G
			// 
			this.timer_3G.Interval = 10000;
			this.timer_3G.Tick += new System.EventHandler(this.timer_3G_Tick);
			// 
			// timer_LANConnectStatus
			// 
			this.timer_LANConnectStatus.Interval = 10000;
			this.timer_LANConnectStatus.Tick += new System.EventHandler(this.timer_LANConnectStatus_Tick);
			// 
			// Monitor_HotKey
			// 
			this.Monitor_HotKey.Interval = 10000;
			this.Monitor_HotKey.Tick += new System.EventHandler(this.Monitor_timer_HotKey_Tick);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(542, 736);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "Alririo WMIAutoTest V1.2.0.X";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The radio buttons share groupBox1, so at most one is checked and at most one branch
		/// runs. ePresentation and GraviSense are hidden, which leaves ePower or eSetting.
		/// </summary>
		private void button_AutoTest_Click(object sender, System.EventArgs e)
		{
			//every time you click the button, you should clear the flag of eventMask
			ePowerEventTestStart = 0;
			// These start flags are reset on every click, whichever test is chosen.
			VGAEventTestStart = 0;
			GsensorEventTestStart = 0;

			// 开始练习功能列表中的某一项功能
			if(radioButton_ePower.Checked)
			{ 
				button_AutoTest.Enabled = false;

				listBox_Result.Items.Clear();
				listBox_Result.Items.Add("ePower auto test for WMI starts\n");
				
				// Only the ePower path clears the support flags before its test runs.
				WLANSupported = 0;
				BTSupported = 0;
				CableSenseSupported = 0;
				WDDMSupported = 0;
				
				ePowerAutoTest();
			}
			if(radioButton_ePresentation.Checked)
			{
				button_AutoTest.Enabled = false;

				listBox_Result.Items.Clear();
				listBox_Result.Items.Add("ePresentation auto test for WMI starts\n");

				ePresentationAutoTest();
			}
			if(radioButton_GraviSense.Checked)
			{
				button_AutoTest.Enabled = false;

				listBox_Result.Items.Clear();
				listBox_Result.Items.Add("GraviSense auto test for WMI starts\n");
				
				GraviSenseAutoTest();
			}
			if(radioButton_eSetting.Checked)
			{
				button_AutoTest.Enabled = false;

				// Unlike the other branches, this one writes no start line before its test.
				listBox_Result.Items.Clear();

				eSettingAutoTest();
			}
		}

	}
}
