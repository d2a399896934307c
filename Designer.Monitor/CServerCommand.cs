using System;
using System.Net.Sockets;

namespace Designer.Monitor
{
	/// <summary>
	///  C-Server contorol struct (constant)
	/// </summary>
	public struct Constants
	{
		///<summary> Ethernet port No. 0 </summary>
		public const int	EtherPCPortNo		= 0;
		///<summary> Ethernet send/receive maximum size </summary>
		public const int	EtherTransMax68		= 1024 * 68;
		///<summary> Ethernet send/receive maximum size(for V 6.4) </summary>
		public const int	EtherTransMax64		= 1024 * 64;
		///<summary> USB send/receive maximum size </summary>
		public const int	UsbTransMax			= 1024 * 32;
		///<summary> Command default response wiat time(ms) </summary>
		public const int	CmdDefaltRepWait	= 10;
		///<summary> VAR DB write response wait time(for V7.0) </summary>
		public const int	WriteVarDBRepWait	= 5000;
		///<summary> Logic data write response wait time(for V7.1) </summary>
		public const int	WriteLogicDataRepWait	= 2000;
		///<summary> Logic data write timeout(for V7.1) </summary>
		public const int	WriteLogicDataTimeout	= 1000 * 5;
		///<summary> Logic data write timeout retry(for V7.1) </summary>
		public const int	WriteLogicDataTimeoutRetry	= 1000 * 2;
		///<summary> Check logic write response wait time(for V7.1) </summary>
		public const int	WriteCheckRepWait = 2000;
		
		///<summary> Current value table size </summary>
		public const int	CurrentVarTableSize	= 1024*64;
		///<summary> Force device table size </summary>
		public const int	ForceTableSize		= 1024* 4;
		///<summary> Force state offset positin </summary>
		public const int	ForceStateOffset	= 1024* 2;
		///<summary> Access ticket size </summary>
		public const int	AccessTicketSize	= 10;
		///<summary> Access ticket device No. position </summary>
		public const int	AccessTicketDevNoPos  = 4;
		///<summary> Access ticket device No. size </summary>
		public const int	AccessTicketDevNoSize = 2;
		///<summary> Access ticket ID</summary>
		public const int	AccessTicketStrID		= 6;
		///<summary> Access ticket ID size</summary>
		public const int	AccessTicketStrIDSize = 1;
		///<summary> Device information(DevID & DevOffset) size </summary>
		public const int	DevWordOffsetSize = 16;
		///<summary> Logic file pass (LGSys.dat) </summary>
		public const string 	LGSysFilePass		="/LOGIC/LGSys.dat";
		///<summary> Logic file pass (LGProg.dat) </summary>
		public const string 	LGProgFilePass		="/LOGIC/LGProg.dat";
		///<summary> Logic file pass (LGRefInf.dat) </summary>
		public const string 	LGRefInfFilePass 	= "/LOGIC/LGRefInf.dat";
		///<summary> Logic file pass (LGVData.dat) </summary>
		public const string 	LGVDataFilePass 	= "/LOGIC/LGVData.dat";
		///<summary> Logic file pass (LGIOInf.dat) </summary>
		public const string 	LGIOInfFilePass 	= "/LOGIC/LGIOInf.dat";
		///<summary> Logic file pass (LGIOCfg.dat) </summary>
		public const string 	LGIOCfgFilePass 	= "/LOGIC/LGIOCfg.dat";
		///<summary> Logic file pass (LGVarDB.dat) </summary>
		public const string 	LGVarDBFilePass 	= "/LOGIC/LGVarDB.dat";
		///<summary> System file pass (System.cfg) </summary>
		public const string	SystemCfgFilePass	= "/USER/SCREEN/System.cfg";
		///<summary> System file pass (Comsys.cfg) </summary>
		public const string	ComsysCfgFilePass	= "/USER/SCREEN/Comsys.cfg";
		///<summary> System file pass (Driver0.ext) </summary>
		public const string	DriverExt0FilePass	= "/USER/SCREEN/Driver0.ext";
		///<summary> System file pass (Driver1.ext) </summary>
		public const string	DriverExt1FilePass	= "/USER/SCREEN/Driver1.ext";
		///<summary> System file pass (Driver2.ext) </summary>
		public const string	DriverExt2FilePass	= "/USER/SCREEN/Driver2.ext";
		///<summary> System file pass (Driver3.ext) </summary>
		public const string	DriverExt3FilePass	= "/USER/SCREEN/Driver3.ext";

