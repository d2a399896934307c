namespace BradeVel.IODriver.Library
{
    /// <summary>
    /// IOタイプ識別に関するユーティリティメソッドを提供します。
    /// </summary>
    public sealed class IOTypeUtils
    {
        /// <summary>
        /// 指定された eIoVarType が直接アドレスかどうかを返します。
        /// </summary>
        /// <param name="vartype">対象とする eIoVarType オブジェクト。</param>
        /// <returns>直接アドレスならば true、そうでなければ false。</returns>
        public static bool IsAddress(eIoVarType vartype)
        {
            return ((vartype & eIoVarType.MaskType) == eIoVarType.Unknown);
        }

        /// <summary>
        /// 指定された eIoVarType が変数の定義かどうかを返します。
        /// </summary>
        /// <param name="vartype">対象とする eIoVarType オブジェクト。</param>
        /// <returns>変数の定義ならば true、そうでなければ false。</returns>
        public static bool IsVariable(eIoVarType vartype)
        {
            return (0 != (vartype & eIoVarType.MaskType));
        }

        /// <summary>
        /// 指定された eIoVarType が構造体かどうかを返します。
        /// </summary>
        /// <param name="vartype">対象とする eIoVarType オブジェクト。</param>
        /// <returns>構造体ならば true、そうでなければ false。</returns>
        public static bool IsStructure(eIoVarType vartype)
        {
            return ((vartype & eIoVarType.MaskAttribute) == eIoVarType.AttrStruct);
        }

        /// <summary>
        /// CheckError メソッドにおいて、個別の種類チェックを行っても良い種類かどうかを返します。
        /// </summary>
        /// <param name="iotype">入出力の種類。</param>
        /// <returns>種類チェック不要ならば false、そうでなければ true。</returns>
        public static bool IsSimpleIOAssigned(eIoInOutType iotype)
        {
            switch (iotype)
            {
                case eIoInOutType.In:
                case eIoInOutType.Out:
                    return true;
                default:
                    return false;
            }
        }
    }
}
