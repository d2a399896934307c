/*
 * Classifies node-type codes. Both tests apply RegularNodeTypeNumberEx first: seven listed values
 * are kept as they are, and any other value is reduced to its low four bits. IsAGP is true for six
 * of those values, and CanUseTag for a subset of four. InitTagDriver uses CanUseTag to decide
 * whether a driver's tag support bit is set.
 */
using EasyCalcDialog.UnManaged;
using EasyCalcDialog.Define;

namespace EasyCalcDialog.Data
{
    public class NodeTypeExUtl
    {
        public static NodeTypeNumberEx RegularNodeTypeNumberEx(NodeTypeNumberEx bNodeTypeNumberEx)
        {
            switch (bNodeTypeNumberEx)
            {
                case NodeTypeNumberEx.EX_ProServerEX:
                case NodeTypeNumberEx.EX_GP3000:
                case NodeTypeNumberEx.EX_PC_HMI:
                case NodeTypeNumberEx.EX_GP4000:
                case NodeTypeNumberEx.EX_ST6000:
                case NodeTypeNumberEx.EX_LT:
                case NodeTypeNumberEx.EX_SP5000:
                    return bNodeTypeNumberEx;
                default:
                    // Example: an unlisted value 0x23 becomes 0x03 and is then compared with the
                    // members.
                    return bNodeTypeNumberEx & NodeTypeNumberEx.TYPE_MASK;
            }
        }

        public static bool IsAGP(NodeTypeNumberEx bNodeTypeNumberEx)
        {
            switch (RegularNodeTypeNumberEx(bNodeTypeNumberEx))
            {
                case NodeTypeNumberEx.EX_GP3000:
                case NodeTypeNumberEx.EX_PC_HMI:
                case NodeTypeNumberEx.EX_GP4000:
                case NodeTypeNumberEx.EX_ST6000:
                case NodeTypeNumberEx.EX_LT:
                case NodeTypeNumberEx.EX_SP5000:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 特定の通信ドライバのプラットホーム識別子のみ拡張可能性フィールドを使い、
        /// 特定のプラットホーム識別子に対して元文書からのビット占有状況を変更する。
        /// これによりプラットホーム識別子の機能が変更されていることを示す。
        /// </summary>
        /// <param name="bNodeTypeNumberEx">プラットホーム識別子</param>
        /// <returns>タグプロフィルを使えればtrue</returns>
        public static bool CanUseTag(NodeTypeNumberEx bNodeTypeNumberEx)
        {
            // Because masking runs first, an unlisted code whose low four bits equal one of these
            // members' values also returns true.
            switch (RegularNodeTypeNumberEx(bNodeTypeNumberEx))
            {
                case NodeTypeNumberEx.EX_PC_HMI:
                case NodeTypeNumberEx.EX_GP4000:
                case NodeTypeNumberEx.EX_ST6000:
                case NodeTypeNumberEx.EX_SP5000:
                    return true;
            }
            return false;
        }
    }
}