		/// <summary>
		/// Data ID
		/// </summary>
		public const byte	LogicDataID			= 0x01;	// Logic data
		///<summary> Control device data ID </summary>
		public const byte	CtrlDeviceDataID	= 0x02;	//Control device data
		///<summary> Initial value of device data ID </summary>
		public const byte	InitVarDataID	= 0x03;	//Initial value of device data
		///<summary> Retry after FIX execution </summary>
		public const int	FixRetry = 3;
	}	// struct Constants

	/// <summary>
	/// Device information
	/// </summary>
	public struct Device
	{
		///<summary> Bit device size ( byte ) </summary>
		public const byte	BitDevSize 		= 1;
		///<summary> INT16 device size </summary>
		public const byte	Int16DevSize 	= 16;
		///<summary> INT32 / DINT device size </summary>
		public const byte	Int32DevSize 	= 32;
		///<summary> FLOAT device size </summary>
		public const byte	FloatDevSize 	= 32;
		///<summary> REAL device size </summary>
		public const byte	RealDevSize		= 68;
		///<summary> TIMER device size </summary>
		public const byte	TimerDevSize	= 200;
		///<summary> COUNTER device size </summary>
		public const byte	CounterDevSize	= 198;
		///<summary> DATE device size </summary>
		public const byte	DateDevSize		= 198;
		///<summary> TIME device size </summary>
		public const byte	TimeDevSize		= 200;
		///<summary> PID device size </summary>
		public const byte	PIDDevSize		= 208;
		
		/// <summary> S device code  </summary>
		public const byte S_code	= 54;
		/// <summary> X device code  </summary>
		public const byte X_code	= 34;
		/// <summary> Y device code  </summary>
		public const byte Y_code	= 36;
		/// <summary> M device code  </summary>
		public const byte M_code	= 50;
		/// <summary> MSP1 device code  </summary>
		public const byte MSP1_code	= 18;
		/// <summary> MSP1K device code  </summary>
		public const byte MSP1_kcode	= 146;
		/// <summary> MSP2 device code(low 8bit)  </summary>
		public const byte MSP2_code	= 20;
		/// <summary> MSP2K device code(low 8bit)  </summary>
		public const byte MSP2_kcode	= 148;
		/// <summary> MBIG device code(low 8bit)  </summary>
		public const byte MBIG_code	= 52;
		/// <summary> MBIG device code(low 8bit)  </summary>
		public const byte MBIG_kcode	= 180;
		/// <summary> SBIG device code(low 8bit)  </summary>
		public const byte SBIG_code	= 56;
		/// <summary> SBIG device code(low 8bit)  </summary>
		public const byte SBIG_kcode	= 184;
		/// <summary> EM device code(low 8bit)  </summary>
		public const byte EM_code	= 114;
		/// <summary> D device code  </summary>
		public const byte D_code	= 66;
		/// <summary> Dk device code  </summary>
		public const byte D_kcode	= 194;
		/// <summary> I device code  </summary>
		public const byte I_code	= 38;
		/// <summary> Q device code  </summary>
		public const byte Q_code	= 40;
		/// <summary> F device code  </summary>
		public const byte F_code	= 82;
		/// <summary> Fk device code  </summary>
		public const byte F_kcode	= 210;
		/// <summary> R device code  </summary>
		public const byte R_code	= 84;
		/// <summary> rk device code  </summary>
		public const byte R_kcode	= 212;
		/// <summary> T device code  </summary>
		public const byte T_code	= 98;
		/// <summary> Tk device code  </summary>
		public const byte T_kcode	= 226;
		/// <summary> C device code  </summary>
		public const byte C_code	= 100;
		/// <summary> Ck device code  </summary>
		public const byte C_kcode	= 228;
		/// <summary> N device code  </summary>
		public const byte N_code	= 102;
		/// <summary> Nk device code  </summary>
		public const byte N_kcode	= 230;
		/// <summary> J device code  </summary>
		public const byte J_code	= 104;
		/// <summary> Jk device code  </summary>
		public const byte J_kcode	= 232;
		/// <summary> U device code  </summary>
		public const byte U_code	= 106;
		/// <summary> Uk device code  </summary>
		public const byte U_kcode	= 234;
		/// <summary> A device code  </summary>
		public const byte A_code	= 110;
		/// <summary> AK device code  </summary>
		public const byte A_kcode	= 238;
		/// <summary> ED device code  </summary>
		public const byte ED_code	= 116;
		/// <summary> EF device code  </summary>
		public const byte EF_code	= 120;
		/// <summary> ER device code  </summary>
		public const byte ER_code	= 122;
		/// <summary> EH device code  </summary>
		public const byte EH_code	= 118;
		/// <summary> DSP device code  </summary>
		public const byte DSP_code	= 22;
		/// <summary> DSPK device code  </summary>
		public const byte DSP_kcode	= 150;
	
