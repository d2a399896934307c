/*
 * Gathers the string keys, bracketed section tags, format templates and bit values that the editor
 * and drivers share. None of it holds logic, so the literal values are the contract. Changing a
 * string or a bit changes what each side compares against.
 */
namespace BradeVel.BaseClasses.EditDriver
{
    public partial class Def
    {
        public const string EDIT_PROP_NAME = "name";
        public const string EDIT_PROP_DLLNAME = "dllname";
        public const string EDIT_PROP_ID = "id";
        public const string EDIT_PROP_MAKERNAME = "makername";
        public const string EDIT_PROP_VENDERNAME = "vendername";
        public const string EDIT_PROP_VERSION = "version";
        public const string EDIT_PROP_RUNTIMEVERSION = "runtimeversion";
        public const string EDIT_PROP_ATTESTATIONKEY = "attestationkey";
        public const string EDIT_PROP_STRINGMODE = "stringmode";
        public const string EDIT_PROP_DEVICEITEMSIZE = "deviceitemsize";
        public const string EDIT_PROP_SYSTEMDEVICEINFO = "systemdeviceinfo";
        public const string EDIT_PROP_PLATFORM = "Platform";
        public const string EDIT_PROP_SELECTEDPLATFORM = "SelectedPlatform";

        /// <summary>
        /// Byte flags on separate bits, so they can be combined with bitwise OR: 0x01 | 0x02 gives
        /// 0x03, with both flags set.
        /// </summary>
        public const byte SYSTEDEVINFO_LINKDEVICE = 0x01;
        public const byte SYSTEDEVINFO_SYSTEMREADAREA = 0x02;

        /// <summary>
        /// Composite format templates: string.Format(EDIT_PROP_NODE_ENTORY, EDIT_NODE_MODEL) yields
        /// "[node],model", which pairs a section tag with one of the item names below.
        /// </summary>
        public const string EDIT_PROP_DRIVER_ENTORY = "[driver],{0}";
        public const string EDIT_PROP_NODE_ENTORY = "[node],{0}";
        public const string EDIT_PROP_SIO_ENTORY = "[sio],{0}";
        public const string EDIT_PROP_LAN_ENTORY = "[lan],{0}";
        public const string EDIT_PROP_GMU_ENTORY = "[gmu],{0}";
        public const string EDIT_PROP_USB_ENTORY = "[usb],{0}";
        public const string EDIT_PROP_ADP_ENTORY = "[adp],{0}";
        /// <summary>
        /// Item names repeat across sections: timeout, retry and txwait appear under both sio and
        /// lan. Only the section prefix tells them apart.
        /// </summary>
        public const string EDIT_NODE_NAME = "name";
        public const string EDIT_NODE_INFO = "info";
        public const string EDIT_NODE_PORT = "port";
        public const string EDIT_NODE_MODEL = "model";
        public const string EDIT_SIO_SIOTYPE = "siotype";
        public const string EDIT_SIO_SPEED = "speed";
        public const string EDIT_SIO_LENGTH = "length";
        public const string EDIT_SIO_PARITY = "parity";
        public const string EDIT_SIO_STOP = "stop";
        public const string EDIT_SIO_FLOW = "flow";
        public const string EDIT_SIO_TIMEOUT = "timeout";
        public const string EDIT_SIO_RETRY = "retry";
        public const string EDIT_SIO_TXWAIT = "txwait";
        public const string EDIT_SIO_STATION = "station";
        public const string EDIT_LAN_PORTTYPE = "porttype";
        public const string EDIT_LAN_LANTYPE = "lantype";
        public const string EDIT_LAN_TIMEOUT = "timeout";
        public const string EDIT_LAN_RETRY = "retry";
        public const string EDIT_LAN_TXWAIT = "txwait";
        public const string EDIT_LAN_MYPORT = "myport";

        /// <summary>
        /// Joins a prefix and an item with a comma, as the entry templates do, but the prefix has
        /// no brackets.
        /// </summary>
        public const string EDIT_PROP_DEV_MODEL = "dev,model";
        public const string EDIT_PROP_DEV_ADDRESS = "dev,address";
        /// <summary>
        /// Each bracketed tag is the part of the matching entry template before the comma, so
        /// "[node],x" starts with EDIT_PROP_SECTION_NODE.
        /// </summary>
        public const string EDIT_PROP_SECTION_DRIVER = "[driver]";
        public const string EDIT_PROP_SECTION_NODE = "[node]";
        public const string EDIT_PROP_SECTION_SIO = "[sio]";
        public const string EDIT_PROP_SECTION_LAN = "[lan]";
        public const string EDIT_PROP_SECTION_GMU = "[gmu]";
        public const string EDIT_PROP_SECTION_USB = "[usb]";
        public const string EDIT_PROP_SECTION_ADP = "[adp]";

        public const string EDIT_PROP_SUBSECTION_SUMMARY = "summary";
        /// <summary>
        /// Each summary header is its section name with "," and EDIT_PROP_SUBSECTION_SUMMARY placed
        /// inside the brackets.
        /// </summary>
        public const string EDIT_PROP_SECTION_DRIVER_S = "[driver,summary]";
        public const string EDIT_PROP_SECTION_NODE_S = "[node,summary]";
        public const string EDIT_PROP_SECTION_SIO_S = "[sio,summary]";
        public const string EDIT_PROP_SECTION_LAN_S = "[lan,summary]";
        public const string EDIT_PROP_SECTION_GMU_S = "[gmu,summary]";
        public const string EDIT_PROP_SECTION_USB_S = "[usb,summary]";
        public const string EDIT_PROP_SECTION_ADP_S = "[adp,summary]";

