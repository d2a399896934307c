/*
 * Abstract payload of one IO tree node: derived types convert it to and from bytes, clone it and
 * expose an ID. Index holds its position, which IOTreeNode matches when it follows a chain of
 * data.
 */
using System;

namespace BradeVel.IODriver.Library
{
    public abstract class IONodeData
    {
        public IONodeData(int index)
        {
            this.index = index;
        }
        public IONodeData(int index, byte[] bytes)
        {
            // The abstract FromBytes is called from the base constructor, so the override runs
            // before the derived constructor's body, and index stays -1 unless the override
            // assigns it.
            this.FromBytes(index, bytes);
        }
        protected int index = -1;

        public abstract IONodeData Clone();
        protected abstract void FromBytes(int index, byte[] bytes);
        public abstract byte[] GetBytes();

        /// <summary>
        /// ツリー上の段数
        /// </summary>
        public abstract int Level { get;}
        /// <summary>
        /// このインデックスで次の子ノードのために変数IDを渡すかどうか
        /// </summary>
        public virtual int VarID
        {
            get { throw new System.Exception("変数IDを設定できるノードではありません。"); }
            set { throw new System.Exception("変数IDを設定できるノードではありません。"); }
        }
        public virtual bool IsUseVarID
        {
            get { return false; }
        }
        public virtual int DevOffset
        {
            get { return 0; }
            set { }
        }
        public virtual int BitNo
        {
            get { return 0; }
            set { }
        }
        public abstract int ID { get; set; }
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
