/*
 * Borderless base form that closes the active form when the mouse is pressed in a non-client area
 * outside that form's bounds. On Load it installs a mouse hook for the UI thread and pushes itself
 * on the static stack. The static callback always forwards to the panel on top, so with nested
 * panels the most recently loaded one handles the events. On Closed it unhooks and pops, which
 * keeps the stack in the same order as the open panels. If either API call fails, a message box is
 * shown and the whole stack is emptied.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using EasyCalcDialog.DLw;


namespace EasyCalcDialog.Form
{
	/// <summary>
	/// Summary description for OutRangeClickPanel.
	/// </summary>
	public class OutRangeClickPanel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared by every panel in the process; its top decides whose hook handle is used when
		/// forwarding to the next hook.
		/// </summary>
		public static Stack stOutRangeClickPanel =new Stack();

		private const int WM_NCLBUTTONDOWN = 0xA1;//組み込み領域（タイトルバー・境界線など）左クッリク
		private const int WM_NCRBUTTONDOWN = 0xA4;//組み込み領域（タイトルバー・境界線など）右クッリク
		private const int WM_NCMBUTTONDOWN = 0xA7;//組み込み領域（タイトルバー・境界線など）中クッリク
		/// <summary>
		/// Handle returned by SetWindowsHookEx; 0 means no hook is installed.
		/// </summary>
		public int hHook;
		public const int WH_MOUSE = 7;//MOUSEフック

		public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Keeps the delegate reachable for as long as the hook is installed, because the garbage
		/// collector cannot see the reference held by native code.
		/// </summary>
		private HookProc MouseHookProcedure;//MOUSEフックプロシージャ
        
		//		WM_MOUSEMOVE				0x0200の値
		//		WM_LBUTTONDOWN				0x0201
		//		WM_LBUTTONUP				0x0202
		//		WM_LBUTTONDBLCLK			0x0203
		//		WM_RBUTTONDOWN				0x0204
		//		WM_RBUTTONUP				0x0205
		//		WM_RBUTTONDBLCLK			0x0206
		//		WM_MBUTTONDOWN				0x0207
		//		WM_MBUTTONUP				0x0208
		//		WM_MBUTTONDBLCLK			0x0209
		//		WM_NCMOUSEMOVE				0x00A0
		//		WM_NCLBUTTONDOWN			0x00A1
		//		WM_NCLBUTTONUP				0x00A2
		//		WM_NCLBUTTONDBLCLK		    0x00A3
		//		WM_NCRBUTTONDOWN			0x00A4
		//		WM_NCRBUTTONUP				0x00A5
		//		WM_NCRBUTTONDBLCLK			0x00A6
		//		WM_NCMBUTTONDOWN			0x00A7
		//		WM_NCMBUTTONUP				0x00A8
		//		WM_NCMBUTTONDBLCLK			0x00A9

		//MOUSEHOOKSTRUCT構造体
		[StructLayout(LayoutKind.Sequential)]
		public class POINT
		{
			public int x=0;
			public int y=0;
		}

		/// <summary>
		/// Laid out sequentially so Marshal.PtrToStructure can copy the native mouse hook data: the
		/// screen point, then the window handle, the hit-test code and the extra info.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class MouseHookStruct
		{
			public POINT pt;
			public int hwnd=0;
			public int wHitTestCode=0;
			public int dwExtraInfo=0;
		}

		#region //DLL声明
		//フック		
		[DllImport("user32.dll", CharSet=CharSet.Auto,
			 CallingConvention=CallingConvention.StdCall)]
		public static extern int SetWindowsHookEx(   
			int idHook, // hook type
			HookProc lpfn, // hook procedure
			IntPtr hInstance, // handle to application instance
			int threadId // thread identifier
			);
		//アンフック
		[DllImport("user32.dll", CharSet=CharSet.Auto,
			 CallingConvention=CallingConvention.StdCall)]
		public static extern bool UnhookWindowsHookEx(
			int idHook // handle to hook procedure
			);

		[DllImport("user32.dll", CharSet=CharSet.Auto,
			 CallingConvention=CallingConvention.StdCall)]
		public static extern 
			int CallNextHookEx( 
			int idHook, // handle to current hook
			int nCode, // hook code passed to hook procedure
			IntPtr wParam, // wParam value passed to hook procedure
			IntPtr lParam // lParam value passed to hook procedure
			);
		[DllImport("kernel32.dll")]
		public static extern uint GetCurrentThreadId();
		#endregion

		public OutRangeClickPanel()
		{
			//     
			// Required for Windows Form Designer support                   
			//     
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// OutRangeClickPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(72, 64);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimumSize = new System.Drawing.Size(1, 1);
			this.Name = "OutRangeClickPanel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "OutRangeClickPanel";
			this.Load += new System.EventHandler(this.OutRangeClickPanel_Load);
			this.Closed += new System.EventHandler(this.OutRangeClickPanel_Closed);

		}

		#endregion

		
		#region Hook関連関数

		/// <summary>
		/// WndProcプロシージャ
		/// </summary>
		public static int DelegateMouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			// Reads the top panel without removing it; none when a failed hook call emptied the stack.
			OutRangeClickPanel topPanel=(OutRangeClickPanel.stOutRangeClickPanel.Count > 0) ? (OutRangeClickPanel)OutRangeClickPanel.stOutRangeClickPanel.Peek() : null;
			if(topPanel!=null)
			{
				return topPanel.MouseHookProc(nCode,wParam,lParam);
			}
			else
			{
				MessageBox.Show("OutRangeClickPanel MouseHook is Empty. ");
				return 0;
			}
		}

		/// <summary>
		/// WndProcプロシージャ:非アンマネージドアプリ、サーバ接続無し時のみ動作。
		/// </summary>
		public int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			// For mouse hooks, wParam is the message id and lParam points at the hook data;
			// negative nCode values are passed straight on.
			MouseHookStruct MyMouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
			if(nCode < 0)
			{
				return CallNextHookEx(this.hHook, nCode, wParam, lParam);
			}
			switch( (int)wParam )
			{
				case WM_NCLBUTTONDOWN:
				case WM_NCRBUTTONDOWN:
				case WM_NCMBUTTONDOWN:
						System.Windows.Forms.Form activeForm = System.Windows.Forms.Form.ActiveForm;
						try
						{
							if (activeForm != null)
							{
								// A point exactly on Left, Right, Top or Bottom counts as inside.
								// Example: for a form spanning x 100 to 400, a click at x=401
								// closes it and a click at x=400 does not.
								if( (MyMouseHookStruct.pt.x < activeForm.Left)
								|| (MyMouseHookStruct.pt.x > activeForm.Right)
								|| (MyMouseHookStruct.pt.y < activeForm.Top)
								|| (MyMouseHookStruct.pt.y > activeForm.Bottom))
								{
									// Exceptions from Close are swallowed so the hook still
									// reaches CallNextHookEx.
									activeForm.Close();
								}
							}
						}
						catch	(System.Exception )
						{
						}
					break;

			}
			// Every message, handled or not, goes on to the next hook.
			return CallNextHookEx(this.hHook, nCode, wParam, lParam);
		}

		private void OutRangeClickPanel_Load(object sender, System.EventArgs e)
		{
			this.MouseHookProcedure = new HookProc( DelegateMouseHookProc );	//マウスフック
			// A zero module handle together with the current thread id limits the hook to this UI
			// thread.
			this.hHook = SetWindowsHookEx(WH_MOUSE, this.MouseHookProcedure, (IntPtr)0, (int)GetCurrentThreadId());
			if(this.hHook==0)
			{
				MessageBox.Show("SetWindowsHookEx Failed");
				Lw lw=new Lw("OutRangeClickPanel");//デバッグ用処理トレース出力フック
				OutRangeClickPanel.stOutRangeClickPanel.Clear();
				return;
			}
			// Pushed only after the hook succeeds, so every stacked panel owns a live hook.
			OutRangeClickPanel.stOutRangeClickPanel.Push( this );
		}

		private void OutRangeClickPanel_Closed(object sender, System.EventArgs e)
		{
			if( !UnhookWindowsHookEx(this.hHook) )
			{
				MessageBox.Show("UnhookWindowsHookEx Failed");
				Lw lw=new Lw("OutRangeClickPanel");//デバッグ用処理トレース出力フック
				OutRangeClickPanel.stOutRangeClickPanel.Clear();
				return;
			}
			// Cleared before popping, so a closed panel holds no handle.
			this.hHook = 0;
			OutRangeClickPanel.stOutRangeClickPanel.Pop( );
		}
		#endregion
	}

}
