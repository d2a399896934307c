namespace EasyCalcDialog.Data
{
	public enum DeviceTypeNumber
	{
		BIT 		= 0,//!<	ビット型
		BIT_16,			//!<	ビット型 16
		BIT_32,			//!<	ビット型 32
		BIT_64,			//!<	ビット型 64
		SYSTEM,			//!<	システム
		BIT_8,			//!<	ビット型 8
		OTHER			//!<	ビット型 の 残り
	};
}