        /// <summary>
        /// Group names. The port and machine groups each come in five variants, one per section
        /// kind: sio, lan, gmu, usb and adp.
        /// </summary>
        public const string EDIT_GP_ALL = "all";
        public const string EDIT_GP_GUIPORTSIO = "guiportsio";
        public const string EDIT_GP_GUIPORTLAN = "guiportlan";
        public const string EDIT_GP_GUIPORTGMU = "guiportgmu";
        public const string EDIT_GP_GUIPORTUSB = "guiportusb";
        public const string EDIT_GP_GUIPORTADP = "guiportadp";
        public const string EDIT_GP_GUIMACHINESIO = "guimachinesio";
        public const string EDIT_GP_GUIMACHINELAN = "guimachinelan";
        public const string EDIT_GP_GUIMACHINEGMU = "guimachinegmu";
        public const string EDIT_GP_GUIMACHINEUSB = "guimachineusb";
        public const string EDIT_GP_GUIMACHINEADP = "guimachineadp";
        public const string EDIT_GP_GUISYSTEMDEVICE = "guidsystemdevice";
        public const string EDIT_GP_GUIBITDEVICE = "guibitdevice";
        public const string EDIT_GP_GUIWORDDEVICE = "guiworddevice";
        public const string EDIT_GP_GUISTRUCTUREDEVICE = "guistructuredevice";
        public const string EDIT_GP_MODEL = "model";

        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C = "@bool@enablers232c";        // RS232C 信号線数選択
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C_RTS = "@bool@enablers232crts";      // RS232C RTS制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C_CTS = "@bool@enablers232ccts";      // RS232C CTS制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C_DTR = "@bool@enablers232cdtr";      // RS232C DTR制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C_DSR = "@bool@enablers232cdsr";      // RS232C DSR制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS232C_VCC = "@bool@enablers232cvcc";      // RS232C 電源供給

        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422 = "@bool@enablers422";     // RS422 信号線数選択
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422_RTS = "@bool@enablers422rts";      // RS422 RTS制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422_CTS = "@bool@enablers422cts";      // RS422 CTS制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422_DTR = "@bool@enablers422dtr";      // RS422 DTR制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422_DSR = "@bool@enablers422dsr";      // RS422 DSR制御
        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_RS422_VCC = "@bool@enablers422vcc";      // RS422 電源供給

        /// <summary>
        /// 有効/無効
        /// </summary>
        public const string EDIT_ENABLE_MPIDIRECT = "@bool@enablempidirect";   // MPIDirectPC

        /// <summary>
        /// Distinct bits 0x01 and 0x02. The connect type strings below likewise keep udp and tcp
        /// separate.
        /// </summary>
        public const byte EDIT_LAN_PORTTYPE_UDP = 0x01;
        public const byte EDIT_LAN_PORTTYPE_TCP = 0x02;

        /// <summary>
        /// Six connect type names. Sio, usb, gmu and adp each match a section tag, while udp and
        /// tcp have no section tag of their own.
        /// </summary>
        public const string EDIT_CONNECTTYPE_SIO = "sio";
        public const string EDIT_CONNECTTYPE_UDP = "udp";
        public const string EDIT_CONNECTTYPE_TCP = "tcp";
        public const string EDIT_CONNECTTYPE_USB = "usb";
        public const string EDIT_CONNECTTYPE_GMU = "gmu";
        public const string EDIT_CONNECTTYPE_ADP = "adp";

        /// <summary>
        /// @bool@issoftplctype
        /// </summary>
        public const string EDIT_PROP_ISSOFTPLCTYPE = "@bool@issoftplctype";  // ドライバにソフトPLCを無条件でサポートするハンドラがあるかどうか
        public const string EDIT_PROP_EXTFILEENTRY = "extfileentry";  // 拡張ファイルを使用している場合は "@bool@enableextfile" (ソフトPLCで使用)
        public const string EDIT_PROP_EXPANSION = "futureexpansion";  // bit0 => "{0}" 内部データに15ビット以下のタイムベースがあればセットする
        /// <summary>
        /// Bit-0 mask: (value &amp; EDIT_EXPANSION_TIMEBASE) != 0 tests it. For example, 0x5 &amp;
        /// 0x1 = 0x1 is set, and 0x4 &amp; 0x1 = 0 is not.
        /// </summary>
        public const uint EDIT_EXPANSION_TIMEBASE = 0x00000001;
        public const string EDIT_PROP_SUPPORTEXPANSION = "supportexpansion";
        public const string EDIT_PROP_DEVICEFEATURE = "devicefeature";  // bit0 => "1" カメラドライバ
        /// <summary>
        /// Same bit-0 test as the expansion mask, applied to the device feature value.
        /// </summary>
        public const uint EDIT_DEVICEFEATURE_CAMERADRIVER = 0x00000001;
        /// <summary>
        /// This key and ShareFolderPath, Platform and SelectedPlatform are the only mixed-case
        /// property keys, so case-sensitive lookups must match them exactly.
        /// </summary>
        public const string EDIT_PROP_MAXTAGDATASIZE = "MaxTagDataSize";
        public const string EDIT_PROP_SHAREFOLDERPATH = "ShareFolderPath"; //ドライバDLLへエディタ から"ShareフォルダのPath"（最後が\記号）を渡す
    }
}