		/// <summary> S device size(byte size)  </summary>
		public const int S_size		= 1;
		/// <summary> X device size(byte size)  </summary>
		public const int X_size		= 1;
		/// <summary> Y device size(byte size)  </summary>
		public const int Y_size		= 1;
		/// <summary> M device size(byte size)  </summary>
		public const int M_size		= 1;
		/// <summary> MSP1 device size(byte size)  </summary>
		public const int MSP1_size	= 1;
		/// <summary> MSP2 device size(byte size)  </summary>
		public const int MSP2_size	= 1;
		/// <summary> MBIG device size(byte size)  </summary>
		public const int MBIG_size	= 1;
		/// <summary> SBIG device size(byte size)  </summary>
		public const int SBIG_size	= 1;
		/// <summary> EM device size(byte size)  </summary>
		public const int EM_size	= 1;
		/// <summary> D device size(byte size)  </summary>
		public const int D_size		= 4;
		/// <summary> I device size(byte size)  </summary>
		public const int I_size		= 4;
		/// <summary> Q device size(byte size)  </summary>
		public const int Q_size		= 4;
		/// <summary> F device size(byte size)  </summary>
		public const int F_size		= 4;
		/// <summary> R device size(byte size)  </summary>
		public const int R_size		= 8;
		/// <summary> T device size(byte size)  </summary>
		public const int T_size		= 16;
		/// <summary> T device table size(byte size)  </summary>
		public const int T_TB_size		= 2;
		/// <summary> C device size(byte size)  </summary>
		public const int C_size		= 12;
		/// <summary> N device size(byte size)  </summary>
		public const int N_size		= 12;
		/// <summary> J device size(byte size)  </summary>
		public const int J_size		= 16;
		/// <summary> U device size(byte size)  </summary>
		public const int U_size		= 32;
		/// <summary> A device size(byte size)  </summary>
		public const int A_size		= 64;
		/// <summary> ED device size(byte size)  </summary>
		public const int ED16_size		= 2;	// 16bit device
		/// <summary> ED device size(byte size)  </summary>
		public const int ED32_size		= 4;	// 32bit device
		/// <summary> EF device size(byte size)  </summary>
		public const int EF_size		= 4;
		/// <summary> ER device size(byte size)  </summary>
		public const int ER_size		= 8;
		/// <summary> EH device size(byte size)  </summary>
		public const int EH_size		= 4;
		/// <summary> DSP device size(byte size)  </summary>
		public const int DSP_size		= 4;

		/// <summary> S device number  </summary>
		public const int S_num = 1024;
		/// <summary> X device number  </summary>
		public const int X_num = 256;
		/// <summary> Y device number  </summary>
		public const int Y_num = 256;
		/// <summary> M device number  </summary>
		public const int M_num = 1536;
		/// <summary> MSP1 device number  </summary>
		public const int MSP1_num = 256;
		/// <summary> MSP2 device number  </summary>
		public const int MSP2_num = 256;
		/// <summary> MBIG device number  </summary>
		public const int MBIG_num = 6464;
		/// <summary> SBIG device number  </summary>
		public const int SBIG_num = 3072;
		/// <summary> EM device number  </summary>
		public const int EM_num = 512;
		/// <summary> D device number  </summary>
		public const int D_num = 8000;
		/// <summary> I device number  </summary>
		public const int I_num = 64;
		/// <summary> Q device number  </summary>
		public const int Q_num = 64;
		/// <summary> F device number  </summary>
		public const int F_num = 128;
		/// <summary> R device number  </summary>
		public const int R_num = 128;
		/// <summary> T device number  </summary>
		public const int T_num = 512;
		/// <summary> C device number  </summary>
		public const int C_num = 512;
		/// <summary> N device number  </summary>
		public const int N_num = 64;
		/// <summary> J device number  </summary>
		public const int J_num = 64;
		/// <summary> U device number  </summary>
		public const int U_num = 8;
		/// <summary> A device number  </summary>
		public const int A_num = 128;
		/// <summary> ED device number  </summary>
		public const int ED_num = 256;
		/// <summary> EF device number  </summary>
		public const int EF_num = 64;
		/// <summary> ER device number  </summary>
		public const int ER_num = 64;
		/// <summary> EH device number  </summary>
		public const int EH_num = 64;
		/// <summary> DSP device number  </summary>
		public const int DSP_num = 512;

