/*
 * Hosts a device-entry control inside a captioned dialog and hands back the chosen device address
 * string. SetParameter resolves node and machine information, then embeds either a control
 * supplied by the managed driver caller (AGP nodes with a real machine name) or a
 * CalcForGPonProServer panel, and sizes the form to fit it. ShowDialog(IntPtr) places the form
 * beside the parent window, keeps it on screen and shows it through the base ShowDialog.
 * DeviceAddress is filled either by the embedded control's Closed handler, which sets
 * m_CloseEventCatch, or after an OK return without that event, so SetParameter has to run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

using EasyCalcDialog.Data;
using EasyCalcDialog.UnManaged;
using EasyCalcDialog.Control;
using EasyCalcDialog.Managed;
using EasyCalcDialog.DLw;
using EasyCalcDialog.Form;

namespace EasyCalcDialog
{
	/// <summary>
	/// EasyMultiCalcDialog の概歳の説明です。
	/// </summary>
	public class EasyMultiCalcDialog : SelectorDialogWithCaptionBar	// CaptionBar付きダイアログ
	{
		#region P/Invoke

		/// <summary>
		/// Four ints in left, top, right, bottom order, laid out sequentially, match the Win32 RECT
		/// that GetWindowRect fills with the parent window's screen coordinates.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct RECT
		{
			public int left;
			public int top;
			public int right; 
			public int bottom;
		}

		// Win32 API GetWindowRect():
		[ DllImport("User32.Dll")]
		private static extern int GetWindowRect(
			IntPtr hWnd,
			out RECT rect );

		#endregion P/Invoke

		Lw lw = new Lw("EasyMultiCalcDialog");

		#region プロパティ

		private NodeMachineInfo m_node_machine_info;

		private DriverCalcManagedCaller m_DriverCalcManager;		// ドライバデバイス設定し管理する

		private System.Windows.Forms.Panel ucPanel;
		private System.ComponentModel.Container components = null;
		#endregion プロパティ

		#region コンストラクタ
		public EasyMultiCalcDialog()
		{
			InitializeComponent();

			// Dispose calls DriverAllRelease on this instance, so it exists for the form's whole
			// lifetime even if SetParameter is never called.
			m_DriverCalcManager = new DriverCalcManagedCaller();	// マネージドなドライバ呼び出し
		}
		#endregion コンストラクタ

		#region デストラクタ
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )		// アンマネージだからリソース解放
		{
			if( disposing )
			{
				// Runs only on explicit disposal, before the designer components and the base form
				// are released; the finalizer path (disposing false) skips it.
				m_DriverCalcManager.DriverAllRelease();			// Driver サーバに読み込んだドライバを全て開放させる
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}
		#endregion デストラクタ

		#region Windows フォーム コンポーネント初期化
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EasyMultiCalcDialog));
			this.ucPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// ucPanel
			// 
			this.ucPanel.AccessibleDescription = ((string)(resources.GetObject("ucPanel.AccessibleDescription")));
			this.ucPanel.AccessibleName = ((string)(resources.GetObject("ucPanel.AccessibleName")));
			this.ucPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ucPanel.Anchor")));
			this.ucPanel.AutoScroll = ((bool)(resources.GetObject("ucPanel.AutoScroll")));
			this.ucPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ucPanel.AutoScrollMargin")));
			this.ucPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ucPanel.AutoScrollMinSize")));
			this.ucPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucPanel.BackgroundImage")));
			this.ucPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ucPanel.Dock")));
			this.ucPanel.Enabled = ((bool)(resources.GetObject("ucPanel.Enabled")));
			this.ucPanel.Font = ((System.Drawing.Font)(resources.GetObject("ucPanel.Font")));
			this.ucPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ucPanel.ImeMode")));
			this.ucPanel.Location = ((System.Drawing.Point)(resources.GetObject("ucPanel.Location")));
			this.ucPanel.Name = "ucPanel";
			this.ucPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ucPanel.RightToLeft")));
			this.ucPanel.Size = ((System.Drawing.Size)(resources.GetObject("ucPanel.Size")));
			this.ucPanel.TabIndex = ((int)(resources.GetObject("ucPanel.TabIndex")));
			this.ucPanel.Text = resources.GetString("ucPanel.Text");
			this.ucPanel.Visible = ((bool)(resources.GetObject("ucPanel.Visible")));
			// 
			// EasyMultiCalcDialog
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.ucPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "EasyMultiCalcDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion Windows フォーム コンポーネント初期化

		#region イベントハンドラ
		#region AGP系
		/// <summary>
		/// 閉じたとき
		/// </summary>
		private void ucCalcAGPDriver_Closed(object sender, EventArgs e)
		{
			// The control's input is taken first, and then GetDeviceAddress builds the address for
			// the driver number that GetDeviceControl returned.
			ucCalcAGPDriver.UpdateData( true );	// 入力データ取得
			DeviceAddress = m_DriverCalcManager.GetDeviceAddress(m_driver_no);	// デバイス文字列作成

			DialogResult = DialogResult.OK;		// ダイアログの戻り値を Click で終わったフラグにする

			// Tells ShowDialog(IntPtr) that DeviceAddress is already set, so it does not rebuild
			// it after the dialog returns.
			m_CloseEventCatch = true;			// Close したのは話してダイアログメソッド ShowDialog() から抜けていいよ
		}
		#endregion AGP系

		#region PRO系
		/// <summary>
		/// 閉じたとき
		/// </summary>
		private void ucCalcForGP_Closed(object sender, EventArgs e)
		{
			// Uses GetDevice here, whereas the OK path in ShowDialog(IntPtr) uses
			// GetFairDeviceString.
			DeviceAddress = ucCalcForGP.GetDevice();				// デバイス文字列作成

			DialogResult = DialogResult.OK;		// ダイアログの戻り値を Click で終わったフラグにする

			m_CloseEventCatch = true;			// Close したのは話してダイアログメソッド ShowDialog() から抜けていいよ
		}
		#endregion PRO

		#endregion イベントハンドラ

		#region メソッド

		#region 親のベースインターフェースで子をコントロールできるための初期化 SetParameter

		/// <summary>
		/// Set only by the two Closed handlers; ShowDialog(IntPtr) reads it after the dialog
		/// returns to decide whether DeviceAddress still has to be built.
		/// </summary>
		private Boolean	m_CloseEventCatch = false;
		/// <summary>
		/// SetParameter creates at most one of ucCalcForGP and ucCalcAGPDriver and leaves the other
		/// null; ShowDialog(IntPtr) tests ucCalcAGPDriver to choose between them.
		/// </summary>
		private CalcForGPonProServer ucCalcForGP = null;

		/// <summary>
		/// Driver number handed out by GetDeviceControl and passed back to GetDeviceAddress to
		/// build the address string.
		/// </summary>
		private int m_driver_no;	// CalcMultiQでも使用する
		private IDriverControl ucCalcAGPDriver = null;
		public string NodeName;
		public string MachineName;
		/// <summary>
		/// Result of the dialog: it starts as the initial device string from SetParameter and stays
		/// unchanged if the dialog ends without OK or a Closed event.
		/// </summary>
		public string DeviceAddress;
		/// <summary>
        /// ノード、マシン名からMultil互換デバイスパネルのコントローラを
		/// 初期化する
		/// </summary>
		public UInt32 SetParameter( string NodeName , string MachineName , UInt16 wAppKind , String InitDevString )			// 親から指定される初期化
		{
			UInt32 ret = 0;

			// Seeding the result with the initial string means a dialog that ends without OK or a
			// Closed event returns what the caller passed in.
			DeviceAddress = InitDevString;

            // A nonzero ret from the factory is an error code, returned as is before any control
            // is created.
            m_node_machine_info = NodeMachineInfoFactory.GetNodeMachineInfo(NodeName, MachineName, wAppKind, ref ret);

            // 先にGoT/ProかAGPドライバかを判定する
            if (ret != 0)			// dwErrCode
			{
				return ret;
			}
			// The driver-supplied control is used only for AGP node types whose machine name is
			// neither empty nor "#INTERNAL"; every other case falls to the GP panel.
			if(  NodeTypeExUtl.IsAGP((NodeTypeNumberEx)m_node_machine_info.NodeInfoMation.m_bNodeTypeEx) && m_node_machine_info.MachineName!="" && m_node_machine_info.MachineName!="#INTERNAL" )	// Multil System(システムキーコード無い場合でも表示して限会うありで残す)
			{
				// The driver caller builds the control, preloads InitDevString and reports the
				// driver number through m_driver_no.
				ucCalcAGPDriver = m_DriverCalcManager.GetDeviceControl(m_node_machine_info , InitDevString , out m_driver_no );	// InitDevString:で初期デバイスセットをしてもらう
				ucCalcAGPDriver.Closed += new EventHandler(this.ucCalcAGPDriver_Closed);

				// The panel matches the control exactly, and the form then adds fixed margins: a
				// control 400 wide and 300 high gives a form 438 wide and 357 high.
				this.ucPanel.Width  = ucCalcAGPDriver.Control.Width;
				this.ucPanel.Height = ucCalcAGPDriver.Control.Height;
				this.Height = ucCalcAGPDriver.Control.Height + 32 + 25;
				this.Width  = ucCalcAGPDriver.Control.Width +  32 +  6;

				this.ucPanel.Controls.Add(ucCalcAGPDriver.Control);				// 画面にコントロール登録
			}
			else	// GOT/PROかPX4かBSPなら
			{
				// The GP panel receives the node and machine information before its device list
				// and initial device are set.
				ucCalcForGP = new CalcForGPonProServer();
				ucCalcForGP.NodeMachine = m_node_machine_info;			// ノードマシン情報セット
				ucCalcForGP.SetDeviceList();
				ucCalcForGP.SetDevice(InitDevString);
				ucCalcForGP.Closed += new EventHandler(this.ucCalcForGP_Closed);

                // The panel sits at the origin, and the form grows by the same margins as in the
                // AGP branch, applied to the GP panel's own size.
                ucCalcForGP.Top = 0;
                ucCalcForGP.Left = 0;
                this.Height = ucCalcForGP.Height + 32 + 25;
                this.Width = ucCalcForGP.Width + 32 + 6;

				this.ucPanel.Controls.Add( ucCalcForGP );
			}
			// Zero signals success; only the factory's error code is ever passed back otherwise.
			return 0;
		}
		#endregion 親のベースインターフェースで子をコントロールできるための初期化 SetParameter

		#region 親連携 モーダル表示

		/// <summary>
		/// Optional screen position for the form; any negative value, including the default -1,
		/// makes ShowDialog(IntPtr) start from the parent's top-right corner.
		/// </summary>
		public int start_pos_X = -1;
		public int start_pos_Y = -1;

		/// <summary>
		/// ダイアログを親ウィンドウの位置に合わせてモーダル表示する
        /// </summary>
        /// <param name="hParent">位置調整の基準とする親コントロールのウィンドウハンドル</param>
        public void ShowDialog(IntPtr hParent)
        {
            try
            {
                RECT rcPrnts = new RECT();
                // The return value is ignored; the default anchor is the parent's top-right corner
                // in screen coordinates.
                GetWindowRect(hParent, out rcPrnts);
                Point point = new Point(rcPrnts.right, rcPrnts.top);

                Screen screen = Screen.FromPoint(point);  // 親ウィンドウがあるスクリーンの情報
                int width = this.Width;
                int height = this.Height;
                int X = point.X;
                int Y = point.Y;
                // Set when the form was moved down below the parent to stay on screen
                // horizontally; the vertical step then tries placing it above the parent if below
                // does not fit.
                bool bNotOver = false;

                // 初期位置の計算
                if (start_pos_X != -1 && start_pos_X >= 0)
                {
                    // 指定あり
                    Screen screen_x = Screen.FromPoint(new Point(start_pos_X, rcPrnts.top));
                    // Example: with screen right at 1920, start_pos_X 1700 and width 300, 2000 >
                    // 1920 gives X = 1620; if the parent's right edge lies beyond 1620, the form
                    // is moved down by the parent's height.
                    if ((start_pos_X + width) > screen_x.Bounds.Right)
                    {
                        X = screen_x.Bounds.Right - width;

						if ( rcPrnts.right >X ) {
							Y += rcPrnts.bottom - rcPrnts.top;	// 親の高さ分下げて
							bNotOver = true;								// オーバーしない
						}
                    }
                    else
                    {
                        X = start_pos_X;
                    }
                }
                else if ((X + width) > screen.Bounds.Right)
                {
                    // No position given: a parent right edge of 1800 and width 300 on a screen
                    // ending at 1920 give X = 1620, and Y drops by the parent's height so the form
                    // sits below the parent.
                    X = screen.Bounds.Right - width;
                    Y += rcPrnts.bottom - rcPrnts.top;
					bNotOver = true;	// オーバーしない
                }

                if (start_pos_Y != -1 && start_pos_Y >= 0)
                {
                    // 指定
                    Screen screen_y = Screen.FromPoint(new Point(X, start_pos_Y));
                    // Another Y is picked only when the requested Y would run off the bottom;
                    // otherwise start_pos_Y is used unchanged.
                    if ((start_pos_Y + height) > screen_y.Bounds.Bottom)
                    {
                        if (bNotOver)
                        {
                            // 右端を超えない場合
                            if ((Y + height) > screen_y.Bounds.Bottom)
                            {
                                // The form was already pushed below the parent but still runs off
                                // the bottom, so it goes above the parent instead, clamped to the
                                // screen top.
                                Y = rcPrnts.top - this.Height;  // できるだけ下が見えるようにする
                                if (Y < screen_y.Bounds.Top)
                                {
                                    Y = screen_y.Bounds.Top;
                                }
                            }
                            else if (Y < screen_y.Bounds.Bottom - height)
                            {
                                // Here the form fits below the parent, and Y moves down so the
                                // form's bottom meets the screen's bottom edge.
                                Y = screen_y.Bounds.Bottom - height;
                            }
                        }
                        else
                        {
                            Y = screen_y.Bounds.Bottom - height;
                        }
                    }
                    else
                    {
                        Y = start_pos_Y;
                    }
                }
                else if ((Y + height) > screen.Bounds.Bottom)
                {
                    // Without a start position, a form that was moved below the parent goes above
                    // it; otherwise it is pulled up to end at the screen bottom.
                    if (bNotOver)
                    {
                        // 右端を超えない場合
                        Y = rcPrnts.top - height;
                    }
                    else
                    {
                        Y = screen.Bounds.Bottom - height;
                    }
                }
                this.Location = new Point(X, Y);

                // 前面にする
                this.TopMost = true;

				base.ShowDialog();
				{
					// After the base call returns, OK without a Closed event from the embedded
					// control means the address is built here from whichever control SetParameter
					// created.
					if( DialogResult == DialogResult.OK && m_CloseEventCatch == false)		// Dialogから抜けてきて Closeされていない
					{
						if( ucCalcAGPDriver != null )	// AGP系
						{
							ucCalcAGPDriver.UpdateData(true);	// 入力データ取得
							DeviceAddress = m_DriverCalcManager.GetDeviceAddress(m_driver_no);	// デバイス文字列作成 
						}
						else
						{
							// The GP path takes the normalised string from GetFairDeviceString
							// rather than GetDevice.
							DeviceAddress = ucCalcForGP.GetFairDeviceString();				// デバイス文字列作成
						}
					}
				}
			}
            finally
            {
            }
        }
        #endregion 親連携 モーダル表示

        #region 親から呼び出された時の表示位置


        /// <summary>
        /// Forwards unchanged, so this overload skips the parent-relative placement and the
        /// post-dialog DeviceAddress update of ShowDialog(IntPtr).
        /// </summary>
        public override void ShowDialog(System.Windows.Forms.Control control)
        {
            base.ShowDialog(control);
        }

        #endregion 親から呼び出された時の表示位置
        #endregion メソッド


        #region 未使用イベントハンドラ

        private void FormOnLoad(object sender, System.EventArgs e){}

        #endregion 未使用イベントハンドラ
	}
}
