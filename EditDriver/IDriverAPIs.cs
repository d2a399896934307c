/*
 * Declares the managed surface for one loaded driver: two property indexers and one method per
 * driver entry point. Most methods return the driver's status code as uint and deliver results
 * through out parameters. Device items travel as byte arrays, with Model and AccessSize passed
 * alongside.
 */
using System;
using System.Reflection.Emit;

namespace BradeVel.BaseClasses.EditDriver
{
	///	<summary>
	///	COMドライバをラップして、マネージドクラス化
	/// </summary>

	public interface IDriverAPIs
	{
		/// <summary>
		/// Read-only lookup with a caller-chosen buffer length in characters.
		/// </summary>
		object this[ string strKey, uint ulLen ]
		{
			get;
		}
		/// <summary>
		/// Readable with a default buffer length, and writable.
		/// </summary>
		object this[ string strKey ]
		{
			get;
			set;
		}

		//	ドライバ作成に必要なインターフェイス
		uint CreateDriver( ModuleBuilder mode );
		/// <summary>
		/// Takes no arguments; it acts on the handle obtained by CreateDriver.
		/// </summary>
		uint ReleaseDriver();
		uint EnumPropertyCount( string Group, out uint EnumCount );
		uint EnumProperty(string Group, uint Index, out string Key);
		uint GetDefaultProperty( string Key, out string Val );
		uint GetDefaultAddress(UInt16 Model, byte Type, out byte[] DeviceItem );
		uint EnumConnectTypeCount(out uint EnumCount);
		uint EnumConnectType(uint Index,out string Key,out uint ConnectMax);
		uint StringToDeviceItem(UInt16 Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit, bool IsFloatExtend);
		/// <summary>
		/// Returns a bool rather than a status code, as IsSameDeviceType does.
		/// </summary>
		bool IsSystemDeviceItem( byte[] DrviceItem );
		uint DeviceItemToString(UInt16 Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit);
		uint GetDeviceItemFromOffset(UInt16 Model, byte[] DeviceItemSrc,int lOffset, out byte[] DeviceItemDst, byte AccessSize);
		uint GetFirstAddress(UInt16 Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize);
		uint GetLastAddress(UInt16 Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize);
		bool IsSameDeviceType(byte[] DeviceItem1, byte[] DeviceItem2);
		uint CompareDeviceItem(UInt16 Model, byte[] DeviceItem1, byte[] DeviceItem2, out long Offset, byte AccessSize);
		/// <summary>
		/// DeviceItems receives ItemCount items laid out one after another.
		/// </summary>
		uint GetDeviceItemArray(UInt16 Model, byte[] DeviceItem, uint ItemCount , out byte[] DeviceItems, ushort Interval, byte AccessSize);
		uint GetDeviceMapHeader(UInt16 Model, byte[] DeviceItemType, out string DeviceAddress, out string[] Column, out uint Row, byte AccessSize);
		/// <summary>
		/// Row receives text entries for the requested lines, alongside their 64-bit bitmap values.
		/// </summary>
		uint GetDeviceBitMap(UInt16 Model, byte[] DeviceItemType, uint StartLen, uint LineLen, out ulong[] LineBitMap,out string[] Row,byte AccessSize);
		uint DeviceMapToDeviceItem(UInt16 Model, byte[] DeviceItemType, uint Column, uint Row, out byte[] DeviceItem, byte AccessSize);
		uint DeviceItemToDeviceMap(UInt16 Model, byte[] DeviceItem, out uint Column, out uint Row,byte AccessSize);
		uint InQuiry(string Key);
	} 
}