		/// <summary> S device offset  </summary>
		public const int S_offset = 0;
		/// <summary> X device offset  </summary>
		public const int X_offset = 128;
		/// <summary> Y device offset  </summary>
		public const int Y_offset = 192;
		/// <summary> M device offset  </summary>
		public const int M_offset = 256;
		/// <summary> MSP1 device offset  </summary>
		public const int MSP1_offset = 480;
		/// <summary> MSP2 device offset  </summary>
		public const int MSP2_offset = 512;
		/// <summary> MBIG device offset  </summary>
		public const int MBIG_offset = 608;
		/// <summary> SBIG device offset  </summary>
		public const int SBIG_offset = 1416;
		/// <summary> EM device offset  </summary>
		public const int EM_offset = 1800;
		/// <summary> D device offset  </summary>
		public const int D_offset = 2048;
		/// <summary> I device offset  </summary>
		public const int I_offset = 34048;
		/// <summary> Q device offset  </summary>
		public const int Q_offset = 34560;
		/// <summary> F device offset  </summary>
		public const int F_offset = 35072;
		/// <summary> R device offset  </summary>
		public const int R_offset = 35584;
		/// <summary> T device offset  </summary>
		public const int T_offset = 36608;
		/// <summary> C device offset  </summary>
		public const int C_offset = 44800;
		/// <summary> N device offset  </summary>
		public const int N_offset = 50944;
		/// <summary> J device offset  </summary>
		public const int J_offset = 51712;
		/// <summary> U device offset  </summary>
		public const int U_offset = 52736;
		/// <summary> A device offset  </summary>
		public const int A_offset = 52992;
		/// <summary> ED device offset  </summary>
		public const int ED_offset = 61440;
		/// <summary> EF device offset  </summary>
		public const int EF_offset = 62464;
		/// <summary> ER device offset  </summary>
		public const int ER_offset = 62720;
		/// <summary> EH device offset  </summary>
		public const int EH_offset = 63232;
		/// <summary> DSP device offset  </summary>
		public const int DSP_offset = 63488;

		/// <summary> The member number of TIMER device  </summary>
		public const int T_MemberCnt = 7;
		/// <summary> The member number of COUNTER device  </summary>
		public const int C_MemberCnt = 7;
		/// <summary> The member number of DATE device  </summary>
		public const int N_MemberCnt = 3;
		/// <summary> The member number of TIME device  </summary>
		public const int J_MemberCnt = 4;
		/// <summary> The member number of PID device  </summary>
		public const int U_MemberCnt = 12;
		/// <summary> The member number of STRING device  </summary>
		public const int A_MemberCnt = 0;

		/// <summary> The enumerate of TIMER device  </summary>
		public enum TimerMember{
			/// <summary> TIMER member  </summary>
			Entire=0,
			/// <summary> TIMER member  </summary>
			PT,
			/// <summary> TIMER member  </summary>
			ET,
			/// <summary> TIMER member  </summary>
			Q,
			/// <summary> TIMER member  </summary>
			TI,
			/// <summary> TIMER member  </summary>
			R,
			/// <summary> TIMER member(for the high speed)  </summary>
			ET2,
			/// <summary> Table member  </summary>
			TB
		}

