/*
 * Supplies localized message and caption strings by key from an embedded resource table. A static
 * constructor builds one ResourceManager over this assembly's resources, and every property looks
 * up the key spelled like its own name through one shared lookup. ResourceManager.GetString picks
 * the language from the calling thread's current UI culture, so the culture DriverAccessor sets
 * while it works decides which language its logged messages use.
 */
using System;
using System.Reflection;
using System.Resources;

namespace UpdatePlcInfo.Resources
{
	/// <summary>
	/// 文字列リソースから文字列を取り出すクラス
	/// </summary>
	internal class ConstValue
	{
		/// <summary>
		/// Created once in the static constructor and shared by every property.
		/// </summary>
		private static ResourceManager rm;

		//--------------------------------
		// static コンストラクタ
		//--------------------------------

		static ConstValue()
		{
			// The type named here is this class itself, so asm is the assembly holding this code.
			// The base name passed below is plural and must match the embedded resources' name, or
			// every lookup fails.
			Type type = Type.GetType( "UpdatePlcInfo.Resources.ConstValue");
			Assembly asm = Assembly.GetAssembly( type );
			rm = new ResourceManager( "UpdatePlcInfo.Resources.ConstValues", asm );
		}

		//--------------------------------
		// 文字列を取り出す関数
		//--------------------------------

		private static string GetStr(string key)
		{
			// Exceptions from the lookup, such as missing resources, yield an empty string. A key
			// absent from the table makes GetString return null, so callers can receive null as
			// well.
			try
			{
				return rm.GetString( key );
			}
			catch ( Exception )
			{
			}
			return string.Empty;

		}

		//--------------------------------
		// 文字列を取り出すメソッド
		//--------------------------------

		#region プロパティ

		internal static string Option_F
		{
			// Each property passes its own name as the key; renaming one means renaming the
			// matching resource entry too.
			get { return GetStr("Option_F"); }
		}

		internal static string Option_C
		{
			get { return GetStr("Option_C"); }
		}

		internal static string Option_Q
		{
			get { return GetStr("Option_Q"); }
		}

		internal static string Option_L
		{
			get { return GetStr("Option_L"); }
		}

		internal static string Option_NS
		{
			get { return GetStr("Option_NS"); }
		}

		internal static string Option_NL
		{
			get { return GetStr("Option_NL"); }
		}

		internal static string Argument
		{
			get { return GetStr("Argument"); }
		}

		internal static string ArgumentError
		{
			get { return GetStr("ArgumentError"); }
		}

		/// <summary>
		/// This group of overlap texts is looked up by name like the rest; an entry missing for the
		/// current culture falls back to the neutral resources, or to null if absent there too.
		/// </summary>
		internal static string Argument_F_Overlap
		{
			get { return GetStr("Argument_F_Overlap"); }
		}

		internal static string Argument_C_Overlap
		{
			get { return GetStr("Argument_C_Overlap"); }
		}

		internal static string Argument_Q_Overlap
		{
			get { return GetStr("Argument_Q_Overlap"); }
		}

		internal static string Argument_L_Overlap
		{
			get { return GetStr("Argument_L_Overlap"); }
		}

		internal static string Argument_NL_Overlap
		{
			get { return GetStr("Argument_NL_Overlap"); }
		}

		internal static string Argument_NS_Overlap
		{
			get { return GetStr("Argument_NS_Overlap"); }
		}

		internal static string Argument_R_Overlap
		{
			get { return GetStr("Argument_R_Overlap"); }
		}

		internal static string IllegalArgument
		{
			get { return GetStr("IllegalArgument"); }
		}

		/// <summary>
		/// Nothing here formats the text; any placeholders it holds are filled in by the caller.
		/// </summary>
		internal static string ExistDriverNameOnFileMode
		{
			get { return GetStr("ExistDriverNameOnFileMode"); }
		}

		internal static string NothingProtocolDirectory
		{
			get { return GetStr("NothingProtocolDirectory"); }
		}

		internal static string NothingDriverName
		{
			get { return GetStr("NothingDriverName"); }
		}

		internal static string NothingFileName
		{
			get { return GetStr("NothingFileName"); }
		}

