/*
 * Holds the descriptive settings of one PLC entry as plain get/set properties, with PLCID as the
 * numeric identity and MakerID and TypeID read out of it. The constructor sets every string field
 * to empty, the id to 0, the soft-PLC flag to false and the platform value to 1, so no string
 * getter returns null unless a caller assigns null. Nothing here validates or cross-checks the
 * values; each setter stores what it is given.
 */
using System;

namespace UpdatePlcInfo
{
  public class Property
  {
    private string _name;
    private string _dllName;
    private uint _plcId;
    private string _makerName;
    private string _venderName;
    private string _version;
    private string _runTimeVersion;
    private string _attestationKey;
    private string _stringMode;
    private string _deviceItemSize;
    private string _systemDeviceInfo;
    private string _portSio;
    private string _portUdp;
    private string _portTcp;
    private string _portGmu;
    private string _portUsb;
    private bool _isSoftPlcType;
    private ushort _hmiPlatform;
    
    
    public Property()
    {
      _name = string.Empty;
      _dllName = string.Empty;
      _plcId = 0;
      _makerName = string.Empty;
      _venderName = string.Empty;
      _version = string.Empty;
      _runTimeVersion = string.Empty;
      _attestationKey = string.Empty;
      _stringMode = string.Empty;
      _deviceItemSize = string.Empty;
      _systemDeviceInfo = string.Empty;
      _portSio = string.Empty;
      _portUdp = string.Empty;
      _portTcp = string.Empty;
      _portGmu = string.Empty;
      _portUsb = string.Empty;
      _isSoftPlcType = false;
      // The only field that does not start at its type's default value.
      _hmiPlatform = 1;
    }


    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    public string DllName
    {
      get { return _dllName; }
      set { _dllName = value; }
    }

    public uint PLCID
    {
      get { return _plcId; }
      set { _plcId = value; }
    }

    /// <summary>
    /// Read-only and derived, so it changes only through PLCID.
    /// </summary>
    public uint MakerID
    {
      // Upper 16 bits of PLCID; e.g. 0x00120034 gives 0x12. Certifier's ConvertParameter takes its
      // X from the low nibble of this part.
      get { return (_plcId >> 16); }
    }

    public uint TypeID
    {
      // Lower 16 bits; 0x00120034 gives 0x34, whose low nibble is Certifier's Y.
      get { return (_plcId & 0xFFFF); }
    }

    public string MakerName
    {
      get { return _makerName; }
      set { _makerName = value; }
    }

    public string VenderName
    {
      get { return _venderName; }
      set { _venderName = value; }
    }

    public string Version
    {
      get { return _version; }
      set { _version = value; }
    }

    public string RunTimeVersion
    {
      get { return _runTimeVersion; }
      set { _runTimeVersion = value; }
    }

    public string AttestationKey
    {
      get { return _attestationKey; }
      set { _attestationKey = value; }
    }

    public string StringMode
    {
      get { return _stringMode; }
      set { _stringMode = value; }
    }

    public string DeviceItemSize
    {
      get { return _deviceItemSize; }
      set { _deviceItemSize = value; }
    }

    public string SystemDeviceInfo
    {
      get { return _systemDeviceInfo; }
      set { _systemDeviceInfo = value; }
    }

    public string PortSIO
    {
      get { return _portSio; }
      set { _portSio = value; }
    }

    public string PortUDP
    {
      get { return _portUdp; }
      set { _portUdp = value; }
    }

    public string PortTCP
    {
      get { return _portTcp; }
      set { _portTcp = value; }
    }

    public string PortGMU
    {
      get { return _portGmu; }
      set { _portGmu = value; }
    }

    public string PortUSB
    {
      get { return _portUsb; }
      set { _portUsb = value; }
    }

    public bool IsSoftPlcType
    {
      get { return _isSoftPlcType; }
      set { _isSoftPlcType = value; }
    }

    public ushort HmiPlatform
    {
      get { return _hmiPlatform; }
      set { _hmiPlatform = value; }
    }

  }  //  public class Proterty
}
