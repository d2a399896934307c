/*
 * Holds the fixed identity a driver reports: a type ID, a maker name, a config-file flag and a
 * six-character maker code, all validated once in the constructor. The two computed properties cut
 * the maker code at fixed positions and parse the pieces as numbers, returning -1 instead of
 * throwing when a piece does not parse.
 */
using System;

namespace BradeVel.IODriver.Library
{
    /// <summary>
    /// IOドライバを識別するために必要な情報を提供します。
    /// </summary>
    public sealed class IODriverIdentity
    {
        /// <summary>
        /// IODriverIdentityインスタンスを初期化します。
        /// </summary>
        /// <param name="typeID">IOタイプ識別子。</param>
        /// <param name="makerName">IO製造メーカー名。</param>
        /// <param name="useConfig">ドライバが設定ファイルを使用するかどうか。</param>
        /// <param name="makerCode">6桁の製造メーカーコード。</param>
        public IODriverIdentity(byte typeID, string makerName, bool useConfig, string makerCode)
        {
            // Both limits are checked before any field is set, so a name over 32 characters or a
            // code whose length is not exactly 6 produces no instance; an empty name passes.
            if (makerName.Length > 32) { throw new ArgumentException("A maker name is too long.", "makerName"); }
            if (makerCode.Length != 6) { throw new ArgumentException("Invalid MakerCode.", "makerCode"); }
            this.TypeID = typeID;
            this.MakerName = makerName;
            this.UseConfig = useConfig;
            this.MakerCode = makerCode;
        }

        /// <summary>
        /// IOタイプ識別子を取得します。
        /// </summary>
        public readonly byte TypeID;

        /// <summary>
        /// IO製造メーカー名を取得します。（最大３２文字／縮小表記などは使わないでください）
        /// </summary>
        public readonly string MakerName;

        /// <summary>
        /// ドライバが設定ファイルを使用するかどうかを取得します。
        /// </summary>
        public readonly bool UseConfig;

        /// <summary>
        /// 6桁の製造メーカーコードを取得します。
        /// </summary>
        public readonly string MakerCode;

        /// <summary>
        /// 6桁の製造メーカーコードの国・地域識別コードを取得します。
        /// 取得できない場合は -1 が返却されます。
        /// </summary>
        public int MakerCodeCountry
        {
            get
            {
                if (this.MakerCode.Length != 6)
                {
                    return -1;
                }
                try
                {
                    // Takes the second and third characters, so the code "A12345" gives "12" and
                    // returns 12; the first character is not read here.
                    string countryCode = this.MakerCode.Substring(1, 2);
                    return byte.Parse(countryCode);
                }
                catch
                {
                    // Any parse failure, such as a letter in those two positions, becomes -1
                    // instead of an exception.
                    return -1;
                }
            }
        }

        /// <summary>
        /// 6桁の製造メーカーコードの企業識別コードを取得します。
        /// 取得できない場合は -1 が返却されます。
        /// </summary>
        public int MakerCodeCore
        {
            get
            {
                if (this.MakerCode.Length != 6)
                {
                    return -1;
                }
                try
                {
                    // Takes the last three characters, so "A12345" gives "345" and returns 345;
                    // three digits keep the result between 0 and 999.
                    string coreCode = this.MakerCode.Substring(3, 3);
                    return (int)uint.Parse(coreCode);
                }
                catch
                {
                    return -1;
                }
            }
        }
    }
}
