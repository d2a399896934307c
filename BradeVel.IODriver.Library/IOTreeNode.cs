/*
 * Builds an IO connection tree in which each node holds an IONodeData, a parent link, a child
 * array and an integer tag. Level is worked out only when Parent is assigned. ChainOfData walks
 * the parent links to give the root-first data path, and the static Find matches that path against
 * node Index values. Each add or remove replaces the child array with a new one, and RemoveChild
 * and FindChild match children by Data.ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BradeVel.IODriver.Library
{
    /// <summary>
    /// IOノード接続要求を表現するツリー構造ノードオブジェクト
    /// </summary>
    public class IOTreeNode
    {
        private int level;
        /// <summary>
        /// ノードデータ
        /// </summary>
        private IONodeData data;
        /// <summary>
        /// 親ノード
        /// </summary>
        private IOTreeNode parent;
        /// <summary>
        /// 子ノード
        /// </summary>
        private IOTreeNode[] children;
        /// <summary>
        /// 特殊ノードを表現する値
        /// </summary>
        private int tag;

        /// <summary>
        /// 指定したツリー構造の指定した段対象ノードを取得します。
        /// </summary>
        /// <param name="root">ツリー構造のルートノード</param>
        /// <param name="level">段数。ルートノードは０</param>
        /// <returns>対象ノード配列</returns>
        public static IOTreeNode[] GetSiblings(IOTreeNode root, int level)
        {
            if (level == 0)
            {
                return new IOTreeNode[] { root };
            }
            else if (level == 1)
            {
                // Returns the live child array, which may be null; deeper levels build a fresh
                // array and treat a null here as empty.
                return root.children;
            }
            else
            {
                // For level 2 and deeper, the nodes one level up are gathered recursively and
                // their child arrays joined: if root has A (children a1, a2) and B (no children),
                // level 2 gives [a1, a2]. Level must not be negative, since the recursion stops
                // only at 0 or 1.
                ArrayList al = new ArrayList();
                foreach (IOTreeNode node in GetSiblings(root, level - 1) ?? new IOTreeNode[0])
                {
                    if (node.children != null)
                    {
                        al.AddRange(node.children);
                    }
                }
                return al.ToArray(typeof(IOTreeNode)) as IOTreeNode[];
            }
        }
        public static IOTreeNode Find(IOTreeNode root, IONodeData[] chainOfData)
        {
            return _Find(root, 0, chainOfData);
        }
        private static IOTreeNode _Find(IOTreeNode node, int level, IONodeData[] chainOfData)
        {
            // Check level:
            int cod_levels = chainOfData.Length;
            if (cod_levels <= level)
            {
                return null;
            }

            // Check ID:
            if (node.Data.Index == chainOfData[level].Index)
            {
                // Tree depth d is compared with chainOfData[d].Index: for indices [0, 2, 1] the
                // root needs Index 0, then a child with Index 2, whose child with Index 1 is
                // returned; siblings are tried in order until one branch succeeds, and an empty
                // chain gives null.
                if (cod_levels - 1 == level)
                {
                    return node;
                }
                else
                {
                    foreach (IOTreeNode child in node.children ?? new IOTreeNode[0])
                    {
                        IOTreeNode found = _Find(child, level + 1, chainOfData);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }

            // not found
            return null;
        }
        public static IOTreeNode Find(IOTreeNode root, int tag)
        {
            // DescendingNodes lists the root first, so with the default tag 0, Find(root, 0)
            // returns the root unless its tag was changed.
            foreach (IOTreeNode node in root.DescendingNodes)
            {
                if (node.Tag == tag)
                {
                    return node;
                }
            }
            return null;
        }

        public IOTreeNode(IOTreeNode parent)
        {
            this.Parent = parent;
        }
        public int Level
        {
            get { return level; }
        }
        public IONodeData Data
        {
            get { return data; }
            set { data = value; }
        }
        public IOTreeNode Parent
        {
            get { return parent; }
            // Level is fixed here from the new parent's level; descendants keep their old levels
            // if a subtree is later moved to a new parent.
            set { parent = value; this.level = (value != null) ? value.level + 1 : 0; }
        }
        public IOTreeNode[] Children
        {
            get { return children; }
            set { children = value; }
        }
        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public int[] ChildTags
        {
            get
            {
                if (children == null)
                {
                    return new int[0];
                }
                ArrayList tags = new ArrayList();
                foreach (IOTreeNode n in this.Children)
                {
                    tags.Add(n.Tag);
                }
                return tags.ToArray(typeof(int)) as int[];
            }
        }
        public IONodeData[] ChainOfData
        {
            get
            {
                ArrayList al = new ArrayList();
                IOTreeNode ion = this;
                do
                {
                    al.Add(ion.Data);
                    ion = ion.parent;
                } while (ion != null);
                // Data is collected from this node up to the root and then reversed, so element 0
                // is the root's data and there is one entry for each ancestor plus this node.
                al.Reverse();
                return al.ToArray(typeof(IONodeData)) as IONodeData[];
            }
        }
        public IOTreeNode[] DescendingNodes
        {
            get
            {
                ArrayList list = new ArrayList();
                list.Add(this);
                AddChildToList(list, this);
                return list.ToArray(typeof(IOTreeNode)) as IOTreeNode[];
            }
        }
        /// <summary>
        /// Appends all of a node's children before descending into each, giving root, A, B, then
        /// A's children, A's first child's children, and so on; the order is not strictly level by
        /// level.
        /// </summary>
        private void AddChildToList(ArrayList list, IOTreeNode node)
        {
            if (node.children == null)
            {
                return;
            }
            list.AddRange(node.children);
            foreach (IOTreeNode child in node.children)
            {
                AddChildToList(list, child);
            }
        }
        public void AddChild(IOTreeNode child)
        {
            // Copies into a new array, so arrays read earlier from Children stay unchanged; the
            // child's Parent is not set here, so construct the child with this node as parent for
            // Level and ChainOfData to match.
            ArrayList temp = (this.children != null) ? new ArrayList(this.children) : new ArrayList();
            temp.Add(child);
            this.children = temp.ToArray(typeof(IOTreeNode)) as IOTreeNode[];
        }
        public bool RemoveChild(int id)
        {
            if (this.children == null)
            {
                return false;
            }
            ArrayList children = new ArrayList();
            foreach (IOTreeNode child in this.children)
            {
                if (child.Data.ID != id)
                {
                    children.Add(child);
                }
            }
            // Every child whose Data.ID equals id is dropped, not just the first; removing the
            // last one leaves an empty array, not null.
            if (children.Count == this.children.Length)
            {
                return false;
            }
            else
            {
                this.children = children.ToArray(typeof(IOTreeNode)) as IOTreeNode[];
                return true;
            }
        }
        public IOTreeNode FindChild(int id)
        {
            if (this.children == null)
            {
                return null;
            }
            foreach (IOTreeNode node in this.children)
            {
                if (node.Data.ID == id)
                {
                    return node;
                }
            }
            return null;
        }
    }
}
