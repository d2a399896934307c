namespace Designer.Monitor
{
	/// <summary>
	/// C-Server error code number
	/// </summary>
	public enum CServerErrNo:byte
	{
		///<summary> Normal </summary>
		NoError,
		///<summary> Checksum error </summary>
		CheckSum,
		///<summary> END code error </summary>
		EndCode,
		///<summary> Block number error </summary>
		BlockNo,
		///<summary> Data size error </summary>
		Size,
		///<summary> Access ticket error </summary>
		AccessTicket,
		///<summary> Device No. error </summary>
		DevCode,
		///<summary> Device address error </summary>
		DevAddress,
		///<summary> MNCPU state error </summary>
		Status,
		///<summary> C-Server communication information changed </summary>
		ChangeData,
		///<summary> Logic data file information read error </summary>
		ReadInfo,
		///<summary> Logic data file read error </summary>
		Read,
		///<summary> ALOCK error </summary>
		Alock,
        ///<summary> Current control of task in progress </summary>
        CtrlTask,
		///<summary> Editing logic in progress </summary>
		LogicEditting,
		///<summary> Logic editing state </summary>
		NoLogicEditting,
		///<summary> Logic data file open error </summary>
		FileOpen,
		///<summary> Logic data file information write error </summary>
		WriteInfo,
		///<summary> Logic data file write error </summary>
		Write,
		///<summary> Logic editing end </summary>
		LogicEditStop
	}	// enum
}	// namespace
