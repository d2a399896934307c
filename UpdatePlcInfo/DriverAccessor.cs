/*
 * Loads a driver-editing assembly from a protocol folder, builds its driver manager by reflection,
 * and reads one driver's settings from it into a Property object. The constructor must succeed
 * (Enabled true) before Create is of use. Create opens slot 1 for a named driver, GetProperty
 * reads keys and connection ports from that slot, Release frees it, and Terminate shuts the
 * manager down. While a method talks to the manager, the thread's UI culture is set to the
 * requested language, and the culture captured at construction is put back before the method
 * returns.
 */
using System;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using System.Globalization;

namespace UpdatePlcInfo
{
  public class DriverAccessor
  {
    private static readonly string DRIVER_ASSEMBLY_NAME = "EditDriver.dll";

    /// <summary>
    /// Set true only after the manager instance was created and Initialize returned; Enabled
    /// exposes it.
    /// </summary>
    private bool _isOk;
    private string _protocolDir;
    private IDriverManager _drvMgr;
    /// <summary>
    /// True while slot 1 holds a driver for which CreateDriver returned 0. It stops a second Create
    /// and keeps GetProperty and Release away from an empty slot.
    /// </summary>
    private bool _isCreated;
    private Logger _logger;
    /// <summary>
    /// The caller thread's UI culture at construction; each public method puts it back on the
    /// thread before returning.
    /// </summary>
    private CultureInfo _defCulture;
    private CultureInfo _useCulture;

    /// <summary>
    /// The CultureInfo constructor throws for a name it does not know, before the thread culture is
    /// touched. Load and instantiation failures are logged, not thrown, and leave Enabled false.
    /// </summary>
    public DriverAccessor( string lang, Logger logger, string protocolDir )
    {
      _logger = logger;
      _defCulture = Thread.CurrentThread.CurrentUICulture;
      _useCulture = new CultureInfo( lang );
      // The requested culture stays in effect while the assembly loads and the manager is created
      // and initialized, so the error texts logged below come out in that language.
      Thread.CurrentThread.CurrentUICulture = _useCulture;

      _protocolDir = protocolDir;
      string fileName = Path.Combine( protocolDir, DRIVER_ASSEMBLY_NAME );

      // EditDriver.dllをロードする
      Assembly asm;
      try
      {
        asm = Assembly.LoadFrom( fileName );
      }
      catch( Exception e )
      {
        _logger.Put( string.Format(
          UpdatePlcInfo.Resources.ConstValue.ErrorTextAssemblyLoad, fileName ) );
        _logger.Put( e.Message );
        Thread.CurrentThread.CurrentUICulture = _defCulture;
        return;
      }

      if( asm != null )
      {
        // 型を取得
        Type typ = asm.GetType( "BradeVel.BaseClasses.EditDriver.DriverManager" );

        // A missing DriverManager type falls through with nothing logged, _drvMgr null and Enabled
        // false.
        if( typ != null )
        {
          try
          {
            // インスタンスを作成する
            _drvMgr = Activator.CreateInstance( typ ) as IDriverManager;
          }
          catch( Exception e )
          {
            Console.WriteLine( UpdatePlcInfo.Resources.ConstValue.ErrorTextCreateInstance );
            _logger.Put( UpdatePlcInfo.Resources.ConstValue.ErrorTextCreateInstance );
            _logger.Put( e.Message );
            Thread.CurrentThread.CurrentUICulture = _defCulture;
            return;
          }

          // protocol.infの場所を求める。
          string protocolPath = Directory.GetParent( protocolDir + "\\dummy" ).FullName;
          _drvMgr.Initialize( protocolPath );
          _isOk = true;
        }
      }
      Thread.CurrentThread.CurrentUICulture = _defCulture;
    }


    public bool Enabled
    {
      get { return _isOk; }
    }

    /// <summary>
    /// Only shuts the manager down; call Release first if a driver is open.
    /// </summary>
    public void Terminate()
    {
      if( _drvMgr != null )
      {
        _drvMgr.Terminate();
      }
      Thread.CurrentThread.CurrentUICulture = _defCulture;
    }

    /// <summary>
    /// Returns the manager's code, where 0 means the driver is open. Returns 1 when there is no
    /// manager, a driver is already open, no subfolder named dllName exists under the protocol
    /// folder, or CreateDriver throws.
    /// </summary>
    public uint Create( string dllName )
    {
      Thread.CurrentThread.CurrentUICulture = _useCulture;
      if( _drvMgr != null && !_isCreated )
      {
        string path = string.Format( "{0}\\{1}", _protocolDir, dllName );

        if( Directory.Exists( path ) )
        {
          try
          {
            // Slot 1 is the only slot this class uses; the driver name is passed upper-cased.
            uint ret = _drvMgr.CreateDriver( 1, dllName.ToUpper() );
            // A nonzero code is returned as is and leaves _isCreated false, so GetProperty returns
            // null.
            if( ret == 0 )
            {
              _isCreated = true;
            }
            Thread.CurrentThread.CurrentUICulture = _defCulture;
            return ret;
          }
          catch
          {
            _isCreated = false;
            Thread.CurrentThread.CurrentUICulture = _defCulture;
            return 1;
          }
        }
      }
      _isCreated = false;
      Thread.CurrentThread.CurrentUICulture = _defCulture;
      return 1;
    }

