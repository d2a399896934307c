/*
 * Lets the user build a controller device address from three parts: a type prefix chosen in a
 * drop-down, a four-character address typed on an on-screen keypad, and an optional member suffix
 * chosen in a second drop-down. Setting Group reads the model from m_api and calls
 * ControlInitialize. That call fills the type list, and m_Tbl maps numeric keys taken from
 * converted device items to prefixes. DoDataExchange(false) splits the address stored in m_api
 * into the controls, falling back to a default address when it will not convert.
 * DoDataExchange(true), reached through UpdateData from the Ent button, joins the parts,
 * round-trips them through the m_api conversions and stores the result. Group must be set first,
 * because an empty m_Tbl makes every exchange fail.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BradeVel.Drivers.WELDAVIO
{
	/// <summary>
	/// DeviceControl の概略の説明です。
	/// </summary>
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DriverControl
	{
		//==========================================================
		// フィールド

		public const int  gnDefaultWidth = 176;

		/// <summary>
		/// Keypad buttons; each digit or letter handler types its own character into EditAddress.
		/// The A to F buttons start hidden in the designer, and nothing here shows them.
		/// </summary>
		private System.Windows.Forms.Button BtnEnt;
		private System.Windows.Forms.Button Btn0;
		private System.Windows.Forms.Button Btn3;
		private System.Windows.Forms.Button Btn2;
		private System.Windows.Forms.Button Btn1;
		private System.Windows.Forms.Button Btn6;
		private System.Windows.Forms.Button Btn5;
		private System.Windows.Forms.Button Btn4;
		private System.Windows.Forms.Button Btn9;
		private System.Windows.Forms.Button Btn8;
		private System.Windows.Forms.Button Btn7;
		private System.Windows.Forms.Button BtnClr;
		private System.Windows.Forms.Button BtnF;
		private System.Windows.Forms.Button BtnE;
		private System.Windows.Forms.Button BtnD;
		private System.Windows.Forms.Button BtnC;
		private System.Windows.Forms.Button BtnB;
		private System.Windows.Forms.Button BtnA;
		private System.Windows.Forms.Button BtnBack;
		/// <summary>
		/// Holds only the address part; DoDataExchange writes the four characters that follow the
		/// type prefix here and reads them back when saving.
		/// </summary>
		private System.Windows.Forms.TextBox EditAddress;
		/// <summary>
		/// Lists the type prefixes added by ControlInitialize; its text becomes the first part of
		/// the assembled address string.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboDeviceType;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button BtnSep;
		/// <summary>
		/// Member list placed to the right of the base width; GetStrObjID turns its text into the
		/// suffix of the address.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboDevSubType;

		/// <summary>
		/// Maps the int key read from bytes 2 and 3 of a converted device item to a type prefix;
		/// while it is empty DoDataExchange returns failure.
		/// </summary>
		public Hashtable	m_Tbl;
		/// <summary>
		/// Copy of the model value given to ControlInitialize; when its bit 0x0002 is set the
		/// member list is never shown.
		/// </summary>
		public ushort	    m_usModel;

		/// <summary>
		/// Win32 call that UpdateData uses to beep when a saved address is rejected.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int MessageBeep(uint n);

		/// <summary>
		/// Member names per type: the Word arrays are added when Group bit 0x02 is set and the Bit
		/// arrays when bit 0x01 is set, with words always going in first.
		/// </summary>
		public string[] astrTBit  = { "Q", "TI", "R" };
		public string[] astrTWord = { "PT", "ET" };
		public string[] astrCBit  = { "Q", "QD", "QU", "UP", "R"};
		public string[] astrCWord = { "PV", "CV" };
		public string[] astrNWord = { "YR", "MO", "DAY" };
		public string[] astrJWord = { "HR", "MIN", "SEC", "MS"};
		public string[] astrUBit  = { "Q", "UO", "TO", "PF", "IF" };
		public string[] astrUWord = { "KP", "TI", "TD", "PA", "BA", "ST" };
		/// <summary>
		/// These entries already carry the leading dot and index, so GetStrObjID passes them on
		/// unchanged, while the other arrays get a dot put in front.
		/// </summary>
		public string[] astrDBit  = { ".X[0]",  ".X[1]",  ".X[2]",  ".X[3]",
			                          ".X[4]",  ".X[5]",  ".X[6]",  ".X[7]",
									  ".X[8]",  ".X[9]",  ".X[10]", ".X[11]", 
									  ".X[12]", ".X[13]", ".X[14]", ".X[15]",
									  ".X[16]", ".X[17]", ".X[18]", ".X[19]",
									  ".X[20]", ".X[21]", ".X[22]", ".X[23]",
									  ".X[24]", ".X[25]", ".X[26]", ".X[27]",
									  ".X[28]", ".X[29]", ".X[30]", ".X[31]"};
		//==========================================================
		// コンストラクタ/デストラクタ
		public DeviceControl()
		{
			InitializeComponent();
			// Created after InitializeComponent but left empty; only ControlInitialize fills it.
			m_Tbl = new Hashtable();
			m_usModel = 0;
		}
		//==========================================================
		// マネージ コードで使用されているリソースに後始末をします
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.BtnEnt = new System.Windows.Forms.Button();
			this.Btn0 = new System.Windows.Forms.Button();
			this.Btn3 = new System.Windows.Forms.Button();
			this.Btn2 = new System.Windows.Forms.Button();
			this.Btn1 = new System.Windows.Forms.Button();
			this.Btn6 = new System.Windows.Forms.Button();
			this.Btn5 = new System.Windows.Forms.Button();
			this.Btn4 = new System.Windows.Forms.Button();
			this.Btn9 = new System.Windows.Forms.Button();
			this.Btn8 = new System.Windows.Forms.Button();
			this.Btn7 = new System.Windows.Forms.Button();
			this.BtnClr = new System.Windows.Forms.Button();
			this.BtnF = new System.Windows.Forms.Button();
			this.BtnE = new System.Windows.Forms.Button();
			this.BtnD = new System.Windows.Forms.Button();
			this.BtnC = new System.Windows.Forms.Button();
			this.BtnB = new System.Windows.Forms.Button();
			this.BtnA = new System.Windows.Forms.Button();
			this.BtnBack = new System.Windows.Forms.Button();
			this.EditAddress = new System.Windows.Forms.TextBox();
			this.ComboDeviceType = new System.Windows.Forms.ComboBox();
			this.BtnSep = new System.Windows.Forms.Button();
			this.ComboDevSubType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// BtnEnt
			// 
			this.BtnEnt.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnEnt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnEnt.Location = new System.Drawing.Point(128, 120);
			this.BtnEnt.Name = "BtnEnt";
			this.BtnEnt.Size = new System.Drawing.Size(48, 24);
			this.BtnEnt.TabIndex = 1021;
			this.BtnEnt.Text = "Ent";
			this.BtnEnt.Click += new System.EventHandler(this.BtnEnt_Click);
			// 
			// Btn0
			// 
			this.Btn0.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn0.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn0.Location = new System.Drawing.Point(104, 120);
			this.Btn0.Name = "Btn0";
			this.Btn0.Size = new System.Drawing.Size(24, 24);
			this.Btn0.TabIndex = 1020;
			this.Btn0.Text = "0";
			this.Btn0.Click += new System.EventHandler(this.Btn0_Click);
			// 
			// Btn3
			// 
			this.Btn3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn3.Location = new System.Drawing.Point(152, 96);
			this.Btn3.Name = "Btn3";
			this.Btn3.Size = new System.Drawing.Size(24, 24);
			this.Btn3.TabIndex = 1019;
			this.Btn3.Text = "3";
			this.Btn3.Click += new System.EventHandler(this.Btn3_Click);
			// 
			// Btn2
			// 
			this.Btn2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn2.Location = new System.Drawing.Point(128, 96);
			this.Btn2.Name = "Btn2";
			this.Btn2.Size = new System.Drawing.Size(24, 24);
			this.Btn2.TabIndex = 1018;
			this.Btn2.Text = "2";
			this.Btn2.Click += new System.EventHandler(this.Btn2_Click);
			// 
			// Btn1
			// 
			this.Btn1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn1.Location = new System.Drawing.Point(104, 96);
			this.Btn1.Name = "Btn1";
			this.Btn1.Size = new System.Drawing.Size(24, 24);
			this.Btn1.TabIndex = 1017;
			this.Btn1.Text = "1";
			this.Btn1.Click += new System.EventHandler(this.Btn1_Click);
			// 
			// Btn6
			// 
			this.Btn6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn6.Location = new System.Drawing.Point(152, 72);
			this.Btn6.Name = "Btn6";
			this.Btn6.Size = new System.Drawing.Size(24, 24);
			this.Btn6.TabIndex = 1016;
			this.Btn6.Text = "6";
			this.Btn6.Click += new System.EventHandler(this.Btn6_Click);
			// 
			// Btn5
			// 
			this.Btn5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn5.Location = new System.Drawing.Point(128, 72);
			this.Btn5.Name = "Btn5";
			this.Btn5.Size = new System.Drawing.Size(24, 24);
			this.Btn5.TabIndex = 1015;
			this.Btn5.Text = "5";
			this.Btn5.Click += new System.EventHandler(this.Btn5_Click);
			// 
			// Btn4
			// 
			this.Btn4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn4.Location = new System.Drawing.Point(104, 72);
			this.Btn4.Name = "Btn4";
			this.Btn4.Size = new System.Drawing.Size(24, 24);
			this.Btn4.TabIndex = 1014;
			this.Btn4.Text = "4";
			this.Btn4.Click += new System.EventHandler(this.Btn4_Click);
			// 
			// Btn9
			// 
			this.Btn9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn9.Location = new System.Drawing.Point(152, 48);
			this.Btn9.Name = "Btn9";
			this.Btn9.Size = new System.Drawing.Size(24, 24);
			this.Btn9.TabIndex = 1013;
			this.Btn9.Text = "9";
			this.Btn9.Click += new System.EventHandler(this.Btn9_Click);
			// 
			// Btn8
			// 
			this.Btn8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn8.Location = new System.Drawing.Point(128, 48);
			this.Btn8.Name = "Btn8";
			this.Btn8.Size = new System.Drawing.Size(24, 24);
			this.Btn8.TabIndex = 1012;
			this.Btn8.Text = "8";
			this.Btn8.Click += new System.EventHandler(this.Btn8_Click);
			// 
			// Btn7
			// 
			this.Btn7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Btn7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Btn7.Location = new System.Drawing.Point(104, 48);
			this.Btn7.Name = "Btn7";
			this.Btn7.Size = new System.Drawing.Size(24, 24);
			this.Btn7.TabIndex = 1011;
			this.Btn7.Text = "7";
			this.Btn7.Click += new System.EventHandler(this.Btn7_Click);
			// 
			// BtnClr
			// 
			this.BtnClr.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnClr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnClr.Location = new System.Drawing.Point(128, 24);
			this.BtnClr.Name = "BtnClr";
			this.BtnClr.Size = new System.Drawing.Size(48, 24);
			this.BtnClr.TabIndex = 1004;
			this.BtnClr.Text = "Clr";
			this.BtnClr.Click += new System.EventHandler(this.BtnClr_Click);
			// 
			// BtnF
			// 
			this.BtnF.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnF.Location = new System.Drawing.Point(48, 72);
			this.BtnF.Name = "BtnF";
			this.BtnF.Size = new System.Drawing.Size(24, 24);
			this.BtnF.TabIndex = 1010;
			this.BtnF.Text = "F";
			this.BtnF.Visible = false;
			this.BtnF.Click += new System.EventHandler(this.BtnF_Click);
			// 
			// BtnE
			// 
			this.BtnE.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnE.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnE.Location = new System.Drawing.Point(24, 72);
			this.BtnE.Name = "BtnE";
			this.BtnE.Size = new System.Drawing.Size(24, 24);
			this.BtnE.TabIndex = 1009;
			this.BtnE.Text = "E";
			this.BtnE.Visible = false;
			this.BtnE.Click += new System.EventHandler(this.BtnE_Click);
			// 
			// BtnD
			// 
			this.BtnD.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnD.Location = new System.Drawing.Point(0, 72);
			this.BtnD.Name = "BtnD";
			this.BtnD.Size = new System.Drawing.Size(24, 24);
			this.BtnD.TabIndex = 1008;
			this.BtnD.Text = "D";
			this.BtnD.Visible = false;
			this.BtnD.Click += new System.EventHandler(this.BtnD_Click);
			// 
			// BtnC
			// 
			this.BtnC.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnC.Location = new System.Drawing.Point(48, 48);
			this.BtnC.Name = "BtnC";
			this.BtnC.Size = new System.Drawing.Size(24, 24);
			this.BtnC.TabIndex = 1007;
			this.BtnC.Text = "C";
			this.BtnC.Visible = false;
			this.BtnC.Click += new System.EventHandler(this.BtnC_Click);
			// 
			// BtnB
			// 
			this.BtnB.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnB.Location = new System.Drawing.Point(24, 48);
			this.BtnB.Name = "BtnB";
			this.BtnB.Size = new System.Drawing.Size(24, 24);
			this.BtnB.TabIndex = 1006;
			this.BtnB.Text = "B";
			this.BtnB.Visible = false;
			this.BtnB.Click += new System.EventHandler(this.BtnB_Click);
			// 
			// BtnA
			// 
			this.BtnA.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnA.Location = new System.Drawing.Point(0, 48);
			this.BtnA.Name = "BtnA";
			this.BtnA.Size = new System.Drawing.Size(24, 24);
			this.BtnA.TabIndex = 1005;
			this.BtnA.Text = "A";
			this.BtnA.Visible = false;
			this.BtnA.Click += new System.EventHandler(this.BtnA_Click);
			// 
			// BtnBack
			// 
			this.BtnBack.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnBack.Location = new System.Drawing.Point(0, 24);
			this.BtnBack.Name = "BtnBack";
			this.BtnBack.Size = new System.Drawing.Size(48, 24);
			this.BtnBack.TabIndex = 1002;
			this.BtnBack.Text = "Back";
			this.BtnBack.Click += new System.EventHandler(this.BtnBack_Click);
			// 
			// EditAddress
			// 
			this.EditAddress.Location = new System.Drawing.Point(80, 0);
			this.EditAddress.Name = "EditAddress";
			this.EditAddress.Size = new System.Drawing.Size(96, 20);
			this.EditAddress.TabIndex = 1001;
			this.EditAddress.Text = "0000";
			// 
			// ComboDeviceType
			// 
			this.ComboDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboDeviceType.ItemHeight = 13;
			this.ComboDeviceType.Location = new System.Drawing.Point(0, 0);
			this.ComboDeviceType.Name = "ComboDeviceType";
			this.ComboDeviceType.Size = new System.Drawing.Size(80, 21);
			this.ComboDeviceType.TabIndex = 1000;
			this.ComboDeviceType.SelectedIndexChanged += new System.EventHandler(this.ComboDeviceType_SelectedIndexChanged);
			// 
			// BtnSep
			// 
			this.BtnSep.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BtnSep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnSep.Location = new System.Drawing.Point(104, 24);
			this.BtnSep.Name = "BtnSep";
			this.BtnSep.Size = new System.Drawing.Size(24, 24);
			this.BtnSep.TabIndex = 1022;
			this.BtnSep.Visible = false;
			// 
			// ComboDevSubType
			// 
			this.ComboDevSubType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboDevSubType.Location = new System.Drawing.Point(gnDefaultWidth, 0);
			this.ComboDevSubType.Name = "ComboDevSubType";
			this.ComboDevSubType.Size = new System.Drawing.Size(88, 21);
			this.ComboDevSubType.TabIndex = 1023;
			// 
			// DeviceControl
			// 
			this.Controls.Add(this.ComboDevSubType);
			this.Controls.Add(this.BtnSep);
			this.Controls.Add(this.BtnEnt);
			this.Controls.Add(this.Btn0);
			this.Controls.Add(this.Btn3);
			this.Controls.Add(this.Btn2);
			this.Controls.Add(this.Btn1);
			this.Controls.Add(this.Btn6);
			this.Controls.Add(this.Btn5);
			this.Controls.Add(this.Btn4);
			this.Controls.Add(this.Btn9);
			this.Controls.Add(this.Btn8);
			this.Controls.Add(this.Btn7);
			this.Controls.Add(this.BtnClr);
			this.Controls.Add(this.BtnF);
			this.Controls.Add(this.BtnE);
			this.Controls.Add(this.BtnD);
			this.Controls.Add(this.BtnC);
			this.Controls.Add(this.BtnB);
			this.Controls.Add(this.BtnA);
			this.Controls.Add(this.BtnBack);
			this.Controls.Add(this.EditAddress);
			this.Controls.Add(this.ComboDeviceType);
			this.Name = "DeviceControl";
			this.Size = new System.Drawing.Size(272, 144);
			this.Load += new System.EventHandler(this.DeviceControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the member list for the chosen type from the Group bits. The control is 176
		/// wide without the list, or 176 + 96 = 272 with it, which matches the designer's full
		/// size.
		/// </summary>
		private void ComboDeviceType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string	strDevName = ComboDeviceType.SelectedItem.ToString();
			uint	uValue = 0;

			// グループビットを整数値に変換する
			try
			{
				// Group is text; non-numeric text throws into the catch below, which hides the
				// member list just as a value of 0 or above 0x3FF does.
				uValue = System.Convert.ToUInt32(Group);
				if (uValue == 0 || uValue > 0x3FF)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
			}
			catch(System.Exception err)
			{
				err.ToString();
				this.ComboDevSubType.Visible = false;
				this.Width = gnDefaultWidth;
				return;
			}
			switch(strDevName)
			{
			case "T_":	// タイマ

				this.ComboDevSubType.Items.Clear();
				// Example: with Group 3 and T_, PT and ET are added first, then Q, TI and R, and
				// index 0 selects PT.
				if ((uValue & 0x02) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrTWord);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if ((uValue & 0x01) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrTBit);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				// The list is hidden again when nothing was added, or when the model has bit
				// 0x0002 set, even if items were just added.
				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			case "C_":	// カウンタ

				this.ComboDevSubType.Items.Clear();
				if ((uValue & 0x02) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrCWord);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if ((uValue & 0x01) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrCBit);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			case "N_":	// 日付

				// Here and for J_ the list is cleared only inside the bit test; D_ below tests
				// only bit 0x01.
				if ((uValue & 0x02) != 0)
				{
					this.ComboDevSubType.Items.Clear();
					this.ComboDevSubType.Items.AddRange(this.astrNWord);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			case "J_":	// 時刻

				if ((uValue & 0x02) != 0)
				{
					this.ComboDevSubType.Items.Clear();
					this.ComboDevSubType.Items.AddRange(this.astrJWord);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}

				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			case "U_":	// PID制御

				this.ComboDevSubType.Items.Clear();
				if ((uValue & 0x02) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrUWord);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if ((uValue & 0x01) != 0)
				{
					this.ComboDevSubType.Items.AddRange(this.astrUBit);
					this.ComboDevSubType.Visible=true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			case "D_":	// デバイスコメント 

				if ((uValue & 0x01) != 0)
				{
					this.ComboDevSubType.Items.Clear();
					this.ComboDevSubType.Items.AddRange(this.astrDBit);
					this.ComboDevSubType.Visible = true;
					this.Width = gnDefaultWidth + 96;
					this.ComboDevSubType.SelectedIndex = 0;
				}
				if (this.ComboDevSubType.Items.Count == 0 || (m_usModel & 0x0002) != 0)
				{
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;
				}
				break;

			// All other prefixes take no member, so the control returns to its base width.
			default:

				// 変検入力不可なデバイス 

				this.ComboDevSubType.Visible = false;
				this.Width = gnDefaultWidth;
				break;
			}
			return;
		}


		//----------------------------------------------------------
		// アドレス入力ボタン

		private void BtnBack_Click(object sender, System.EventArgs e)
		{
			// １文字削除
			string	str = EditAddress.Text;
			// Deletes the selected text if there is any, otherwise the character left of the
			// caret. At position 0 with nothing selected, the text is left unchanged. The caret is
			// put back where the deletion began.
			int		len = EditAddress.SelectionLength;
			int		idx = EditAddress.SelectionStart;

			if (len != 0)
			{
				str = str.Remove(idx, len);
				EditAddress.Text = str;
				EditAddress.SelectionStart = idx;
			}
			else if (idx != 0)
			{
				str = str.Remove(idx-1, 1);
				EditAddress.Text = str;
				EditAddress.SelectionStart = idx-1;
			}
			EditAddress.Focus();
		}

		/// <summary>
		/// Focus moves keyboard focus back from the clicked button to the box. SelectedText then
		/// replaces any selection or inserts at the caret; every digit and letter handler below
		/// works the same way.
		/// </summary>
		private void BtnA_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "A";
		}

		private void BtnB_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "B";
		}

		private void BtnC_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "C";
		}

		private void BtnD_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "D";
		}

		private void BtnE_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "E";
		}

		private void BtnF_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "F";
		}

		/// <summary>
		/// Empties the box completely rather than restoring the designer default of 0000.
		/// </summary>
		private void BtnClr_Click(object sender, System.EventArgs e)
		{
			EditAddress.Clear();
			EditAddress.Focus();
		}

		private void Btn7_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "7";
		}

		private void Btn8_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "8";
		}

		private void Btn9_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "9";
		}

		private void Btn4_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "4";
		}

		private void Btn5_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "5";
		}

		private void Btn6_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "6";
		}

		private void Btn1_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "1";
		}

		private void Btn2_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "2";
		}

		private void Btn3_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "3";
		}

		private void Btn0_Click(object sender, System.EventArgs e)
		{
			EditAddress.Focus();
			EditAddress.SelectedText = "0";
		}

		private void BtnEnt_Click(object sender, System.EventArgs e)
		{
			// Closes only when the address passed the conversion checks; on failure UpdateData has
			// already selected the text and beeped.
			if (this.UpdateData(true) == 0)
			{
				// ダイアログボックスを終了する
				this.PerformClosed(this, new EventArgs());
			}
		}

		/// <summary>
		/// Wraps DoDataExchange. Returns 0xFFFFFFFF when no m_api is attached, otherwise its
		/// result, where 0 means success.
		/// </summary>
		public override uint UpdateData(bool bSave)
		{
			if (this.m_api == null)
			{
				return 0xFFFFFFFF;
			}
			uint ret;

			ret = this.DoDataExchange(bSave);

			if (ret != 0)
			{
				// Feedback is given only for a failed save while the control is shown; a failed
				// load stays silent.
				if (bSave && this.Visible)
				{
					this.EditAddress.SelectAll();
					this.EditAddress.Focus();
					MessageBeep(0);
				}
			}
			return ret;
		}

		/// <summary>
		/// Selects the whole address so that the first keypad press replaces it instead of
		/// appending to it.
		/// </summary>
		private void DeviceControl_Load(object sender, System.EventArgs e)
		{
			EditAddress.Select();
			EditAddress.SelectAll();
		}

		/// <summary>
		/// Fills the type list and m_Tbl from the Group bits, each set bit adding prefixes. Model
		/// bit 0x0002 chooses between two sets for bits 0x01 and 0x02, and it is required for bits
		/// 0x04 to 0x200 to add anything. Example: Group 3 without that model bit gives T_, C_, U_,
		/// D_, N_, J_, because the Contains checks stop bit 0x02 from repeating T_, C_ and U_.
		/// </summary>
		public virtual void ControlInitialize(string strGroup,
											  ushort usModel,
											  string strAddress)
		{
			ushort uGrp = 0;

			try	// Groupビットの値を数値に変換
			{
				// Parsed as a decimal ushort; text outside that range throws, and the method
				// returns with nothing added and m_usModel unchanged.
				uGrp = System.Convert.ToUInt16(strGroup);
				if (uGrp == 0 || uGrp > 0x3FF)
				{
					return;
				}
			}
			catch(System.Exception err)
			{
				err.ToString();
				return;
			}
			// Group 値を 下位ビットから見ていき、ビットが立っていれば
			// コンボボックス内のＤｅｖ変換リストアイテムを増やす 
			if ((uGrp & 0x0001) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("X_");
					// Several keys can map to one prefix, so whichever of them a conversion yields
					// selects the same entry.
					m_Tbl[34] = "X_";

					ComboDeviceType.Items.Add("Y_");
					m_Tbl[36] = "Y_";

					ComboDeviceType.Items.Add("M_");
					m_Tbl[50]  = "M_";
					m_Tbl[52]  = "M_";
					m_Tbl[180] = "M_";
				}
				else
				{
					if (!this.ComboDeviceType.Items.Contains("T_"))
					{
						ComboDeviceType.Items.Add("T_");
						m_Tbl[98]  = "T_";
						m_Tbl[226] = "T_";
					}
					if (!this.ComboDeviceType.Items.Contains("C_"))
					{
						ComboDeviceType.Items.Add("C_");
						m_Tbl[100] = "C_";
						m_Tbl[228] = "C_";
					}
					if (!this.ComboDeviceType.Items.Contains("U_"))
					{
						ComboDeviceType.Items.Add("U_");
						m_Tbl[106] = "U_";
						m_Tbl[234] = "U_";
					}
					ComboDeviceType.Items.Add("D_");
					m_Tbl[66]  = "D_";
					m_Tbl[194] = "D_";
				}
				// Passing null always hides BtnSep.
				this.SetSeparator(null);
			}

			if ((uGrp & 0x0002) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("I_");
					m_Tbl[38] = "I_";
					ComboDeviceType.Items.Add("Q_");
					m_Tbl[40] = "Q_";
					ComboDeviceType.Items.Add("D_");
					m_Tbl[66]  = "D_";
					m_Tbl[194] = "D_";
				}
				else
				{
					if (!this.ComboDeviceType.Items.Contains("T_"))
					{
						ComboDeviceType.Items.Add("T_");
						m_Tbl[98]  = "T_";
						m_Tbl[226] = "T_";
					}
					if (!this.ComboDeviceType.Items.Contains("C_"))
					{
						ComboDeviceType.Items.Add("C_");
						m_Tbl[100] = "C_";
						m_Tbl[228] = "C_";
					}
					ComboDeviceType.Items.Add("N_");
					m_Tbl[102] = "N_";
					m_Tbl[230] = "N_";
					ComboDeviceType.Items.Add("J_");
					m_Tbl[104] = "J_";
					m_Tbl[232] = "J_";
					if (!this.ComboDeviceType.Items.Contains("U_"))
					{
						ComboDeviceType.Items.Add("U_");
						m_Tbl[106] = "U_";
						m_Tbl[234] = "U_";
					}
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0004) !=0 )
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("F_");
					m_Tbl[82]  = "F_";
					m_Tbl[210] = "F_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0008) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("R_");
					m_Tbl[84]  = "R_";
					m_Tbl[212] = "R_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0010) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("T_");
					m_Tbl[98]  = "T_";
					m_Tbl[226] = "T_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0020) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("C_");
					m_Tbl[100] = "C_";
					m_Tbl[228] = "C_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0040) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("N_");
					m_Tbl[102] = "N_";
					m_Tbl[230] = "N_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0080) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("J_");
					m_Tbl[104] = "J_";
					m_Tbl[232] = "J_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0100) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("U_");
					m_Tbl[106] = "U_";
					m_Tbl[234] = "U_";
				}
				this.SetSeparator(null);
			}
			if ((uGrp & 0x0200) != 0)
			{
				if ((usModel & 0x0002) != 0)
				{
					ComboDeviceType.Items.Add("A_");
					m_Tbl[110] = "A_";
					m_Tbl[238] = "A_";
				}
				this.SetSeparator(null);
			}
			// With no prefixes at all, the whole control is hidden.
			if (ComboDeviceType.Items.Count == 0)
			{
				this.Visible = false;
			}
			// Set last, so an early return above keeps the previous model value.
			m_usModel = usModel;
		}

		/// <summary>
		/// Shows BtnSep with the given text, or hides it for null or empty input; the button has no
		/// click handler.
		/// </summary>
		public virtual void SetSeparator(string strSep)
		{
			if (strSep == null || strSep.Length == 0)
			{
				this.BtnSep.Visible = false;
				return;
			}
			this.BtnSep.Text = strSep;
			this.BtnSep.Visible = true;
		}

		/// <summary>
		/// Setting Group drives initialization. Model and address are read from m_api, then
		/// ControlInitialize runs before the base stores the value, so inside that call Group still
		/// returns the old value.
		/// </summary>
		public override string Group
		{
			get
			{
				return base.Group;
			}
			set
			{
				ushort		usModel;
				string		strAddress;

				// The model must be decimal text, or Convert throws out of the setter.
				usModel = System.Convert.ToUInt16((string)m_api["dev,model"], 10);
				strAddress = (string)m_api["dev,address"];
				ControlInitialize(value, usModel, strAddress);
				base.Group = value;
			}
		}

		// データ転送 
		public override uint DoDataExchange(bool bSave)
		{
			if (m_Tbl.Count == 0)
			{
				return 0xFFFFFFFF;
			}
			byte[]	byObjID = null;

			ushort  usModel = Convert.ToUInt16(this.m_api["dev,model"]);

			if (bSave) // 変検の値を、装置に一時格納
			{				   
				bool bIsBit = false;
				// Joins prefix, address and suffix: T_ with 0012 and member ET gives T_0012.ET,
				// and X_ with 0012 gives X_0012.ALL.
				string strObjID = GetStrObjID(ComboDeviceType.Text);
				string strDevItem = ComboDeviceType.Text + EditAddress.Text + strObjID;

				// デバイスの文法チェック
				if (m_api.StringToDeviceItem(usModel, strDevItem, out byObjID, bIsBit, false) == 0 &&
					m_api.DeviceItemToString(usModel, byObjID, out strDevItem, bIsBit) == 0)
				{
					// 新しいコンボボックスに選択をセット
					ushort usKey = byObjID[2];
					// The key is little-endian from bytes 2 and 3; bytes 0x62 and 0x00 give 98,
					// which maps to T_. It is cast to int because m_Tbl holds int keys, and a
					// boxed ushort would not match them.
					usKey |= (ushort)(byObjID[3] << 8);
					string strDev = (string)m_Tbl[(int)usKey];
					if (strDev != null && strDev != "")
					{
						ComboDeviceType.Text = strDev;
						// Shows the four characters after the prefix in the form produced by the
						// round trip; the converted string must be at least the prefix length plus
						// four characters long.
						EditAddress.Text = strDevItem.Substring(strDev.Length, 4);
						// Only a string that passed both conversions and has a known key is
						// stored; every other case falls through to the final failure return.
						m_api["dev,address"] = strDevItem;
						return 0;
					}
				}
			}
			else	// Devオブジェクトの値を、変検に反映
			{
				// The load path picks the lowest set Group bit as the type number passed to
				// GetDefaultAddress: 1 for bit 0x01 up to 10 for bit 0x200. Bits 0x04 and above
				// also set model bit 0x0002 for the conversions. Example: Group 0x0C gives type 3.
				uint	uiType = 0;

				// グループを数値変換 
				try
				{
					uiType = System.Convert.ToUInt32(Group);
					if (uiType == 0 || uiType > 0x3FF)
					{
						return 0xFFFFFFFF;
					}
				}
				catch(System.Exception err)
				{
					err.ToString();
					return 0xFFFFFFFF;
				}
				// グループビット&最下位ビットの↑から見ていき、
				// 優先度の高い（と決めた）グループビットを文法チェック用の初期値に選択する
                if ((uiType & 0x0001) != 0)
				{
                    uiType = 1;
				}
                else if ((uiType & 0x0002) != 0)
				{
                    uiType = 2;
				}
                else if ((uiType & 0x0004) != 0)
				{
                    uiType = 3;
					usModel |= 0x0002;
				}
                else if ((uiType & 0x0008) != 0)
				{
                    uiType = 4;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0010) != 0)
				{
                    uiType = 5;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0020) != 0)
				{
                    uiType = 6;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0040) != 0)
				{
                    uiType = 7;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0080) != 0)
				{
                    uiType = 8;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0100) != 0)
				{
                    uiType = 9;
					usModel |= 0x0002;
				}
				else if ((uiType & 0x0200) != 0)
				{
					uiType = 10;
					usModel |= 0x02;
				}
				else
				{
					uiType = 2;
				}
				bool               bIsBit = false;

				// デバイス項目を文法チェック
				//文字列、byte配列へ変換可否をチェック
				string strAddress = (string)this.m_api["dev,address"];
                byte[]                 byDevItem = null;

				// If the stored address converts, it is normalized and split into prefix,
				// four-character address and member suffix for display.
				if (m_api.StringToDeviceItem(usModel, strAddress, out byDevItem, bIsBit, false) == 0)
				{
					m_api.DeviceItemToString(usModel, byDevItem, out strAddress, bIsBit);

					ushort usKey = byDevItem[2];
					usKey |= (ushort)(byDevItem[3] << 8);
					string strDev = (string)m_Tbl[(int)usKey];
					if (strDev != null && strDev != "")
					{
						////おおもとのTextBoxを更新
						ComboDeviceType.Text = strDev;
						EditAddress.Text = strAddress.Substring(strDev.Length, 4);
						// Everything after prefix and address, such as .ET or .ALL, either selects
						// a member or hides the member list.
						UpdateMemberInfo(strDev, strAddress.Substring(strDev.Length + 4));
						return 0;
					}
					// An address that converts but whose key is not in m_Tbl fails here, without
					// trying a default.
					return 0xFFFFFFFF;
				}
                // Otherwise a default item for the chosen type is fetched. For the prefixes listed
                // below, model bit 0x0002 is added before the item is turned back into text.
                if (m_api.GetDefaultAddress(usModel, (byte)uiType, out byDevItem) == 0)
				{
					// アドレスをデフォルトに設定して、再度文法チェック
					ushort usKey = byDevItem[2];
					usKey |= (ushort)(byDevItem[3] << 8);
					switch((string)m_Tbl[(int)usKey])
					{
						case "X_":
						case "Y_":
						case "S_":
						case "M_":
						case "I_":
						case "Q_":
						case "F_":
						case "R_":
						case "A_":
							usModel |= 0x02;
							break;

						default:
							break;
					}
				}
				m_api.DeviceItemToString(usModel, byDevItem, out strAddress, bIsBit); // 再度文法チェック
				// The default is written into m_api, and the method calls itself so that the first
				// branch loads it.
				m_api["dev,address"] = strAddress;

				return DoDataExchange(bSave);
			}
			return 0xFFFFFFFF;
		}

		/// <summary>
		/// Returns the member suffix for a prefix. Plain prefixes get .ALL. T_, C_, N_, J_ and U_
		/// get a dot plus the member name while the list is shown. D_ gets the list text itself,
		/// and unknown prefixes get an empty string.
		/// </summary>
		private string GetStrObjID(string strDev)
		{
			string strDevObjID = "";

			switch(strDev)
			{
				case "X_":
				case "Y_":
				case "S_":
				case "M_":
				case "I_":
				case "Q_":
				case "F_":
				case "R_":
				case "A_":
					strDevObjID = ".ALL";
					break;

				// デバイス名＋デバイスＩＤ部 で渡す文字列を作成 
				case "D_":
					if (!ComboDevSubType.Visible)
					{
						strDevObjID = ".ALL";
						break;
					}
					strDevObjID = ComboDevSubType.Text;
					break;
				case "T_":
				case "C_":
				case "N_":
				case "J_":
				case "U_":
					if (ComboDevSubType.Visible)
					{
						strDevObjID = "." + ComboDevSubType.Text;
						break;
					}
					strDevObjID = ".ALL";
					break;

				default:
					break;
			}
			return strDevObjID;
		}

		/// <summary>
		/// Reverses GetStrObjID when loading. Plain prefixes and a .ALL suffix hide the member
		/// list, and a member of T_, C_, N_, J_ or U_ is selected by its text. For D_, the suffix
		/// is wrapped in .X[ and ] and the list is shown at full width.
		/// </summary>
		private void UpdateMemberInfo(string strDev, string strObjID)
		{
			switch(strDev)
			{
				case "X_":
				case "Y_":
				case "S_":
				case "M_":
				case "I_":
				case "Q_":
				case "F_":
				case "R_":
				case "A_":
					this.ComboDevSubType.Visible = false;
					this.Width = gnDefaultWidth;
					return;

				case "D_":
					if (strObjID == ".ALL")
					{
						this.ComboDevSubType.Visible = false;
						this.Width = gnDefaultWidth;
						return;
					}
					break;

				case "T_":
				case "C_":
				case "N_":
				case "J_":
				case "U_":
					if (strObjID != ".ALL")
					{
						ComboDevSubType.Text = strObjID;
					}
					else
					{
						this.ComboDevSubType.Visible = false;
						this.Width = gnDefaultWidth;
					}
					return;

				default:
					return;
			}

			ComboDevSubType.Text = ".X[" + strObjID + "]";
			ComboDevSubType.Visible =true;
			this.Width = gnDefaultWidth + 96;
			return;
		}
	}
}
