namespace EasyCalcDialog.Data
{
	/// <summary>
	/// Nodeの種類（拡張）NodeType.hから流用
	/// </summary>
	public enum NodeTypeNumberEx : byte
	{
		EX_ProServerEX			= 0,	//!<	ProServer-EX
		EX_GP3000				= 1,	//!<	GP-3000
		EX_GP					= 2,	//!<	GP
		EX_PC_HMI				= 3,	//!<	PC　(HMI拡張,HMI拡張以前で共用)
		EX_GP4000				= 33,	//!<	GP-4000
		EX_ST6000				= 49,	//!<	ST-6000
		EX_SP5000				= 129,	//!<	SP-5000
		EX_LT					= 65,	/**< LT（プロライト）												*/
		TYPE_MASK				= 0x0F,	//!<	マスク	EssentialVB
		ERROR					= 0xFF//,!<	エラー	EssentialVB
	};
}
