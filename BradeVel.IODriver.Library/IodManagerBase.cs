/*
 * Defines the base class every IO driver derives from, together with the static code that loads a
 * driver. The static methods load a driver DLL, find its IodManager type from the file name, and
 * then either call named public static methods by reflection or create an instance. An instance
 * answers tree questions through abstract members keyed by level and chain of data, and reaches
 * back out through four events. The two enums encode each terminal's direction and value type as
 * bit fields.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BradeVel.IODriver.Library
{
    /// <summary>
    /// 入出力タイプの種類を示します。
    /// </summary>
    [Flags]
    public enum eIoInOutType : int
    {
        None = 0x00,
        In = 0x01,
        Out = 0x02,
        /// <summary>
        /// InOut equals In | Out, so IsSimpleIOAssigned, which accepts only In and Out, rejects
        /// InOut as well as None.
        /// </summary>
        InOut = 0x03,
    }
    /// <summary>
    /// 入出力ノードが示す変数型を示します。
    /// </summary>
    [Flags]
    public enum eIoVarType : int
    {
        /// <summary>
        /// The low byte holds a type number and the next byte an attribute: Real is 0x3002, meaning
        /// attribute 0x3000 (float) and type 2, while the address forms have type 0. Attributes are
        /// whole values, not separate bits: AttrBit | AttrWord equals AttrFloat, so compare the
        /// masked attribute for equality.
        /// </summary>
        MaskAttribute = 0x0000ff00,
        MaskType = 0x000000ff,
        AttrBit = 0x00001000,
        AttrWord = 0x00002000,
        AttrFloat = 0x00003000,
        AttrText = 0x00004000,
        AttrStruct = 0x00008000,

        Unknown = 0x00000000,
        BitAddress = AttrBit | Unknown,
        WordAddress = AttrWord | Unknown,
        FloatAddress = AttrFloat | Unknown,
        Bit = AttrBit | 0x00000001,
        Int = AttrWord | 0x00000001,
        Float = AttrFloat | 0x00000001,
        Real = AttrFloat | 0x00000002,
        Text = AttrText | 0x00000001,
        Timer = AttrStruct | 0x00000001,
        Counter = AttrStruct | 0x00000002,
        Date = AttrStruct | 0x00000003,
        Time = AttrStruct | 0x00000004,
        PID = AttrStruct | 0x00000005,
    }

    #region Delegate Definition
    public delegate IOTreeNode NeedToGetIOTree(int drvid);

    public delegate bool NeedToUpdateNode(int drvid, int level, IONodeData[] chainOfData, IONodeData data, bool recursive, bool sort);

    public delegate bool NeedToDeleteNode(int drvid, int level, IONodeData[] chainOfData);

    public delegate bool NeedToUpdateConfigFilename();
    #endregion

    public abstract class IodManagerBase
    {
        public const int UNASSIGNED_VARID = 65535;
        public static bool CheckDriver(string filename)
        {
            Type type = GetIodManagerType(filename);
            // The driver type must declare a public static parameterless _CheckDriver that returns
            // bool; the file name is passed as the exception's parameter name.
            MethodInfo method = type.GetMethod("_CheckDriver", BindingFlags.Static | BindingFlags.Public, System.Type.DefaultBinder, new System.Type[0], null);
            if (method == null) { throw new ArgumentException("A necessary method is not defined. (_CheckDriver)", filename); }
            return (bool)method.Invoke(null, new object[0]);
        }
        public static string GetDriverName(string filename, CultureInfo ci)
        {
            Type type = GetIodManagerType(filename);
            MethodInfo method = type.GetMethod("_GetDriverName", BindingFlags.Static | BindingFlags.Public, System.Type.DefaultBinder, new System.Type[] { typeof(CultureInfo) }, null);
            if (method == null) { throw new ArgumentException("A necessary method is not defined. (_GetDriverName)", filename); }
            // The result is converted with as, so a method that returns a non-string yields null
            // instead of an exception.
            return method.Invoke(null, new object[] { ci }) as string;
        }
        public static IODriverIdentity GetDriverIdentity(string filename)
        {
            Type type = GetIodManagerType(filename);
            MethodInfo method = type.GetMethod("_GetDriverIdentity", BindingFlags.Static | BindingFlags.Public, System.Type.DefaultBinder, new System.Type[0], null);
            if (method == null) { throw new ArgumentException("A necessary method is not defined. (_GetDriverIdentity)", filename); }
            return (IODriverIdentity)method.Invoke(null, null);
        }
        public static IODriverInstructionInfo[] GetInstructionInfo(string filename, CultureInfo ci)
        {
            Type type = GetIodManagerType(filename);
            // Unlike the other lookups, this name has no leading underscore; the method must take
            // a CultureInfo and return IODriverInstructionInfo[].
            MethodInfo method = type.GetMethod("GetInstructionInfo", BindingFlags.Static | BindingFlags.Public, System.Type.DefaultBinder, new Type[] { typeof(CultureInfo) }, null);
            if (method == null) { throw new ArgumentException("A necessary method is not defined. (GetInstructionInfo)", filename); }
            return (IODriverInstructionInfo[])method.Invoke(null, new object[] { ci });
        }

        public static IodManagerBase Load(string filename)
        {
            Type type = GetIodManagerType(filename);
            // Needs a public parameterless constructor on the driver type; if that type does not
            // derive from IodManagerBase, the as cast returns null.
            return Activator.CreateInstance(type) as IodManagerBase;
        }
        private static Type GetIodManagerType(string filename)
        {
            if (!File.Exists(filename)) { throw new FileNotFoundException("A driver file is not found.", filename); }
            Assembly assembly = Assembly.LoadFrom(filename);
            if (assembly == null) { throw new ArgumentException("An appointed file is not assembly DLL.", filename); }
            // The namespace comes from the file name, lowered with a fixed culture, so "FooIo.dll"
            // must contain a type named "fooio.IodManager"; the type lookup is case-sensitive, and
            // every static helper repeats this load.
            string asm_name = Path.GetFileNameWithoutExtension(filename).ToLower(new CultureInfo("en-US"));
            Type type = assembly.GetType(string.Format("{0}.IodManager", asm_name));
            if (type == null) { throw new ArgumentException("The class which is necessary for an appointed assembly is not defined.", filename); }
            return type;
        }

        /// <summary>
        /// Handlers attached here serve the four wrapper methods below, each taking the same
        /// arguments as its wrapper.
        /// </summary>
        public event NeedToGetIOTree OnNeedToGetIOTree;
        public event NeedToUpdateNode OnNeedToUpdateNode;
        public event NeedToDeleteNode OnNeedToDeleteNode;
        public event NeedToUpdateConfigFilename OnNeedToUpdateConfigFilename;

        public IOTreeNode NeedToGetIOTree(int drvid)
        {
            if (this.OnNeedToGetIOTree == null)
            {
                // With no handler attached, the wrappers return null or false instead of throwing;
                // with several handlers, the last one's return value becomes the result.
                return null;
            }
            return this.OnNeedToGetIOTree(drvid);
        }
        public bool NeedToUpdateNode(int drvid, int level, IONodeData[] chainOfData, IONodeData data, bool recursive, bool sort)
        {
            if (this.OnNeedToUpdateNode == null)
            {
                return false;
            }
            return this.OnNeedToUpdateNode(drvid, level, chainOfData, data, recursive, sort);
        }
        public bool NeedToDeleteNode(int drvid, int level, IONodeData[] chainOfData)
        {
            if (this.OnNeedToDeleteNode == null)
            {
                return false;
            }
            return this.OnNeedToDeleteNode(drvid, level, chainOfData);
        }
        public bool NeedToUpdateConfigFilename()
        {
            if (this.OnNeedToUpdateConfigFilename == null)
            {
                return false;
            }
            return this.OnNeedToUpdateConfigFilename();
        }

        public abstract string GetDriverName(CultureInfo ci);

        public abstract IODriverIdentity GetDriverIdentity();

        public abstract int LevelCount { get; }

        public abstract int GetChildrenCount(int level, IONodeData[] chainOfData);

        public abstract IONodeData CreateNodeData(int level, int index);

        public abstract IONodeData CreateNodeData(int level, int index, byte[] bytes);

        public abstract bool SetDefaultToNode(int level, IONodeData[] chainOfData, int index);

        public abstract bool ShowDriverSetup(Control parentControl, IOTreeNode rootNode);

        public abstract void Reload(int drvid);

        public abstract bool Clear();

        public string GetCaption(int level, IONodeData[] chainOfData)
        {
            // Shorthand that asks for the UI caption; a print caption needs the three-argument
            // overload with CaptionType.Print.
            return this.GetCaption(level, chainOfData, CaptionType.UI);
        }

        public abstract string GetCaption(int level, IONodeData[] chainOfData, CaptionType type);

        public abstract string GetIECAddress(int level, IONodeData[] chainOfData);

        public abstract Image GetImage(int level, IONodeData[] chainOfData);

        public abstract bool GetTerminalType(int level, IONodeData[] chainOfData, out eIoVarType vartype, out eIoInOutType iotype);

        public abstract string GetLevelName(int level);

        public abstract int CheckError(int level, IONodeData[] chainOfData, eIoVarType vartype, eIoInOutType iotype, int numberOfArrayElements);

        public abstract string GetErrorString(int errorid, CultureInfo ci);

        public virtual string ConfigFilename
        {
            // The virtual members from here down have neutral defaults: no config file name or
            // data, SetConfigData reporting failure, and model changes reporting success, so a
            // driver overrides only what it supports.
            get { return null; }
            set { }
        }

        public virtual byte[] GetConfigData()
        {
            return null;
        }

        public virtual bool SetConfigData(byte[] data)
        {
            return false;
        }

        public virtual void Validate()
        {
        }

        public virtual void CancelEditing()
        {
        }

        public virtual bool SetModel(int baseboardID)
        {
            return true;
        }

        public virtual bool CanChangeModel(int baseboardID, IONodeData rootNode, IWin32Window owner, CultureInfo ci)
        {
            return true;
        }

        public virtual bool ChangeModel(int baseboardID, IONodeData oldRootNode, out IONodeData newRootNode)
        {
            // The default reports success but returns a null newRootNode, so callers must handle
            // null.
            newRootNode = null;
            return true;
        }

        public virtual void DisposeDriver()
        {
        }

        public abstract DialogResult AboutDialog(IWin32Window owner);

        /// <summary>
        /// Protected, so instances come only from derived drivers, which Load creates by
        /// reflection.
        /// </summary>
        protected IodManagerBase()
        {
        }
        public enum CaptionType
        {
            UI, Print
        }
    }
}