    /// <summary>
    /// Does nothing but restore the culture when no driver is open, so repeated calls are harmless.
    /// </summary>
    public void Release()
    {
      if( ( _drvMgr != null && _isCreated ) )
      {
        _drvMgr.ReleaseDriver( 1 );
        _isCreated = false;
      }
      Thread.CurrentThread.CurrentUICulture = _defCulture;
    }

    /// <summary>
    /// Returns null unless Create succeeded. Keys the driver lacks come back as empty strings
    /// through GetIndexer.
    /// </summary>
    public Property GetProperty( string lang )
    {
      Thread.CurrentThread.CurrentUICulture = _useCulture;
      if( _drvMgr != null && _isCreated )
      {
        Property prop = new Property();

        prop.Name = GetIndexer( "name" );
        prop.DllName = GetIndexer( "dllname" );
        try
        {
          // An empty or non-numeric id makes uint.Parse throw; the message is logged and PLCID
          // becomes 0.
          prop.PLCID = uint.Parse( GetIndexer( "id" ) );
        }
        catch( Exception e )
        {
          _logger.Put( e.Message );
          prop.PLCID = 0;
        }
        prop.MakerName = GetIndexer( "makername" );
        prop.VenderName = GetIndexer( "vendername" );
        prop.Version = GetIndexer( "version" );
        prop.RunTimeVersion = GetIndexer( "runtimeversion" );
        prop.AttestationKey = GetIndexer( "attestationkey" );
        prop.StringMode = GetIndexer( "stringmode" );
        prop.DeviceItemSize = GetIndexer( "deviceitemsize" );
        prop.SystemDeviceInfo = GetIndexer( "systemdeviceinfo" );

        // Each connection type the driver lists becomes its number as text, and unlisted types
        // become "0". For example, a driver listing only "tcp" with 2 gives PortTCP "2" and the
        // other four ports "0". Key lookup is case-sensitive.
        Hashtable h = GetConnectList();
        prop.PortSIO = ( h.Contains( "sio" ) ? (uint)h["sio"] : (uint)0 ).ToString();
        prop.PortUDP = ( h.Contains( "udp" ) ? (uint)h["udp"] : (uint)0 ).ToString();
        prop.PortTCP = ( h.Contains( "tcp" ) ? (uint)h["tcp"] : (uint)0 ).ToString();
        prop.PortGMU = ( h.Contains( "gmu" ) ? (uint)h["gmu"] : (uint)0 ).ToString();
        prop.PortUSB = ( h.Contains( "usb" ) ? (uint)h["usb"] : (uint)0 ).ToString();

        prop.IsSoftPlcType = Util.StrToBool(
          GetIndexer( "@bool@issoftplctype" ),
          prop.IsSoftPlcType );
        // A missing or non-numeric Platform value falls back to 1.
        try
        {
          string s = GetIndexer( "Platform" );
          prop.HmiPlatform = ushort.Parse( s );
        }
        catch
        {
          prop.HmiPlatform = 1;
        }
        Thread.CurrentThread.CurrentUICulture = _defCulture;
        return prop;
      }

      Thread.CurrentThread.CurrentUICulture = _defCulture;
      return null;
    }

    /// <summary>
    /// Reads the value for key from slot 1 as text; a null value becomes "".
    /// </summary>
    private string GetIndexer( string key )
    {
      string indexer = "";
      Object obj = _drvMgr[1, key];
      if( obj != null )
      {
        indexer = obj.ToString();
      }
      return indexer;
    }

    /// <summary>
    /// Maps each connection-type name to its number. A failed count call yields an empty table, and
    /// indexes whose enumeration fails are skipped. A repeated name would make Hashtable.Add throw.
    /// </summary>
    private Hashtable GetConnectList()
    {
      Hashtable ht = new Hashtable();
      uint cntuint = 0;
      uint ret = _drvMgr.EnumConnectTypeCount( 1, out cntuint );
      if( ret == 0 )
      {
        for( uint ui = 0; ui < cntuint; ui++ )
        {
          string s = "";
          uint uiPort = 0;
          uint result = _drvMgr.EnumConnectType( 1, ui, out s, out uiPort );
          if( result == 0 )
          {
            ht.Add( s, uiPort );
          }
        }
      }
      return ht;
    }

  }  //  public class DriverAccessor
}