		internal static string NothingLangName
		{
			get { return GetStr("NothingLangName"); }
		}

		internal static string CaptionProtocolDirectory
		{
			get { return GetStr("CaptionProtocolDirectory"); }
		}

		internal static string CaptionDriver
		{
			get { return GetStr("CaptionDriver"); }
		}

		internal static string CaptionDriverListFile
		{
			get { return GetStr("CaptionDriverListFile"); }
		}

		internal static string CaptionOption
		{
			get { return GetStr("CaptionOption"); }
		}

		internal static string CaptionLanguage
		{
			get { return GetStr("CaptionLanguage"); }
		}

		/// <summary>
		/// DriverAccessor passes this through string.Format with the assembly path as argument 0. A
		/// placeholder above {0} in the resource text would make Format throw.
		/// </summary>
		internal static string ErrorTextAssemblyLoad
		{
			get { return GetStr("ErrorTextAssemblyLoad"); }
		}

		/// <summary>
		/// DriverAccessor writes this unformatted to both the console and the log.
		/// </summary>
		internal static string ErrorTextCreateInstance
		{
			get { return GetStr("ErrorTextCreateInstance"); }
		}

		internal static string ErrorTextCreateDriver
		{
			get { return GetStr("ErrorTextCreateDriver"); }
		}

		internal static string ErrorTextDirectoryNotFound
		{
			get { return GetStr("ErrorTextDirectoryNotFound"); }
		}

		internal static string ErrorTextFileNotFound
		{
			get { return GetStr("ErrorTextFileNotFound"); }
		}

		internal static string ErrorTextDriverNotFound
		{
			get { return GetStr("ErrorTextDriverNotFound"); }
		}

		internal static string ErrorTextProtocolDriver
		{
			get { return GetStr("ErrorTextProtocolDriver"); }
		}

		internal static string ErrorTextFileDontRead
		{
			get { return GetStr("ErrorTextFileDontRead"); }
		}

		internal static string ErrorTextFileDontWrite
		{
			get { return GetStr("ErrorTextFileDontWrite"); }
		}

		/// <summary>
		/// Like every property here, each read repeats the resource lookup; no value is cached.
		/// </summary>
		internal static string EmptyAvailableDrivers
		{
			get { return GetStr("EmptyAvailableDrivers"); }
		}

		internal static string CreatedXmlFile
		{
			get { return GetStr("CreatedXmlFile"); }
		}

		internal static string AddMakerEntry
		{
			get { return GetStr("AddMakerEntry"); }
		}

		internal static string AddDriverEntry
		{
			get { return GetStr("AddDriverEntry"); }
		}

		internal static string UpdateMakerEntry
		{
			get { return GetStr("UpdateMakerEntry"); }
		}

		internal static string UpdateDriverEntry
		{
			get { return GetStr("UpdateDriverEntry"); }
		}

		internal static string DontUpdateDriverEntry
		{
			get { return GetStr("DontUpdateDriverEntry"); }
		}

		internal static string ErrorCertification
		{
			get { return GetStr("ErrorCertification"); }
		}

		internal static string RemoveMakerEntry
		{
			get { return GetStr("RemoveMakerEntry"); }
		}

		internal static string RemoveDriverEntry
		{
			get { return GetStr("RemoveDriverEntry"); }
		}

		internal static string RegistMessage
		{
			get { return GetStr("RegistMessage"); }
		}

		internal static string RegistMessageForVendor
		{
			get { return GetStr("RegistMessageForVendor"); }
		}

		internal static string RemoveMessage
		{
			get { return GetStr("RemoveMessage"); }
		}

		internal static string CaptionDialog
		{
			get { return GetStr("CaptionDialog"); }
		}

		/// <summary>
		/// Returned verbatim; any line breaks must already be inside the resource text.
		/// </summary>
		internal static string UsageMessage
		{
			get { return GetStr("UsageMessage"); }
		}

		/// <summary>
		/// Last entry in the table; a new message needs both a resource entry and a property in
		/// this region.
		/// </summary>
		internal static string ConsoleWindowCaption
		{
			get { return GetStr("ConsoleWindowCaption"); }
		}

		#endregion

	}
}
