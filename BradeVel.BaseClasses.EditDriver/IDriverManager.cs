/*
 * Defines the editor-side entry point to drivers. Most members name a driver by DriverID and
 * return a uint status, with results in out parameters. The exceptions to DriverID are Initialize,
 * Terminate, NotifyUniqueID, the indexer, and CreateTagData, SetTagData and GetTagData. Addresses
 * travel as byte arrays scoped by a ushort Model. They are converted to and from text, offset,
 * compared, expanded into arrays and mapped to row and column positions. Setup and teardown come
 * as named pairs: Initialize and Terminate, CreateDriver and ReleaseDriver, and CreateCache and
 * DestroyCache.
 */
using System;

namespace BradeVel.BaseClasses.EditDriver
{
    public interface IDriverManager
    {
        /// <summary>
        /// Keyed by a device id and a string key. The value is typed object, so callers cast it
        /// themselves.
        /// </summary>
        object this[uint uiDeviceID, string strKey] { get; set; }
        uint Initialize(string CommonDllFolder);
        uint Terminate();
        uint CreateDriver(uint DriverID, string DriverName);
        uint ReleaseDriver(uint DriverID);
        /// <summary>
        /// Pairs with EnumProperty, which takes an Index within the same Group.
        /// EnumConnectTypeCount and EnumConnectType follow the same count-plus-index shape.
        /// </summary>
        uint EnumPropertyCount(uint DriverID, string Group, out uint EnumCount);
        uint EnumProperty(uint DriverID, string Group, uint Index, out string Key);
        uint GetDefaultProperty(uint DriverID, string Key, out string Val);
        uint GetDefaultAddress(uint DriverID, ushort Model, byte Type, out byte[] DeviceItem);
        uint EnumConnectTypeCount(uint DriverID, out uint EnumCount);
        uint EnumConnectType(uint DriverID, uint Index, out string Key, out uint ConnectMax);
        /// <summary>
        /// The second overload adds IsFloatExtend. DeviceItemToString goes the other way, taking
        /// the same Model and IsBit inputs.
        /// </summary>
        uint StringToDeviceItem(uint DriverID, ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit);
        uint StringToDeviceItem(uint DriverID, ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit, bool IsFloatExtend);
        bool IsSystemDeviceItem(uint DriverID, ushort Model, byte[] DrviceItem);
        uint DeviceItemToString(uint DriverID, ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit);
        /// <summary>
        /// lOffset is a signed int, so the resulting address can lie on either side of
        /// DeviceItemSrc.
        /// </summary>
        uint GetDeviceItemFromOffset(uint DriverID, ushort Model, byte[] DeviceItemSrc, int lOffset, out byte[] DeviceItemDst, byte AccessSize);
        uint GetFirstAddress(uint DriverID, ushort Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize);
        uint GetLastAddress(uint DriverID, ushort Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize);
        bool IsSameDeviceType(uint DriverID, ushort Model, byte[] DeviceItem1, byte[] DeviceItem2);
        /// <summary>
        /// Offset comes back as a long, which is wider than the int offset accepted by
        /// GetDeviceItemFromOffset.
        /// </summary>
        uint CompareDeviceItem(uint DriverID, ushort Model, byte[] DeviceItem1, byte[] DeviceItem2, out long Offset, byte AccessSize);
        /// <summary>
        /// Returns all ItemCount addresses packed into one flat byte array, not a jagged array.
        /// </summary>
        uint GetDeviceItemArray(uint DriverID, ushort Model, byte[] DeviceItem, uint ItemCount, out byte[] DeviceItems, ushort Interval, byte AccessSize);
        uint GetDeviceMapHeader(uint DriverID, ushort Model, byte[] DeviceItemType, out string DeviceAddress, out string[] Column, out uint Row, byte AccessSize);
        /// <summary>
        /// Each LineBitMap entry is a ulong, so one entry can hold at most 64 bit flags.
        /// </summary>
        uint GetDeviceBitMap(uint DriverID, ushort Model, byte[] DeviceItemType, uint StartLen, uint LineLen, out ulong[] LineBitMap, out string[] Row, byte AccessSize);
        /// <summary>
        /// Converts a Column and Row position to an address. DeviceItemToDeviceMap does the
        /// opposite conversion.
        /// </summary>
        uint DeviceMapToDeviceItem(uint DriverID, ushort Model, byte[] DeviceItemType, uint Column, uint Row, out byte[] DeviceItem, byte AccessSize);
        uint DeviceItemToDeviceMap(uint DriverID, ushort Model, byte[] DeviceItem, out uint Column, out uint Row, byte AccessSize);
        IDriverControl NewGUI(uint DriverID, string Group);
        /// <summary>
        /// NodeAdded and NodeDeleted take the affected Model. NodeChanged takes the Model both
        /// before and after the change.
        /// </summary>
        uint NodeDeleted(uint DriverID, ushort Model);
        uint InQuiry(uint DriverID, string Key);
        bool NeedExtraSoftPLCInfo(uint DriverID, ushort Model);
        uint ObtainExtraSoftPLCInfo(uint DriverID, ushort Model, string[] AddressList, out byte[] Data);
        uint MergeExtraSoftPLCInfo(uint DriverID, ushort Model, string[] AddressList, byte[] Data);
        bool CanUseIndirect(uint DriverID, ushort Model1, ushort Model2);
        uint NodeAdded(uint DriverID, ushort Model);
        uint NodeChanged(uint DriverID, ushort ModelBefore, ushort ModelAfter);
        uint CreateTagData();
        uint CreateDriverTagData(uint DriverID);
        uint SetTagData(byte[] TagData);
        uint GetTagData(out byte[] TagData);
        uint NotifyUsingTag(uint DriverID, Def.UsingTagSet[] TagSet);
        uint NotifyUniqueID(Def.UniqueIDSet[] IDSet);
        uint RemoveDriverTagData(uint DriverID);
        bool IsTagAddress(uint DriverID, ushort Model, byte[] DeviceItem);
        Def.TAGINFO GetTagInfo(uint DriverID, ushort Model, byte[] DeviceItem);
        /// <summary>
        /// Array overload that takes a jagged array of addresses and returns TAGINFO values as an
        /// array.
        /// </summary>
        Def.TAGINFO[] GetTagInfo(uint DriverID, ushort Model, byte[][] DeviceItem);
        bool IsTagPLCType(uint DriverID, ushort Model);
        bool IsTagListAvailable(uint DriverID, ushort Model);
        /// <summary>
        /// Returns bool rather than a status code, and reports its results through Overflow and
        /// DeviceList.
        /// </summary>
        bool GetDeviceList(uint DriverID, ushort Model, object Item, uint NumOfLine, out bool Overflow, out Def.DeviceItemSet[] DeviceList);
        /// <summary>
        /// Per-driver pair with DestroyCache, matching the shape of CreateDriver and ReleaseDriver.
        /// </summary>
        uint CreateCache(uint DriverID);
        uint DestroyCache(uint DriverID);
    }
}
