namespace BradeVel.Monitor.Net
{
	/// <summary>Command numbers of the control server (the values of IpcCmd).</summary>
	public enum CmdNo : byte
	{
		ControlServerOpen = 0x01, VarTable = 0x02, CurCurrentDataShow = 0x03, VarRead = 0x04,
		ChangeCurrentValue = 0x05, ForceValueSet = 0x06, CtrlStateCh = 0x07, OnlineEdit = 0x08,
		OnlineEditSend = 0x09, OnlineEditExe = 0x0A, Versions = 0x0C, PasswordState = 0x0D,
		LogicDataFilePass = 0x0E, MonitorLogic = 0x0F, LogicDataAttribute = 0x10
	}

	/// <summary>Control codes that double as command numbers.</summary>
	public enum ASCII_ControlCode : byte { SOH = 0x01, STX = 0x02, EOT = 0x04, FF = 0x0C, CR = 0x0D, SO = 0x0E }

	public static class MonitorConst
	{
		public const byte CR = 13;
		public const byte LF = 10;
	}

	/// <summary>Result codes: RES_NORMAL is the reply status of success, RES_UNKNOWN the reply
	/// command byte of an unknown command; the others are the codes MonitorDll throws.</summary>
	public enum ErrorCode : ushort
	{
		RES_NORMAL = 0,
		RES_ERR_CONNECT_AGP, RES_ERR_CREATE_CTRL_SERVER, RES_ERR_AGP_NOT_MONITOR_LOGIC, RES_ERR_ILLEGAL_DATA_AGP,
		RES_ERR_OTHER, RES_ERR_GET_PASSWORD_LEVEL, RES_ERR_GET_VERSIONS, RES_ERR_GET_RUNFILE, RES_ERR_GET_VAR_TABLE,
		RES_ERR_READ_VAR_DATA, RES_ERR_CHANGE_CURRENT_VALUE, RES_ERR_CHANGE_FORCE_VALUE, RES_ERR_CHANGE_CTRL_STATE,
		RES_ERR_ONLINE_EDIT_START, RES_ERR_ONLINE_EDIT_WRITE, RES_ERR_ONLINE_EDIT_WRITE_VAR_TABLE,
		RES_ERR_ONLINE_EDIT_CHECK, RES_ERR_ONLINE_EDIT_CANCEL,
		RES_UNKNOWN = 0xFF
	}
}
