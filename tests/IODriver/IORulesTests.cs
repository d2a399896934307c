/*
 * Checks the IO driver library's rules without loading a driver. These cover which variable types
 * count as addresses, variables or structures, and the limits IODriverInstructionInfo and
 * IODriverIdentity enforce by throwing ArgumentException. They also cover how IOTreeNode works out
 * levels and finds nodes by position chain, by tag or by child ID. The tree test builds a small
 * tree by hand with its own minimal IONodeData.
 */
using System;
using BradeVel.IODriver.Library;
using Xunit;

namespace Tests.IODriver
{
	public class IORulesTests
	{
		[Fact]
		public void TypeUtilsTellAddressesVariablesStructuresAndSimpleIO()
		{
			Assert.True(IOTypeUtils.IsAddress(eIoVarType.WordAddress));
			Assert.False(IOTypeUtils.IsAddress(eIoVarType.Bit));
			Assert.True(IOTypeUtils.IsVariable(eIoVarType.Real));
			Assert.False(IOTypeUtils.IsVariable(eIoVarType.FloatAddress));
			Assert.True(IOTypeUtils.IsStructure(eIoVarType.PID));
			Assert.False(IOTypeUtils.IsStructure(eIoVarType.Text));
			Assert.True(IOTypeUtils.IsSimpleIOAssigned(eIoInOutType.Out));
			// Out is a simple assignment; InOut and None are not.
			Assert.False(IOTypeUtils.IsSimpleIOAssigned(eIoInOutType.InOut));
			Assert.False(IOTypeUtils.IsSimpleIOAssigned(eIoInOutType.None));
		}

		[Fact]
		public void InstructionInfoKeepsItsLimits()
		{
			// The largest values accepted: a four-character name, source count 10 with 3 visible,
			// destination 5 with 2 visible, and 255 for the last argument.
			var max = new IODriverInstructionInfo("_A9Z", "", 10, 3, 5, 2, 255);
			Assert.Equal((10, 3, 5, 2), (max.SrcOpeCount, max.SrcOpeVisibleCount, max.DestOpeCount, max.DestOpeVisibleCount));
			// Each breaks one limit: an empty or five-character name, source count 11, visible
			// over count, visible 4, destination count 6, destination visible over count, and 256
			// or -1.
			Action[] refused =
			{
				() => new IODriverInstructionInfo("", "", 0, 0, 0, 0, 0),
				() => new IODriverInstructionInfo("ABCDE", "", 0, 0, 0, 0, 0),
				() => new IODriverInstructionInfo("A", "", 11, 3, 0, 0, 0),
				() => new IODriverInstructionInfo("A", "", 2, 3, 0, 0, 0),
				() => new IODriverInstructionInfo("A", "", 10, 4, 0, 0, 0),
				() => new IODriverInstructionInfo("A", "", 0, 0, 6, 2, 0),
				() => new IODriverInstructionInfo("A", "", 0, 0, 1, 2, 0),
				() => new IODriverInstructionInfo("A", "", 0, 0, 0, 0, 256),
				() => new IODriverInstructionInfo("A", "", 0, 0, 0, 0, -1),
			};
			foreach (Action a in refused) Assert.Throws<ArgumentException>(a);
		}

		[Fact]
		public void IdentityChecksItsMakerAndSplitsTheMakerCode()
		{
			// The maker name may have 32 characters but not 33, and the maker code needs six
			// characters.
			Assert.Throws<ArgumentException>(() => new IODriverIdentity(1, new string('M', 33), false, "000000"));
			Assert.Throws<ArgumentException>(() => new IODriverIdentity(1, "M", false, "00000"));
			// A code that is not all digits gives -1 for both parts; 344007 splits after its first
			// character into 44 and 007, so 7.
			var id = new IODriverIdentity(1, new string('M', 32), true, "9x1-05");
			Assert.Equal((-1, -1), (id.MakerCodeCountry, id.MakerCodeCore));
			id = new IODriverIdentity(1, "M", true, "344007");
			Assert.Equal((44, 7), (id.MakerCodeCountry, id.MakerCodeCore));
		}

		[Fact]
		public void TreeNodesKeepLevelsAndFindBySiblingsChainAndTag()
		{
			// Data's first argument is the index Find matches along a chain, the second the ID
			// that FindChild and RemoveChild look up; Tag is what Find(root, int) and ChildTags
			// use.
			var root = new IOTreeNode(null) { Data = new Data(0, 10) };
			var a = new IOTreeNode(root) { Data = new Data(0, 11), Tag = 1 };
			var b = new IOTreeNode(root) { Data = new Data(1, 12), Tag = 2 };
			var b0 = new IOTreeNode(b) { Data = new Data(0, 13), Tag = 3 };
			root.AddChild(a); root.AddChild(b); b.AddChild(b0);

			// Level counts parents; Data.Level, always 0 here, plays no part.
			Assert.Equal(2, b0.Level);
			Assert.Equal(new[] { b0 }, IOTreeNode.GetSiblings(root, 2)); // a has no children
			Assert.Empty(IOTreeNode.GetSiblings(b0, 2));
			// Chain indices 0, 1, 0 lead to root, then b (index 1), then b0, and the IDs in the
			// chain are ignored; a missing index 2, a wrong root index and a path through
			// childless a all give null.
			Assert.Same(b0, IOTreeNode.Find(root, new IONodeData[] { new Data(0, 0), new Data(1, 0), new Data(0, 0) }));
			Assert.Null(IOTreeNode.Find(root, new IONodeData[] { new Data(0, 0), new Data(2, 0) }));
			Assert.Null(IOTreeNode.Find(root, new IONodeData[] { new Data(5, 0) }));
			Assert.Null(IOTreeNode.Find(root, new IONodeData[] { new Data(0, 0), new Data(0, 0), new Data(0, 0) }));
			Assert.Same(b0, IOTreeNode.Find(root, 3));
			Assert.Null(IOTreeNode.Find(root, 9));
			Assert.Equal(new[] { 1, 2 }, root.ChildTags);
			Assert.Empty(b0.ChildTags);
			// Root first, then each child before its own children.
			Assert.Equal(new[] { root, a, b, b0 }, root.DescendingNodes);
			// 13 is b0's ID, but FindChild and RemoveChild look only at direct children, and a
			// node is not its own child.
			Assert.Null(root.FindChild(13));
			Assert.False(root.RemoveChild(13));
			Assert.Null(b0.FindChild(13));
			Assert.False(b0.RemoveChild(13));
		}

		class Data : IONodeData
		{
			public Data(int index, int id) : base(index) { ID = id; }
			public override IONodeData Clone() { return new Data(index, ID); }
			protected override void FromBytes(int index, byte[] bytes) { }
			public override byte[] GetBytes() { return new byte[0]; }
			public override int Level { get { return 0; } }
			public override int ID { get; set; }
		}
	}
}