		/// <summary> The enumerate of COUNTER device  </summary>
		public enum CounterMember{
			/// <summary> COUNTER member  </summary>
			Entire=0,
			/// <summary> COUNTER member  </summary>
			PV,
			/// <summary> COUNTER member  </summary>
			CV,
			/// <summary> COUNTER member  </summary>
			Q,
			/// <summary> COUNTER member  </summary>
			QD,
			/// <summary> COUNTER member  </summary>
			QU,
			/// <summary> COUNTER member </summary>
			UP,
			/// <summary> COUNTER member  </summary>
			R
		}
		/// <summary> The enumerate of PID device  </summary>
		public enum PIDMember{
			/// <summary> PID member  </summary>
			Entire=0,
			/// <summary> PID member  </summary>
			KP,
			/// <summary> PID member  </summary>
			TR,
			/// <summary> PID member  </summary>
			TD,
			/// <summary> PID member  </summary>
			PA,
			/// <summary> PID member  </summary>
			BA,
			/// <summary> PID member  </summary>
			ST,
			/// <summary> PID member(for RESERVE)  </summary>
			Reserve,
			/// <summary> PID member  </summary>
			Q,
			/// <summary> PID member  </summary>
			UO,
			/// <summary> PID member  </summary>
			TO,
			/// <summary> PID member  </summary>
			PF,
			/// <summary> PID member  </summary>
			IF
		}

		/// <summary> The enumerate of DATE device  </summary>
		public enum DateMember{
			/// <summary> DATE member  </summary>
			Entire=0,
			/// <summary> DATE member  </summary>
			YR,
			/// <summary> DATE member  </summary>
			MO,
			/// <summary> DATE member  </summary>
			DAY
		}

		/// <summary> The enumerate of TIME device  </summary>
		public enum TimeMember{
			/// <summary> TIME member  </summary>
			Entire=0,
			/// <summary> TIME member  </summary>
			HR,
			/// <summary> TIME member  </summary>
			MIN,
			/// <summary> TIME member  </summary>
			SEC,
			/// <summary> TIME member  </summary>
			MS
		}
	}	// struct Device

	/// <summary>
	/// FTP Command
	/// </summary>
	public struct FtpCmd
	{
		/// <summary> FTP ready response reception size  </summary>
		public const int ReadyRepSize			= 19;
		/// <summary> C server create command size  </summary>
		public const int CreateCServerSize		= 6;
		/// <summary> C server create response size  </summary>
		public const int CreateCServerRepSize	= 25;

		/// <summary> FTP server connect ready  </summary>
		public const string	FtpServerConnectOK	= "220 Service ready";
		/// <summary> C-Server create response No.  </summary>
		public const string CreateCServerRepNo	= "200";
		/// <summary> C-Server create response result OK  </summary>
		public const string CreateCServerOK		= "200 CSRV Created";
		/// <summary> C-Server create response result NG  </summary>
		public const string CreateCServerNG		= "500 CSRV Failed";
		/// <summary> C-Server create response result ERR  </summary>
		public const string CreateCServerERR	= "500 Unsupported command";
	}	// struct FtpCmd

	/// <summary>
	/// Driver library exception
	/// </summary>
	public enum IPCExceptionNo:int
	{
		/// <summary> Data format error  </summary>
		Format,
		/// <summary> Data range over error  </summary>
		ArgumentOutOfRange,
		/// <summary> TCP communication error  </summary>
		Socket,
		/// <summary> Disposete end  </summary>
		ObjectDisposed,
		/// <summary> C-saerver is unreachable  </summary>
		Security,
		/// <summary> C-server device is lost  </summary>
		FoundDevice,
		/// <summary> Control channel open error   </summary>
		OpenControl,
		/// <summary> Pipean(UNIX socket) open error  </summary>
		OpenPipe,
		/// <summary> Time over error  </summary>
		Timeout,
		/// <summary> Exception  </summary>
		Exception
	}	// enum IPCExceptionNo
	
