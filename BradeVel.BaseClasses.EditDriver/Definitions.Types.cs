/*
 * Declares the data shapes passed through IDriverManager. These are a numeric code for each kind
 * of value and the tag type information returned by GetTagInfo. They also include the records used
 * by GetDeviceList, NotifyUniqueID and NotifyUsingTag.
 */
namespace BradeVel.BaseClasses.EditDriver
{
    partial class Def
    {
        /// <summary>
        /// Codes fall into groups: bit and byte booleans, then 8-, 16-, 32- and 64-bit types, with
        /// a reserved slot closing each group. String, subrange, alias, enum and pointer kinds come
        /// next, then array and structure.
        /// </summary>
        public enum TypeID : uint
        {
            NONE = 0,
            BOOL_BIT = 1,
            BOOL_BYTE = 2,
            RESERVED1_1 = 3,
            BYTE = 4,
            SINT = 5,
            USINT = 6,
            RESERVED8_1 = 7,
            WORD = 8,
            INT = 9,
            UINT = 10,
            RESERVED16_1 = 11,
            DWORD = 12,
            DINT = 13,
            UDINT = 14,
            REAL = 15,
            TIME = 16,
            TOD = 17,
            DATE = 18,
            RESERVED32_1 = 19,
            DT = 20,
            LREAL = 21,
            LINT = 22,
            ULINT = 23,
            LTIME = 24,
            LWORD = 25,
            RESERVED64_1 = 26,
            STRING = 27,
            SUBRANGE = 28,
            ALIAS_REFERENCE = 29,
            ENUM = 30,
            POINTER = 31,
            RESERVED_BASIC_1 = 32,
            RESERVED_BASIC_2 = 33,
            RESERVED_BASIC_3 = 34,
            RESERVED_BASIC_4 = 35,
            RESERVED_BASIC_5 = 36,
            ARRAY = 37,
            STRUCTURE = 38,
            RESERVED_UNDEF_1 = 39,
            RESERVED_UNDEF_2 = 40,
        }

        public struct TAGINFO
        {
            /// <summary>
            /// Stored as a plain uint rather than the enum, so cast it to Def.TypeID before
            /// comparing it with the codes above.
            /// </summary>
            public uint TypeID;
            public uint DerivedTypeID;	// 0cccbbbbnnnrrrrr:cccバイト目からbbbビット目に、nnnビット(nnn+1ビット=n+1ビット）分の配列で
            public uint Size;			// リターンコードが0以外のときは0とする
            public bool IsSigned;		//	リターンコードが0以外のときは false とする	// 符号付き(有効な整数値のみ)
        }

        public struct DeviceItemSet
        {
            /// <summary>
            /// Encoded address bytes in the same form that StringToDeviceItem outputs and
            /// DeviceItemToString accepts.
            /// </summary>
            public byte[] DeviceItem;
            public TAGINFO TagInfo;
            public uint NumOfData;
        };

        public struct UniqueIDSet
        {
            public uint DriverID;
            public uint DriverCode;
        };

        public struct UsingTagSet
        {
            public ushort Model;
            /// <summary>
            /// Jagged array that holds one byte-array address per element, all under the single
            /// Model above.
            /// </summary>
            public byte[][] DeviceItem;
        };
    }

}
