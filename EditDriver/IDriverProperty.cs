/*
 * Declares operations on drivers identified by a numeric ID. Each ID can be created from a name,
 * read and written by key, asked for its API wrapper or a settings panel for a group, queried by
 * key, and released.
 */
namespace BradeVel.BaseClasses.EditDriver 
{
	///	<summary>
	///	内部利用する共通のインターフェイス
	/// </summary>

	/// IDriverProperity 
	/// ドライバの情報を設定するインターフェースクラス
	public interface IDriverProperty
	{
		/// <summary>
		/// Properties are addressed by a driver ID and a key, unlike IDriverAPIs, whose indexers
		/// take only the key.
		/// </summary>
		object this[uint uiDeviceID,string strKey]
		{
			get;
			set;
		}

		/// CreateDriver
		/// 指定したデバイス情報に対して、デバイス情報を返す
		/// <param name="DeviceID">
		/// デバイスID
		/// </param>
		/// <returns>
		///	なし
		/// </returns>
		/// <remarks>
		/// 指定したデバイスIDから、デバイス情報を検索し、
		/// そのストリームからcolumnを構築する。
		/// </remarks>
		uint CreateDriver(uint DriverID, string DriverName);

		/// ReleaseDriver 
		/// 指定したデバイス情報に対して、デバイス情報を返す
		/// <param name="DeviceID">
		/// デバイスID
		/// </param>
		/// <returns>
		///	デバイス接続情報
		/// </returns>
		/// <remarks>
		/// 指定したデバイスID存在する、デバイス情報を返す
		/// </remarks>
		uint ReleaseDriver(uint DriverID);

		IDriverAPIs DriverAPIs(uint DriverID);
		/// <summary>
		/// Reports by ID whether a wrapper exists, as a bool rather than a status code.
		/// </summary>
		bool IsDriverAPIs(uint DriverID);
		IDriverControl NewGUI(uint DriverID, string Group);

		/// 指定したドライバ機能に対して、デバイス情報を問い合わせをして返す
		/// <param name="DriverID">
		/// ドライバID
		/// <param name="Key">
		/// キー
		/// </param>
		/// <returns>
		///	値
		/// </returns>
		/// <remarks>
		/// 指定したドライバIDから、デバイスの値を返す
		/// </remarks>
		uint InQuiry( uint DriverID,string Key );
	}
}
