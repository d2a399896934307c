/*
 * Loads the IODriverStub.dll driver placed beside the tests through IodManagerBase's static entry
 * points. It reads the driver's name, identity and instruction list, and checks that files which
 * are not drivers are refused. The tree test grows the host's IOTreeNode tree from the driver's
 * level and child counts. It then answers the driver's OnNeedTo events so that Reload rebuilds
 * parts of that tree, and last edits the tree by hand.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using BradeVel.IODriver.Library;
using Xunit;

namespace Tests.IODriver
{
	public class IodManagerBaseTests
	{
		static readonly string Driver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IODriverStub.dll");
		/// <summary>
		/// Names and captions are asked for in en-US.
		/// </summary>
		static readonly CultureInfo En = CultureInfo.GetCultureInfo("en-US");

		[Fact]
		public void FindsAndIdentifiesADriverFileAndRefusesOthers()
		{
			Assert.True(IodManagerBase.CheckDriver(Driver));
			Assert.Equal("Stand-in IO driver", IodManagerBase.GetDriverName(Driver, En));
			IODriverIdentity id = IodManagerBase.GetDriverIdentity(Driver);
			// Maker code 081042 splits into 81 and 42.
			Assert.Equal(new object[] { (byte)0x21, "081042", 81, 42, false }, new object[] { id.TypeID, id.MakerCode, id.MakerCodeCountry, id.MakerCodeCore, id.UseConfig });

			string text = Path.GetTempFileName();
			File.WriteAllText(text, "not an assembly");
			// A text file fails to load as an assembly image.
			try { Assert.Throws<BadImageFormatException>(() => IodManagerBase.CheckDriver(text)); }
			finally { File.Delete(text); }
			// an assembly without "<file name>.IodManager", and no file at all
			Assert.Throws<ArgumentException>(() => IodManagerBase.CheckDriver(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BradeVel.IODriver.Library.dll")));
			Assert.Throws<FileNotFoundException>(() => IodManagerBase.GetDriverIdentity(Driver + ".missing"));
		}

		[Fact]
		public void ReadsTheInstructionListAndRefusesANameOutsideTheRules()
		{
			IODriverInstructionInfo[] list = IodManagerBase.GetInstructionInfo(Driver, En);
			// Instructions come back in the driver's order, each with its ID.
			Assert.Equal(new[] { "RDMK#1", "RDCH#2" }, list.Select(i => i.Name + "#" + i.InstructionID));
			Assert.Throws<ArgumentException>(() => new IODriverInstructionInfo("rdmk", "lower case", 1, 1, 1, 1, 3));
		}

		[Fact]
		public void LoadsAndWalksAndEditsItsTree()
		{
			IodManagerBase drv = IodManagerBase.Load(Driver);
			var root = new IOTreeNode(null) { Data = drv.CreateNodeData(0, 0) };
			Grow(drv, root);
			// One root, three slots, and twenty channels across them.
			Assert.Equal(new[] { 1, 3, 20 }, Enumerable.Range(0, drv.LevelCount).Select(l => IOTreeNode.GetSiblings(root, l).Length));

			// The chain is matched by index: slot 2, then channel 3.
			IOTreeNode ch = IOTreeNode.Find(root, new[] { root.Data, drv.CreateNodeData(1, 2), drv.CreateNodeData(2, 3) });
			Assert.Equal(new object[] { 2, "Channel", "AI4 ch 3", "%IW2.3" }, new object[] { ch.Level, drv.GetLevelName(ch.Level), drv.GetCaption(ch.Level, ch.ChainOfData), drv.GetIECAddress(ch.Level, ch.ChainOfData) });
			Assert.True(drv.GetTerminalType(ch.Level, ch.ChainOfData, out eIoVarType vt, out eIoInOutType io));
			Assert.Equal((eIoVarType.Int, eIoInOutType.In), (vt, io));
			// A slot at level 1 has no terminal type.
			Assert.False(drv.GetTerminalType(1, ch.Parent.ChainOfData, out vt, out io));

			// the driver edits the host's tree through the events: slot 0 now holds an AO2, slots past 2 go
			drv.OnNeedToGetIOTree += id => root;
			// Swaps the node's data, drops its children and grows them again from the driver's new
			// counts; without clearing Children, Grow would append a second set and index into the
			// old one.
			drv.OnNeedToUpdateNode += (id, level, chain, data, recursive, sort) =>
			{
				IOTreeNode n = IOTreeNode.Find(root, chain);
				n.Data = data;
				n.Children = null;
				Grow(drv, n);
				return true;
			};
			// chain[level] is the node's own data, so the node is removed by its ID from its
			// parent.
			drv.OnNeedToDeleteNode += (id, level, chain) => IOTreeNode.Find(root, chain).Parent.RemoveChild(chain[level].ID);
			// The configuration is set before Reload, which raises the events above.
			drv.SetConfigData(new byte[] { 3, 1 });
			drv.Reload(7);
			Assert.Equal(new[] { "AO2", "DO8" }, root.Children.Select(n => drv.GetCaption(1, n.ChainOfData)));
			Assert.Equal(10, IOTreeNode.GetSiblings(root, 2).Length);

			// and the host edits it by hand
			IOTreeNode slot = root.FindChild(1);
			Assert.True(slot.RemoveChild(0));
			Assert.False(slot.RemoveChild(0));
			slot.AddChild(new IOTreeNode(slot) { Data = drv.CreateNodeData(2, 0), Tag = 5 });
			Assert.Same(slot.Children[7], IOTreeNode.Find(root, 5));
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 5 }, slot.ChildTags);
		}

		static void Grow(IodManagerBase drv, IOTreeNode node)
		{
			// Stops at the last level; each child is appended and grown at once, so Children[i] is
			// the node just added, which holds only while the node started with no children.
			for (int i = 0; node.Level + 1 < drv.LevelCount && i < drv.GetChildrenCount(node.Level, node.ChainOfData); i++)
			{
				node.AddChild(new IOTreeNode(node) { Data = drv.CreateNodeData(node.Level + 1, i) });
				Grow(drv, node.Children[i]);
			}
		}
	}
}
