using BradeVel.Monitor.Device;

namespace BradeVel.Monitor.Interface
{
	/// <summary>Called by the monitor threads when the device fails or goes away.</summary>
	public delegate void ErrorHandler(ulong code, object[] args);

	/// <summary>Control state: status bits 6-7 of the device, also the byte ChangeCtrlState sends.</summary>
	public enum CtrlState : byte
	{
		Run = 0xC0, StepRun = 0x80, Stop = 0x40,
		ctrlRun = Run, ctrlStop = StepRun, ctrlPause = Stop
	}

	/// <summary>Control error state: status bits 3-4 of the device.</summary>
	public enum CtrlErrState : byte
	{
		Erro = 0x08, Warning = 0x10, Run = 0x00,
		ctrlErrorPrev = Erro, ctrlErrorCurr = Warning, ctrlErrorOff = Run
	}

	/// <summary>Force setting of a bit variable, sent as a byte: release, force on, force off.</summary>
	public enum ForceValue : byte { fvInit, fvOn, fvOff }

	public enum PasswordState { None, Level1, Level2 }

	public enum PasswordLevel { None, Level1, Level2 }

	/// <summary>EndMonitor: NotReset also stops the keep-alive and closes the control server.</summary>
	public enum ResetMonitor { NotReset, Reset }

	/// <summary>Files or records to read back: attribute and first/last number.</summary>
	public struct ScreenStruct
	{
		public ushort usAttribute;
		public ushort usScreenStartNo;
		public ushort usScreenEndNo;
	}

	/// <summary>The monitor table kept fresh by the monitor thread.</summary>
	public interface ICurrentTable
	{
		object GetCurrentValue(byte byDevice, ushort uAddress);
		ForceValue GetForceValue(byte byDevice, ushort uAddress);
		ForceValue GetForceValueArray(byte byDevice, ushort uAddress, int nArrayNo);
		CtrlState GetCtrlState();
		bool GetIOState();
		bool GetForceState();
		int GetForceCount();
		CtrlErrState GetErrorState();
		bool GetFaultRunSwitchState();
		bool GetEditFlagState();
	}

	/// <summary>The monitor operations of the host.</summary>
	public interface IMonitorDll
	{
		void InitMonitor(ushort usMonitorMode, bool bTransLAN, string strIPAddress, int nPort, int nCycle, int nRetry);
		void ConnectAGP();
		void CreateCtrlServer(ErrorHandler onErrorFunc);
		PasswordState IsExistPassword();
		PasswordLevel GetPasswordLevel(string strUserID, string strPassword);
		void GetVersions(out string strID, out string strVersion);
		void GetRUNFile(ScreenStruct[] screenInfoArray, out byte[][] byPrjDataArray);
		ICurrentTable StartMonitor();
		void CreateMonitorThread();
		void EndMonitor(ResetMonitor reset);
		void ChangeCurrentValue(byte[] byAccessTicket, byte byDevcode, int nDevNum, object[] WriteDataArray);
		void ChangeCurrentValueArray(byte[] byAccessTicket, byte byDevcode, int nStartArrayNo, int nEndArrayNo, object[] WriteDataArray);
		void ChangeCurrentValueStructMember(byte[] byAccessTicket, byte byDevcode, int nStrID, object WriteData);
		void ChangeCurrentValueSymbol(byte[] byAccessTicket, int nDataSize, object WriteData);
		void ChangeCurrentValueSymbolArray(byte[] byAccessTicket, int nDataSize, int nStartArrayNo, int nEndArrayNo, object[] WriteDataArray);
		void ChangeForceValue(byte byDevCode, ushort uAddress, ForceValue force);
		void ChangeForceValueArray(byte byDevCode, ushort uAddress, int nArrayNo, ForceValue force);
		void ChangeCtrlState(CtrlState state);
		void ReadVarData(byte[] byAccessTicket, byte byDevcode, int nDevNum, out object[] ReadDataArray);
		void ReadVarDataArray(byte[] byAccessTicket, byte byDevcode, int nStartArrayNo, int nEndArrayNo, out object[] ReadDataArray);
		void ReadVarDataStructMember(byte[] byAccessTicket, byte byDevcode, int nStrID, out object ReadData);
		void ReadVarDataSymbol(byte[] byAccessTicket, int nDataSize, out object ReadData);
		void ReadVarDataSymbolArray(byte[] byAccessTicket, int nDataSize, int nStartArrayNo, int nEndArrayNo, out object[] ReadDataArray);
		void ReadVarBlock(byte byDevcode, out object[] ReadDataBlock);
		OnlineEditState StartOnlineEdit();
		void WriteLogicData(byte[] byLogicData, ScreenStruct[] screenInfoArray, byte[] byVarTableData, byte[] byInitialTableData);
		OnlineEditState CheckWriteCompleted();
		void CancelOnlineEdit();
	}
}
