namespace UpdatePlcInfo
{
	/// <summary>
	/// 終了コード
	/// </summary>
	public enum ExitStatusCode : int
	{
		/// <summary>正常終了</summary>
		NORMAL_END = 0,
		/// <summary>システムエラー</summary>
		SYSTEM_ERROR = -9,
		/// <summary>オプションエラー</summary>
		OPTION_ERROR = -1,
		/// <summary>証明エラー</summary>
		CERTIFIED_ERROR = 1
	}

	/// <summary>
	/// 処理結果コード
	/// </summary>
	public enum ProcessStatusCode : int
	{
		/// <summary>正常終了</summary>
		NORMAL_END = 0,
		/// <summary>更新終了</summary>
		UPDATE_END = 1,
		/// <summary>XMLエラー</summary>
		XML_ERROR = 2,
		/// <summary>PLCドライバエラー</summary>
		PLC_DRIVER_ERROR = 3,
		/// <summary>処理エラー</summary>
		PROCESS_ERROR = 4
	}

	/// <summary>
	/// 処理モード
	/// </summary>
	public enum ProcessingMode : int
	{
		/// <summary>直接指定モード</summary>
		DIRECT_MODE = 0,
		/// <summary>ファイル指定モード</summary>
		FILE_MODE = 1
	}

	/// <summary>
	/// 登録結果
	/// </summary>
	public enum RegistResult : int
	{
		/// <summary>登録</summary>
		REGIST = 0,
		/// <summary>削除</summary>
		REMOVE = 1
	}

	/// <summary>
	/// ステータスコード
	/// </summary>
	public enum StatusCode : int
	{
		/// <summary>成功</summary>
		OK = 0,
		/// <summary>スキップ</summary>
		SKIP = 1,
		/// <summary>失敗</summary>
		NG = 2
	}
}
