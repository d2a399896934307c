// Stand-in for an IO driver plug-in (outside code) of the kind IodManagerBase loads: the loader looks
// for "<lower-cased file name>.IodManager", here iodriverstub.IodManager in IODriverStub.dll.
// It drives a small IO unit: slots holding modules from its catalogue, one config byte (the module
// kind) per slot; each module gives its channels as terminals. Only what the host example and the
// tests reach does work; the rest says it is not supported.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BradeVel.IODriver.Library;

namespace iodriverstub
{
    public class IodManager : IodManagerBase
    {
        sealed class Module
        {
            public readonly string Name; public readonly int Channels; public readonly eIoVarType VarType; public readonly eIoInOutType IoType;
            public Module(string name, int channels, eIoVarType varType, eIoInOutType ioType) { Name = name; Channels = channels; VarType = varType; IoType = ioType; }
        }
        static readonly Module[] Catalogue =
        {
            new Module("DI8", 8, eIoVarType.Bit, eIoInOutType.In),
            new Module("DO8", 8, eIoVarType.Bit, eIoInOutType.Out),
            new Module("AI4", 4, eIoVarType.Int, eIoInOutType.In),
            new Module("AO2", 2, eIoVarType.Int, eIoInOutType.Out),
        };
        static readonly string[] LevelNames = { "Unit", "Slot", "Channel" };

        public sealed class NodeData : IONodeData
        {
            int level, id, module;
            public NodeData(int level, int index, int module) : base(index) { this.level = level; this.id = index; this.module = module; }
            public NodeData(int index, byte[] bytes) : base(index, bytes) { }
            public override IONodeData Clone() { return new NodeData(level, index, module) { id = id }; }
            protected override void FromBytes(int index, byte[] bytes) { this.index = index; level = bytes[0]; id = bytes[1]; module = bytes[2]; }
            public override byte[] GetBytes() { return new byte[] { (byte)level, (byte)id, (byte)module }; }
            public override int Level { get { return level; } }
            public override int ID { get { return id; } set { id = value; } }
            /// <summary>Module kind (catalogue index) of a slot node.</summary>
            public int Module { get { return module; } }
        }

        byte[] slots = { 0, 1, 2 };

        public static bool _CheckDriver() { return true; }
        public static string _GetDriverName(CultureInfo ci) { return ci.TwoLetterISOLanguageName == "ja" ? "スタンドインIOドライバ" : "Stand-in IO driver"; }
        public static IODriverIdentity _GetDriverIdentity() { return new IODriverIdentity(0x21, "Stand-in IO maker", false, "081042"); }
        public static IODriverInstructionInfo[] GetInstructionInfo(CultureInfo ci)
        {
            return new[]
            {
                new IODriverInstructionInfo("RDMK", "Read the module kind of a slot", 1, 1, 1, 1, 1),
                new IODriverInstructionInfo("RDCH", "Read the channels of a slot", 2, 2, 1, 1, 2),
            };
        }

        public override string GetDriverName(CultureInfo ci) { return _GetDriverName(ci); }
        public override IODriverIdentity GetDriverIdentity() { return _GetDriverIdentity(); }
        public override int LevelCount { get { return LevelNames.Length; } }
        public override string GetLevelName(int level) { return LevelNames[level]; }

        public override int GetChildrenCount(int level, IONodeData[] chainOfData)
        {
            return level == 0 ? slots.Length : Catalogue[((NodeData)chainOfData[1]).Module].Channels;
        }
        public override IONodeData CreateNodeData(int level, int index) { return new NodeData(level, index, level == 1 ? slots[index] : 0); }
        public override IONodeData CreateNodeData(int level, int index, byte[] bytes) { return new NodeData(index, bytes); }

        public override string GetCaption(int level, IONodeData[] chainOfData, CaptionType type)
        {
            if (level == 0) return "IO unit";
            Module m = Catalogue[((NodeData)chainOfData[1]).Module];
            return level == 1 ? m.Name : string.Format("{0} ch {1}", m.Name, chainOfData[2].Index);
        }
        public override string GetIECAddress(int level, IONodeData[] chainOfData)
        {
            if (level != 2) return null;
            Module m = Catalogue[((NodeData)chainOfData[1]).Module];
            return string.Format("%{0}{1}{2}.{3}", m.IoType == eIoInOutType.In ? "I" : "Q", m.VarType == eIoVarType.Bit ? "X" : "W", chainOfData[1].Index, chainOfData[2].Index);
        }
        public override bool GetTerminalType(int level, IONodeData[] chainOfData, out eIoVarType vartype, out eIoInOutType iotype)
        {
            vartype = eIoVarType.Unknown; iotype = eIoInOutType.None;
            if (level != 2) return false;
            Module m = Catalogue[((NodeData)chainOfData[1]).Module];
            vartype = m.VarType; iotype = m.IoType;
            return true;
        }

        public override bool SetConfigData(byte[] data) { slots = (byte[])data.Clone(); return true; }

        /// <summary>Brings the host's tree to the config: slots past it are deleted, slots holding another module updated.</summary>
        public override void Reload(int drvid)
        {
            IOTreeNode root = NeedToGetIOTree(drvid);
            if (root == null || root.Children == null) return;
            foreach (IOTreeNode slot in root.Children)
            {
                int i = slot.Data.Index;
                if (i >= slots.Length) NeedToDeleteNode(drvid, 1, slot.ChainOfData);
                else if (((NodeData)slot.Data).Module != slots[i]) NeedToUpdateNode(drvid, 1, slot.ChainOfData, CreateNodeData(1, i), true, false);
            }
        }

        public override bool SetDefaultToNode(int level, IONodeData[] chainOfData, int index) { throw new NotSupportedException(); }
        public override bool ShowDriverSetup(Control parentControl, IOTreeNode rootNode) { throw new NotSupportedException(); }
        public override bool Clear() { throw new NotSupportedException(); }
        public override Image GetImage(int level, IONodeData[] chainOfData) { return null; }
        public override int CheckError(int level, IONodeData[] chainOfData, eIoVarType vartype, eIoInOutType iotype, int numberOfArrayElements) { throw new NotSupportedException(); }
        public override string GetErrorString(int errorid, CultureInfo ci) { throw new NotSupportedException(); }
        public override DialogResult AboutDialog(IWin32Window owner) { throw new NotSupportedException(); }
    }
}
