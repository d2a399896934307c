/*
 * Lets a COM client configure and open a calculation dialog. The client sets connection and
 * display values through ICalcControl, then calls ShowCalcDialog, which first asks ProEasy.dll for
 * the server run mode and returns an error code without showing anything when that mode is
 * not-running. Otherwise it passes the stored values to the dialog, takes the start position from
 * an optional EasyCalcDialogState, and afterwards stores the results in DevName and LastShowTab,
 * so setters come before the call and DevName is read after it.
 */
using System;
using System.Runtime.InteropServices;

namespace CalcControl
{
	//-------------------------------------------------------------------------
	//------------------------------------------------------
	// CalcControl Interface
	//------------------------------------------------------
	[GuidAttribute("F8BA9169-F9A8-422d-9659-DA6B737E4983")]
	public interface ICalcControl 
	{
		/// <summary>
		/// Most members here are set-only; with ClassInterfaceType.None, COM clients reach only
		/// these members, so the class's matching getters serve .NET callers alone.
		/// </summary>
		string Node {set;}					// 1-a) 
		string MachineName {set;}			// 1-b)
		string InitDevName {set;}			// 1-c)
		uint	DialogMode {set;}			// 2)
		ushort	AppKind {set;}				// 3)
		bool	CanSelectGroup {set;}		// 4)
		uint	SymbolMode {set;}			// 5)
		int		hWndCtl {set;}				// 6)
		/// <summary>
		/// Results of the last successful ShowCalcDialog call; they keep their constructor values
		/// until a dialog has been shown.
		/// </summary>
		string DevName {get;}				// 7)
		byte LastShowTab {get;}				// 8)
		IEasyCalcDialogState	EasyCalcDialogState { set;}	// 9)

		uint	ShowCalcDialog();	//  13)
	}

	//------------------------------------------------------
	// CalcControl Implementation
	//------------------------------------------------------
	[GuidAttribute("F69A8B4C-9061-4341-B75C-C3C957EE73FE"),
	ClassInterfaceAttribute(ClassInterfaceType.None),
	ProgId("PeltetroCalc")]
	public class CalcControl : ICalcControl
	{
		private		string			node;						// 1-a) 
		private		string			machineName;				// 1-b)
		private		string			initDevName;				// 1-c)
		private		uint			dialogmode;					// 2)
		private		UInt16			appKind;					// 3)
		private		bool			canSelectGroup;				// 4)
		private		uint			symbolMode;					// 5)
		private		int				hwndCtl;					// 6)
		private		string			devName;					// 7)
		private		byte			lastShowTab;				// 8)
		private		IEasyCalcDialogState	easyCalcDialogState;/* 9)*/

		/// <summary>
		/// Only E_NonRun is tested, so any other m_RunMode value, including one outside this enum,
		/// lets the dialog open.
		/// </summary>
		enum ProServerRunMode
		{
			   E_NonRun                  = 0,	// 非実行中(ProServerは見つからないが、99999を返却するためにもうける)
			   E_Application             = 1,	// アプリケーション実行中
			   E_Service                 = 2,	// サービス実行中
		};

		/// <summary>
		/// Sequential layout fixes the marshalled field order for the by-reference call to
		/// NPX_GetProServerInfo.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct NPX_ServerInfo
		{
			internal	Int32	m_RunMode;
		};

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		private static extern Int32 NPX_GetProServerInfo(ref NPX_ServerInfo oServerInfo);

