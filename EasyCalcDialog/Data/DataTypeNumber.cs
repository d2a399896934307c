/*
 * Data type codes stored as short; the members after WORD_SIGNED count up from 3, so DT is 20, and
 * UNKNOWN is 512.
 */
namespace EasyCalcDialog.Data
{
	public enum DataTypeNumber : short
	{
		NONE		= 0,
		BIT			= 1,
		WORD_SIGNED	= 2,
		WORD_UNSIGNED,
		WORD_HEX,
		WORD_BCD,
		DWORD_SIGNED,
		DWORD_UNSIGNED,
		DWORD_HEX,
		DWORD_BCD,
		FLOAT,
		DOUBLE,
		STRING,
		BYTE_SIGNED,
		BYTE_UNSIGNED,
		BYTE_HEX,
		BYTE_BCD,
		TIME,
		TOD,
		DATE,
		DT,
		UNKNOWN		= 512,
		COUNT		= 22
	}
}
