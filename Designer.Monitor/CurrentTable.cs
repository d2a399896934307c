using BradeVel.Monitor.Device;
using BradeVel.Monitor.Interface;
using System.IO;

namespace Designer.Monitor
{
	/// <summary>
	/// CurrentTableクラスの説明です。
	/// </summary>
	public partial class CurrentTable : ICurrentTable
	{
		#region(メンバ変数)
		/// <summary>
		/// CAPからのアクセスチケットです
		/// </summary>
		public Ticket ticket = null;
		/// <summary>
		/// SWデバイスの数
		/// </summary>
		private int nSwDevMax;
		/// <summary>
		/// Wデバイスの数
		/// </summary>
		private int nWDevMax;
		/// <summary>
		/// Yデバイスの数
		/// </summary>
		private int nYDevMax;
		/// <summary>
		/// Xデバイスの数
		/// </summary>
		private int nXDevMax;
		/// <summary>
		/// GDデバイスの数
		/// </summary>
		private int nGDDevMax;
		/// <summary>
		///GP電源投入以降 Q_CpuPwrTux値を使用するために必要
		/// </summary>
		public int Q_CpuPwrTux;
		/// <summary>
		/// FA Direct接続機へのアクセス機能を有効にする為に必要
		/// </summary>
		public int mibUseValidity;
		/// <summary>
		/// 初期化したかどうか
		/// </summary>
		private bool bInitialize;
		/// <summary>
		/// telnet接続したかどうか
		/// </summary>
		private bool bConnect;
		/// <summary>
		/// CPの種類
		/// </summary>
		private int nCPKind;
		/// <summary>
		/// GPBuilderへログを出力するか
		/// </summary>
		private bool bWriteParameter;
		/// <summary>
		/// エラーログ:Trueならログに出力するようになった
		/// </summary>
		private bool bLogWriteError;
		/// <summary>
		/// 通信時間ログ:Trueならログを出力するようになった
		/// </summary>
		private bool bLogWriteProcTime;
		/// <summary>
		/// ログ:ClassNameを変更したらTrue
		/// </summary>
		private bool bIsClassNameLog;
		/// <summary>
		/// ログ:LogicIDを変更したらTrue
		/// </summary>
		private bool bIslLogicIDLog;
		/// <summary>
		/// ログ:説明文を変更したらTrue
		/// </summary>
		private bool bIslCommentLog;
		/// <summary>
		/// ログ:Propertyのバージョンを変更したらTrue
		/// </summary>
		private bool bIslPropertyVerLog;
		/// <summary>
		/// ログ:※不明
		/// </summary>
		private bool bSetCpUnitClassNameForLog;
		/// <summary>
		/// ラベルの読み込み方法 ー CAP内部のフロントインターフェイスを使用する
		/// </summary>
		private bool bReadLabelBy;
		/// <summary>
		/// バックグラウンド通信を行うしないの判定用データ ー CAP内部のフロントインターフェイスを使用する
		/// </summary>
		private bool bStartBackGround;
		/// <summary>
		/// コピー接続を行うしないの判定用データ ー CAP内部のフロントインターフェイスを使用する
		/// </summary>
		private bool bStartCopyConnect;
		/// <summary>
		/// KV系用（低速かと思っていたが、台数も絡む）
		/// </summary>
		private bool bLowEquip;

		/// <summary>
		/// バックグラウンド通信を行うしないの判定用データ
		/// </summary>
		private bool bIniBackGround;
		/// <summary>
		/// 通信時間測定開始時刻
		/// </summary>
		private long preStart;
		/// <summary>
		/// 相手先停電監視用
		/// </summary>
		private long preCpuPwrOff;

		/// <summary>
		/// 編集IDチェック用メソッド①
		/// </summary>
		private string strCurChkString;
		/// <summary>
		/// 編集IDチェック用メソッド②
		/// </summary>
		private string strSetLabelString;

		/// <summary>
		/// 変数テーブル
		/// </summary>
		private CurrentVarTable varTable = new CurrentVarTable();
		/// <summary>
		/// ステータステーブル
		/// </summary>
		private CurrentStsTable stsTable = new CurrentStsTable();
		#endregion
		#region(メソッド)
		#region(変数テーブル)
		//=========================
		/// <summary>
		/// 変数テーブルの取得
		/// </summary>
		/// <param name="nBadge">バッヂ情報</param>
		/// <returns></returns>
		public byte[] GetCurrentTable(out int nBadge)
		{
			return varTable.GetCurrentTable(out nBadge);
		}
		//=========================
		/// <summary>
		/// 強制値テーブルの取得
		/// </summary>
		/// <param name="index">テーブルのインデックス</param>
		/// <param name="byDevcode">出力されるデバイスコード</param>
		/// <param name="uVarAddress">出力される変数アドレス</param>
		/// <param name="uForceAddress">出力される強制アドレス</param>
		/// <param name="pForceByte">出力される強制データ・アドレス(強制値テーブルの配列基準値)</param>
		/// <param name="lpForceBit">出力される強制ビット(強制データ配列のビット数 0x01 ~ 0x80)</param>
		///<returns>TRUE=成功 FALSE=失敗</returns>
		public bool GetForceDeviceInfo(int index, out byte byDevcode, out ushort uVarAddress, out ushort uForceAddress, out ushort pForceByte, out byte lpForceBit)
		{
			return varTable.GetForceDeviceInfo(index, out byDevcode, out uVarAddress, out uForceAddress, out pForceByte, out lpForceBit);
		}
		//=========================
		/// <summary>
		/// 強制値テーブルの取得
		/// </summary>
		/// <param name="byDevcode">取得するデバイスコード</param>
		/// <param name="wVarAddress">取得する変数アドレス</param>
		/// <param name="force">追跡管理情報</param>
		/// <param name="nRet">メソッドの返り値　0 : 成功, −1 : 失敗, 11 : 強制値テーブルの範囲外</param>
		public void GetForceValue(byte byDevcode, ushort wVarAddress, out ForceValue force, out int nRet)
		{
			varTable.GetForceValue(byDevcode, wVarAddress, out force, out nRet);
		}
		//=========================
		/// <summary>
		/// デバイスコードと変数アドレスを指定して、強制値テーブルの値をセット
		/// </summary>
		/// <param name="byDevcode">値を取得するデバイスコード</param>
		/// <param name="wVarAddress">値を取得するデバイスの変数アドレス</param>
		/// <param name="force">値を取得する追跡管理情報</param>
		/// <returns>■0 : 成功 ■1 : 失敗 ■12 : 強制値テーブルの範囲外(GetForceValue())</returns>
		public int SetForceValue(byte byDevcode, ushort wVarAddress, ForceValue force)
		{
			return varTable.SetForceValue(byDevcode, wVarAddress, force);
		}
		#endregion
		#region(ステータステーブル)
		/// <summary>
		/// ステータステーブルの設定
		/// </summary>
		/// <param name="mStream"></param>
		public void SetStsTable(ref MemoryStream mStream)
		{
			stsTable.SetStsTable(ref mStream);
		}
		#endregion

		#region(オンラインアクセスメソッド)
		/// <summary>
		/// 動作状態の取得
		/// </summary>
		public CtrlState GetContorlState()
		{
			return ctrlState;
		}
		//=============================
		public bool IsEditFlag()
		{
			return monitor.CheckWriteCompleted() == OnlineEditState.Running;
		}
		#endregion オンラインアクセスメソッド
		#endregion
	}
}
