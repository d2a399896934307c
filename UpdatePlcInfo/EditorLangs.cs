/*
 * Builds the list of editor language codes: "en" first, then each neutral culture name known to
 * .NET that has a same-named subfolder beside the executable.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace UpdatePlcInfo
{
	public class EditorLangs
	{
		private const string ENGLISH_LANG_CODE = "en";
		private const string CHINESE_LANG_CODE = "zh";

		private ArrayList _langList;

		public EditorLangs()
		{
			_langList = new ArrayList();

			// Resource の都合上 英語は固定？
			_langList.Add( ENGLISH_LANG_CODE );
			ArrayList subdirList = GetExistLanguageFolders( Application.StartupPath );
			foreach ( string name in subdirList )
			{
				_langList.Add( name );
			}
		}

		/// <summary>
		/// Returns the stored list itself, not a copy, so changes made by callers persist.
		/// </summary>
		public ArrayList EditorLangList
		{
			get
			{
				return _langList;
			}
		}

        /// <summary>
        /// 実行ファイルのあるフォルダー内にあるリソースファイルのあるフォルダ一覧を返す
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
		private ArrayList GetExistLanguageFolders(string dir)
		{
			ArrayList list = new ArrayList();

			CultureInfo[] cultures = CultureInfo.GetCultures( CultureTypes.AllCultures );
			foreach ( CultureInfo culture in cultures )
			{
				// Only neutral cultures are tested, so a folder named for a specific culture such
				// as "ja-JP" is not picked up; the empty-named invariant culture is excluded.
				if (culture.IsNeutralCulture &&
					culture.Name != null && culture.Name.Length > 0 )
				{
					string name = culture.Name;
					// "en" is skipped because the constructor always adds it first, which keeps it
					// unique at the head of the list.
					if ( !name.Equals( ENGLISH_LANG_CODE ) )
					{
						string path = string.Format( "{0}\\{1}", dir, name);
						if ( Directory.Exists( path ) && !list.Contains( name ) )
						{
							list.Add( name );
						}
					}
				}
			}

			return list;

		}

	}
}
