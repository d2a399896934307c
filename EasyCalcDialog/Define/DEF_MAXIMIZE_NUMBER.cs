/*
 * Numeric limits shared by the library. The const members are copied into calling code at compile
 * time, while the static short fields are read at run time and can be reassigned. GetDeviceString
 * uses MAX_DEVADR_LENGTH to cut device addresses.
 */
using System.Windows.Forms;

namespace EasyCalcDialog.Define
{
	/// <summary>
	/// 制限数値
	/// </summary>
	public class DEF_MAXIMIZE_NUMBER
	{

		/// <summary>
		/// ファイルサイズ制限
		/// 220bytes -id(4Byte)-"--++ ..."(1Byte)Comment(15Byte)=(200Byte)
		/// </summary>
		public const  int MAX_FILE_PATH_LENGTH=250;

		//<@EasyLib.h>
		public const  int SymbolSheetPerNodeLimit=140;
	
		//<@EzEasyLib109.h>
		public const int	MAX_SYMBOLITEM_CNT		=1500;		// NEW シンボル数
		public const int	MAX_ORDERLIST_CNT		=300;		// アクションリストオブジェクトの登録数
		public const int	MAX_ALLORDERLIST_CNT	=3000;		// 全アクションリストオブジェクトの登録数
		public const int	MAX_COMMANDLIST_CNT		=3000;		// 全コマンドリストオブジェクトの登録数
		public const int	MAX_ACTION_LIST_CNT		=500;		// 実行中のアクションリストオブジェクトの登録数
		public const int	MAX_TRIGGER_CNT			=3000;		// 全トリガーテーブル
		public const int	MAX_DEVICECACHE_CNT		=1000;		// デバイスキャッシュテーブル

		/// <summary>
		/// Short fields hold values up to 32767, so the counts below, such as 4096, fit.
		/// </summary>
		public static short  MAX_BIT_SYMBOL_COUNT = 255;		 // Bit Symbol
		public static short  MAX_BIT_OFFSET_SYMBOL_COUNT = 1;		 // Bit Offset
		public static short  MAX_16bit_SYMBOL_CNT = 1020;		//  16Bit[Int2 Uint2]
		public static short  MAX_32bit_SYMBOL_CNT = 510;		//  32Bit[Int4 Uint4 BCD4]
		public static short  MAX_FLOAT_SYMBOL_CNT = 510;		//  FLOAT 
		public static short  MAX_DOUBLE_SYMBOL_CNT = 255;		//  DOUBLE 
		public static short  MAX_STRING_SYMBOL_CNT = 255;		//  STRING 
		public static short  MAX_BIT_ARRAY_CNT = 4096;		//   BIT            最大配列個数(16384/4)
		public static short  MAX_WORD_ARRAY_CNT = 4096;		//   WORD 
		public const  int   MAX_PROJECT_FILE_PATH_LENGTH = 255;		// 220bytes -NPJ(4Byte)-"\"(1Byte)Comment(15Byte)=(265-6=250Byte)
		public const int	MAX_EXCEL_FULLPATH_BYTE_COUNT= 218;			// 取込元Ｅｘｃｅｌのフルパス最大バイト数
		public const int  MAX_EXCEL_FILENAME_LENGTH = 75;		// 最大ファイル名 75byteデータベース制限
		/// <summary>
		/// Read when trimming addresses, so reassigning it at run time
		/// changes the cut length.
		/// </summary>
		public static short  MAX_DEVADR_LENGTH = 255;   //シンボルの最大デバイスアドレス
		public static short GP_MAX_DEVADR_LENGTH = 21;   //GP用最大デバイスアドレス

		//トリガコマンド最大転送可能数
		//AGP-3500Ｔ/Ｔ１/Ｓ/Ｓ１はバイトデバイスの転送で、それ以外はブロックデバイスで処理する。
		public const int GPTYPE_DATAFOWARD_LIMITED_NUMBER = 3;
	}
}
