/*
 * Describes one driver-specific extended instruction and rejects out-of-range values in the
 * constructor, so every instance keeps the limits set by the constants. The checks run in a fixed
 * order: name length, name pattern, source counts, destination counts, then ID. The first check
 * that fails throws an ArgumentException whose message names that parameter. The description is
 * stored without any check, and no field changes after construction.
 */
using System;
using System.Text.RegularExpressions;

namespace BradeVel.IODriver.Library
{
    /// <summary>
    /// IOドライバ拡張命令の情報を表現します。
    /// </summary>
    public class IODriverInstructionInfo
    {
        /// <summary>
        /// Used as an inclusive upper bound, so valid instruction IDs run from 0 to 255.
        /// </summary>
        public const int MAX_INST_COUNT = 255;
        public const int MAX_NAME_LENGTH = 4;
        public const int MAX_S_OPE = 10;        // 最大指定数は１０
        public const int MAX_S_OPE_VISIBLE = 3; // 画面には必ず３つ表示
        public const int MAX_D_OPE = 5;         // 最大指定数は５
        public const int MAX_D_OPE_VISIBLE = 2; // 画面には必ず２つ表示

        /// <summary>
        /// A name must start with an uppercase ASCII letter or an underscore and continue with
        /// uppercase letters, digits or underscores; "AB_1" passes, "1AB" fails the pattern and
        /// "ABCDE" fails on length.
        /// </summary>
        public readonly System.Text.RegularExpressions.Regex REGEX_NAME = new System.Text.RegularExpressions.Regex(@"^[A-Z_][A-Z_0-9]*$");

        /// <summary>
        /// 拡張命令の４文字以内の名前。
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// 拡張命令の説明文。
        /// </summary>
        public readonly string Description;

        /// <summary>
        /// ソースオペランドの数。
        /// </summary>
        public readonly int SrcOpeCount;

        /// <summary>
        /// ソースオペランドのうち、画面表示に使う数。
        /// </summary>
        public readonly int SrcOpeVisibleCount;

        /// <summary>
        /// 書込先オペランドの数。
        /// </summary>
        public readonly int DestOpeCount;

        /// <summary>
        /// 書込先オペランドのうち、画面表示に使う数。
        /// </summary>
        public readonly int DestOpeVisibleCount;

        /// <summary>
        /// ドライバ固有の拡張命令ID。
        /// </summary>
        public readonly int InstructionID;

        /// <summary>
        /// IODriverInstructionInfo インスタンスを初期化します。
        /// </summary>
        /// <param name="name">拡張命令の名前。４文字以内の文字列で無ければなりません。</param>
        /// <param name="description">拡張命令の説明文。</param>
        /// <param name="srcOpeCount">ソースオペランドの数。１０以下の整数でなくてはなりません。</param>
        /// <param name="srcOpeVisibleCount">ソースオペランドのうち、画面表示に使う数。３以下で srcOpeCount を超えない整数でなくてはなりません。</param>
        /// <param name="destOpeCount">書込先オペランドの数。５以下の整数でなくてはなりません。</param>
        /// <param name="destOpeVisibleCount">書込先オペランドのうち、画面表示に使う数。２以下で destOpeCount を超えない整数でなくてはなりません。</param>
        /// <param name="instructionID">ドライバ固有の拡張命令ID。２５５以下の整数でなくてはなりません。</param>
        public IODriverInstructionInfo(string name, string description, int srcOpeCount, int srcOpeVisibleCount, int destOpeCount, int destOpeVisibleCount, int instructionID)
        {
            // name
            if (name.Length <= 0 || MAX_NAME_LENGTH < name.Length)
            {
                throw new ArgumentException("name (length)");
            }
            // The pattern is tested only after the length, so an empty or overlong name always
            // reports "name (length)".
            if (!this.REGEX_NAME.IsMatch(name))
            {
                throw new ArgumentException("name (pattern)");
            }
            this.Name = name;

            // description
            this.Description = description;

            // src_ope_n
            if (srcOpeCount < 0 || MAX_S_OPE < srcOpeCount)
            {
                throw new ArgumentException("srcOpeCount");
            }
            this.SrcOpeCount = srcOpeCount;

            // src_ope_v
            if (srcOpeVisibleCount < 0 || MAX_S_OPE_VISIBLE < srcOpeVisibleCount || srcOpeCount < srcOpeVisibleCount)
            {
                // A visible count must fit both the display cap and the real count: srcOpeCount 2
                // with srcOpeVisibleCount 3 throws here, even though 3 is within the cap.
                throw new ArgumentException("srcOpeVisibleCount");
            }
            this.SrcOpeVisibleCount = srcOpeVisibleCount;

            // dest_ope_n
            if (destOpeCount < 0 || MAX_D_OPE < destOpeCount)
            {
                throw new ArgumentException("destOpeCount");
            }
            this.DestOpeCount = destOpeCount;

            // dest_ope_v
            if (destOpeVisibleCount < 0 || MAX_D_OPE_VISIBLE < destOpeVisibleCount || destOpeCount < destOpeVisibleCount)
            {
                // The same rule applies to destinations: destOpeCount 1 with destOpeVisibleCount 2
                // fails, while 0 and 0 is accepted, so an instruction may have no destination
                // operands.
                throw new ArgumentException("destOpeVisibleCount");
            }
            this.DestOpeVisibleCount = destOpeVisibleCount;

            // instruction_id
            if (instructionID < 0 || MAX_INST_COUNT < instructionID)
            {
                throw new ArgumentException("instructionID");
            }
            this.InstructionID = instructionID;
        }
    }
}
