// Example of an IO-configuration host: finds, identifies and loads an IO driver plug-in through
// IodManagerBase, builds and walks its IO tree with IOTreeNode, and lets the driver edit the tree.
// Usage: IODriverHost.exe [driver file] (default: IODriverStub.dll beside this program)
using System;
using System.Globalization;
using System.IO;
using BradeVel.IODriver.Library;

static class Program
{
    /// <summary>
    /// Only Reload receives this id; the callbacks below ignore the drvid they are handed.
    /// </summary>
    const int DrvId = 1;

    static int Main(string[] args)
    {
        string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IODriverStub.dll");
        // Driver names and instruction texts are requested in en-US.
        CultureInfo ci = CultureInfo.GetCultureInfo("en-US");
        // Returns 1 before any identity is read or the driver is loaded.
        if (!IodManagerBase.CheckDriver(file)) { Console.WriteLine("not an IO driver: " + file); return 1; }
        IODriverIdentity id = IodManagerBase.GetDriverIdentity(file);
        Console.WriteLine("driver {0}: type {1}, maker {2} ({3}, country {4}, core {5}), config file {6}",
            IodManagerBase.GetDriverName(file, ci), id.TypeID, id.MakerName, id.MakerCode, id.MakerCodeCountry, id.MakerCodeCore, id.UseConfig);
        foreach (IODriverInstructionInfo ii in IodManagerBase.GetInstructionInfo(file, ci))
            Console.WriteLine("instruction {0} #{1}: {2} (src {3}/{4}, dest {5}/{6})", ii.Name, ii.InstructionID, ii.Description,
                ii.SrcOpeVisibleCount, ii.SrcOpeCount, ii.DestOpeVisibleCount, ii.DestOpeCount);

        IodManagerBase drv = IodManagerBase.Load(file);
        // The root holds data for level 0, index 0. AddChildren then builds the whole tree from
        // the driver's child counts.
        IOTreeNode root = new IOTreeNode(null) { Data = drv.CreateNodeData(0, 0) };
        AddChildren(drv, root);
        // Every request gets the same root object, so later changes to the tree show in what the
        // driver reads.
        drv.OnNeedToGetIOTree += drvid => root;
        // Returns false when no node matches the chain. For a recursive update, the node's subtree
        // is thrown away and rebuilt from the driver's current counts.
        drv.OnNeedToUpdateNode += (drvid, level, chain, data, recursive, sort) =>
        {
            IOTreeNode node = IOTreeNode.Find(root, chain);
            if (node == null) return false;
            node.Data = data;
            if (recursive) { node.Children = null; AddChildren(drv, node); }
            return true;
        };
        drv.OnNeedToDeleteNode += (drvid, level, chain) =>
        {
            IOTreeNode node = IOTreeNode.Find(root, chain);
            return node != null && node.Parent.RemoveChild(node.Data.ID);
        };
        drv.OnNeedToUpdateConfigFilename += () => false; // no config file: its identity says UseConfig false
        Walk(drv, root);

        // The chain is the root's data, then level 1 index 1, then level 2 index 5. That path is
        // printed as 0/1/5.
        IOTreeNode found = IOTreeNode.Find(root, new[] { root.Data, drv.CreateNodeData(1, 1), drv.CreateNodeData(2, 5) });
        Console.WriteLine("found by chain 0/1/5: {0} at {1}", drv.GetCaption(found.Level, found.ChainOfData), drv.GetIECAddress(found.Level, found.ChainOfData));

        Console.WriteLine("config 3 (AO2), 0 (DI8); reload:");
        // The config is set before Reload so that the reload sees it. The tree is walked again
        // afterwards, and it differs only through what the driver did via the callbacks.
        drv.SetConfigData(new byte[] { 3, 0 });
        drv.Reload(DrvId);
        Walk(drv, root);
        return 0;
    }

    /// <summary>
    /// Recursion stops once a child's level would reach LevelCount. With LevelCount 3, nodes at
    /// levels 0 and 1 get children and level-2 nodes stay leaves. Each child's index is
    /// ChildTags.Length, read before it is added.
    /// </summary>
    static void AddChildren(IodManagerBase drv, IOTreeNode node)
    {
        if (node.Level + 1 >= drv.LevelCount) return;
        for (int i = drv.GetChildrenCount(node.Level, node.ChainOfData); i > 0; i--)
        {
            IOTreeNode child = new IOTreeNode(node) { Data = drv.CreateNodeData(node.Level + 1, node.ChildTags.Length) };
            node.AddChild(child);
            AddChildren(drv, child);
        }
    }

    /// <summary>
    /// Indents two spaces per level. The IEC address and types are added only when GetTerminalType
    /// reports a terminal. A null Children list counts as empty.
    /// </summary>
    static void Walk(IodManagerBase drv, IOTreeNode node)
    {
        IONodeData[] chain = node.ChainOfData;
        string line = string.Format("{0}{1} {2}: {3}", new string(' ', node.Level * 2), drv.GetLevelName(node.Level), node.Data.Index, drv.GetCaption(node.Level, chain));
        if (drv.GetTerminalType(node.Level, chain, out eIoVarType vt, out eIoInOutType io))
            line += string.Format(" {0} {1} {2}", drv.GetIECAddress(node.Level, chain), vt, io);
        Console.WriteLine(line);
        foreach (IOTreeNode child in node.Children ?? new IOTreeNode[0]) Walk(drv, child);
    }
}