	/// <summary>
	/// IPC commands
	/// </summary>
	public struct IpcCmd
	{			
		/// <summary> C-server delete response  </summary>
		public const byte	DeleteCServerNo			= 0x01;
		/// <summary> Current value table request  </summary>
		public const byte	GetCurrentVarTableNo	= 0x02;
		/// <summary> Device data request  </summary>
		public const byte	GetCurrentValueNo		= 0x03;
		/// <summary> Device data request by constant size  </summary>
		public const byte	GetCurrentVarBlockNo	= 0x04;
		/// <summary> Device data update request  </summary>
		public const byte	SetCurrentValueNo		= 0x05;
		/// <summary> Force device request  </summary>
		public const byte	SetForceValueNo			= 0x06;
		/// <summary> MNCPU control state change request  </summary>
		public const byte	ChangeCtrlStateNo		= 0x07;
		/// <summary> Logic editing start request  </summary>
		public const byte	StartOnlineEditNo		= 0x08;
		/// <summary> Logic data update request  </summary>
		public const byte	WriteLogicDataNo		= 0x09;
		/// <summary> Finish logic editing response  </summary>
		public const byte	CancelOnlineEditNo		= 0x0A;
		/// <summary> C-Server information caheck request </summary>
		public const byte	CheckAGPInfoNo			= 0x0C;
		/// <summary> Password comfirm request  </summary>
		public const byte	CheckPasswordNo			= 0x0D;
		/// <summary> Run file get request  </summary>
		public const byte	GetRunFileNo			= 0x0E;
		/// <summary> Dummy command  </summary>
		public const byte	DummyNo					= 0x0F;
		/// <summary> Attribute file read request  </summary>
		public const byte	GetAttributeDataNo		= 0x10;
		/// <summary> IPC Command Error  </summary>
		public const byte	ErrorNo					= 0xFF;	

		
		/// <summary> C-server delete command size  </summary>
		public const int DeleteCServerSize = 1;
		/// <summary> C-server delete response size  </summary>
		public const int DeleteCServerRepSize = 14;
		/// <summary> Current value table request size  </summary>
		public const int GetCurrentVarTableSize = 2;		// nodata
		/// <summary> Current value table response size  </summary>
		public const int GetCurrentVarTableRepSize = 20;	// head + nodata
		/// <summary> Device data request size  </summary>
		public const int GetCurrentValueSize = 14;
		/// <summary> Device data response size  </summary>
		public const int GetCurrentValueRepSize = 27;
		/// <summary> Current value table request size V7.0  </summary>
		public const int GetCurrentVarBlockSize = 4;		// nodata
		/// <summary> Current value table response size V7.0  </summary>
		public const int GetCurrentVarBlockRepSize = 20;	// head + nodata
		/// <summary> Device data update request size  </summary>
		public const int SetCurrentValueSize = 14;
		/// <summary> Device data update response size  </summary>
		public const int SetCurrentValueRepSize = 24;
		/// <summary> Force device request size  </summary>
		public const int SetForceValueSize = 6;
		/// <summary> Force device response size  </summary>
		public const int SetForceValueRepSize = 18;
		/// <summary> MNCPU control state change request size  </summary>
		public const int ChangeCtrlStateSize = 2;
		/// <summary> MNCPU control state change response size  </summary>
		public const int ChangeCtrlStateRepSize = 14;
		/// <summary> Logic editing start command size  </summary>
		public const int StartOnlineEditSize = 1;
		/// <summary> Logic editing start response size  </summary>
		public const int StartOnlineEditRepSize = 14;
		/// <summary> Logic data update request size  </summary>
		public const int WriteLogicDataSize = 8;
		/// <summary> Logic data update response size  </summary>
		public const int WriteLogicDataRepSize = 16;
		/// <summary> Finish logic edit command size  </summary>
		public const int CancelOnlineEditSize = 1;
		/// <summary> Finish logic edit response size  </summary>
		public const int CancelOnlineEditRepSize = 14;
		/// <summary> C-Server information caheck command size(for V4.0) </summary>
		public const int CheckAGPInfoSize = 1;
		/// <summary> C-Server information caheck command size(for V4.0)  </summary>
		public const int CheckAGPInfoRepSize = 37;
		/// <summary> Password comfirm request size(for V6.2)  </summary>
		public const int CheckPasswordSize = 3;
		/// <summary> Password comfirm response size(for V6.2)  </summary>
		public const int CheckPasswordRepSize = 15;
		/// <summary> Get run file request size(for V6.5)  </summary>
		public const int GetRunFileSize = 130;
		/// <summary> Get run file response size(for V6.5)  </summary>
		public const int GetRunFileRepSize = 24;
		/// <summary> Dummy command size(for V6.5)  </summary>
		public const int DummySize = 1;
		/// <summary> Dummy command response size(for V6.5)  </summary>
		public const int DummyRepSize = 14;
		/// <summary> Attribute file request size  </summary>
		public const int GetAttributeDataSize = 8;
		/// <summary> Attribute file response size  </summary>
		public const int GetAttributeDataRepSize = 24;

		/// <summary> Status data size  </summary>
		public const int StatusDataSize = 8;
		
	}// struct IpcCmd

}	// namespace