		/// <summary>
		/// Strings start empty rather than null, so SetParameter receives empty strings for any
		/// property the client never set.
		/// </summary>
		public CalcControl()
		{
			node			= string.Empty;
			machineName		= string.Empty;
			initDevName		= string.Empty;
			dialogmode		= 0;
			appKind			= 0;
			canSelectGroup	= false;
			symbolMode		= 0;
			hwndCtl			= 0;
			devName			= string.Empty;
			lastShowTab		= 0;
			easyCalcDialogState	= null;
		}
		// 1-a)
		public string Node {
			get		{ return node; }
			set		{ node		 = value; }
		}
		// 1-b)
		public string MachineName{
			get		{ return machineName; }
			set		{ machineName = value; }
		}
		// 1-c)
		public string InitDevName{
			get		{ return initDevName; }
			set		{ initDevName = value; }
		}
		// 2)
		public uint	DialogMode{
			get		{ return dialogmode; }
			set		{ dialogmode  = value; }
		}
		// 3)
		public UInt16	AppKind{
			get		{ return appKind; }
			set		{ appKind	  = value; }
		}
		// 4)
		public bool	CanSelectGroup{
			get		{ return canSelectGroup; }
			set		{ canSelectGroup  = value; }
		}
		// 5)
		public uint	SymbolMode{
			get		{ return symbolMode; }
			set		{ symbolMode  = value; }
		}
		// 6)
		public int	hWndCtl{
			get		{ return hwndCtl; }
			set		{ hwndCtl	  = value; }
		}
		// 7)
		public string DevName{
			get		{ return devName; }
			set		{ devName	  = value; }
		}
		// 8)
		public byte LastShowTab{
			get		{ return lastShowTab; }
			set		{ lastShowTab  = value; }
		}
		// 9)
		public IEasyCalcDialogState	EasyCalcDialogState{
			get		{ return easyCalcDialogState; }
			set		{ easyCalcDialogState = value; }
		}
		/************************************/
		// メソッド
		/************************************/
		// 13)
		public uint	ShowCalcDialog()
		{
			//---------------------------
			// Pro-Serverとの通信禁止リスト化対応
			//	 Pro-Serverの状態が、ディスク時は、エラー返却する。
			//	  エラーコード:0xC0B00006 	Pro-Serverと通信ができません。 
			EasyCalcDialog.EasyMultiCalcDialog dlg;
			// A new struct has m_RunMode 0, so a mode left unwritten by the native call also reads
			// as E_NonRun and blocks the dialog.
			NPX_ServerInfo		oServerInfo = new NPX_ServerInfo();
			Int32 iRet;
			iRet = NPX_GetProServerInfo(ref oServerInfo);
			if((int)ProServerRunMode.E_NonRun == oServerInfo.m_RunMode)
			{
				// Pro-Serverの状態がディスク時、通信禁止リスト化対応する。
				return 0xC0B00006;
			}
			// ---------------------------
			dlg = new EasyCalcDialog.EasyMultiCalcDialog();
			// Node
			uint ret = dlg.SetParameter(Node,MachineName,AppKind,InitDevName);
			// A nonzero SetParameter code goes straight back to the caller after disposal, leaving
			// DevName and LastShowTab unchanged.
			if(ret != 0)
			{
				dlg.Dispose();
				return ret;
			}
			// With no state object both coordinates fall back to -1, the value a fresh
			// EasyCalcDialogState also holds, so both cases give the same start position.
			if(easyCalcDialogState != null)
			{
				dlg.start_pos_X = easyCalcDialogState.Start_Position_X;
				dlg.start_pos_Y = easyCalcDialogState.Start_Position_Y;
			}
			else
			{
				dlg.start_pos_X = -1;	// 最後のデータを使用する。
				dlg.start_pos_Y = -1;	// 最後のデータを使用する。
			}
			// The int handle is widened into an IntPtr for ShowDialog; the default 0 becomes
			// IntPtr.Zero.
			dlg.ShowDialog(new IntPtr(hWndCtl));
			// The device address is copied out before Dispose so the result outlives the dialog
			// object.
			this.devName = dlg.DeviceAddress;
			// Set to 1 after every shown dialog, whatever ShowTab the supplied state object
			// carries.
			this.lastShowTab = 1;	// 携帯ＩＦなので、記録状態は動いてない。

			dlg.Dispose();

			return 0;
		}
	}

	//------------------------------------------------------
	// EasyCalcDialogState Interface
	//------------------------------------------------------
	[GuidAttribute("B51611F9-CE76-4e3b-807A-F33193817B4E")]
	public interface IEasyCalcDialogState 
	{
			// StartPos_X
			int			Start_Position_X{get;set;}
			// StartPos_Y
			int			Start_Position_Y{get;set;}
			// lastShowTab
			byte		ShowTab{get;set;}
	}
	//------------------------------------------------------
	// EasyCalcDialogState Implementation
	//------------------------------------------------------
	[GuidAttribute("3E8CD8CF-350E-4d8b-8AE6-835C3072FC02"),
	ClassInterfaceAttribute(ClassInterfaceType.None),
	ProgId("PeltetroCalcDialogState")]
	public class EasyCalcDialogState : IEasyCalcDialogState
	{
		int start_Position_X;
		int start_Position_Y;
		byte showTab;

		/// <summary>
		/// ShowTab starts at 0 and ShowCalcDialog never reads it; only the coordinates reach the
		/// dialog.
		/// </summary>
		public EasyCalcDialogState()
		{
			start_Position_X = -1;	// 最後のデータ使用フラグ
			start_Position_Y = -1;	// 最後のデータ使用フラグ
			showTab = 0;
		}

		public int	Start_Position_X
		{
			get		{return start_Position_X;}
			set		{start_Position_X = value;}
		}
		public int	Start_Position_Y
		{
			get		{return start_Position_Y;}
			set		{start_Position_Y = value;}
		}
		public byte	ShowTab
		{
			get		{ return showTab; }
			set		{ showTab = value;}
		}
	}
}
