/*
 * Declares three single-method interfaces for frames: showing a device monitor from a parameter
 * string, saving with two flags, and opening a named file.
 */
namespace EasyCalcDialog.Define
{
	/// <summary>
	/// モニタウィンドウをサポートしていれば、ToolStatusCmdフォームであろうと、
	/// ユーザブロックフォーム受けであろうと、関係なく表示できるインターフェース仕様
	/// </summary>
	public interface DeviceMonitorFrame
	{
		void ucStatus_DeviceMonitor(string monitor_parameter);
	}

	public interface SaveNPJFrame
	{
		/// <param name="NewFile">ProProsys-EXの場合は、NewFile DialogBoxを表示する。(カレントプロジェクトが空の場合)</param>
		bool Save(bool NewFile , bool IsHistoryDialogShow);
	}

	public interface OpenNPJFrame
	{
		bool OpenNpj( string filename , bool bChangeStationAfterLoad );
	}
}
