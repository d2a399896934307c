/*
 * Builds two lists from the wakeup parameters: protocol drivers to process, and requested names
 * whose folder is missing under the protocol directory. The names come from one of three sources:
 * a single driver name in direct mode, qualifying subfolders of the protocol directory in rebuild
 * mode, or a text file of names otherwise. The constructor does all the work, so both lists are
 * fixed once it returns. Missing folders and files are reported to the console and to the Logger
 * passed in.
 */
using System;
using System.IO;

namespace UpdatePlcInfo
{
	public class DriversInfo
	{
		private System.Collections.ArrayList _driverList;
		private Logger _logger;

		private System.Collections.ArrayList _nothingList;

		public DriversInfo( Logger logger, WakeupParam wp)
		{
			// 初期化
			_driverList = new System.Collections.ArrayList();

			_logger = logger;

			_nothingList = new System.Collections.ArrayList();

			// Rebuild takes precedence over direct mode: when both flags are set, the else branch
			// runs and the protocol directory is scanned instead.
			if ( wp.IsDirectMode && !wp.IsRebuild )
			{
				// A driver counts as present only if its folder exists, e.g. ProtocolDir "proto"
				// and DriverName "abc" give "proto\abc".
				string driverDir = String.Format( "{0}\\{1}", wp.ProtocolDir, wp.DriverName );
				// 存在するかどうか
				if ( !Directory.Exists( driverDir ) )
				{
					Console.WriteLine( Resources.ConstValue.ErrorTextDriverNotFound , wp.DriverName );
					_logger.Put( string.Format( Resources.ConstValue.ErrorTextDriverNotFound , wp.DriverName ) );
					_driverList.Clear();
					_nothingList.Add( wp.DriverName );
				}
				else
				{
					_driverList.Add( wp.DriverName );
				}
			}
			else
			{
				// ファイルから、ドライバー名の一覧を作る
				GetDriverNameFromFile( wp.ProtocolDir, wp.FileName, wp );
			}

		}

		public string[] Drivers
		{
			get
			{
				// Each read copies the ArrayList into a new string array, so callers cannot change
				// the stored list.
				return (string[])_driverList.ToArray( typeof(string) );
			}
		}

		public string[] NothingDriverList
		{
			get
			{
				return (string[])_nothingList.ToArray( typeof(string) );
			}
		}

		/// <summary>
		/// In rebuild mode an empty scan does not return early; it falls through to the
		/// file-not-found message at the end, which names fileName.
		/// </summary>
		private void GetDriverNameFromFile( string protocolDir, string fileName, WakeupParam wp )
		{
			if ( wp.IsRebuild )
			{
				// プロトコルディレクトリ内にあるフォルダ群をチェック
				_logger.Put( "### REBUILD MODE ###" );
				string[] protocolInfo = GetExistProtocolList( protocolDir );
				if ( protocolInfo.Length > 0 )
				{
					foreach ( string name in protocolInfo )
					{
						_driverList.Add( name );
					}

					return;
				}
			}
			else if ( File.Exists( fileName ) )
			{
				StreamReader sr = new StreamReader( fileName, System.Text.Encoding.Default );
				// Peek returns -1 at end of stream, so the loop reads one line per pass until
				// then; duplicate names are not merged and appear once per occurrence.
				while ( sr.Peek() > -1 )
				{
					string driverName = sr.ReadLine();
					// 空行は飛ばす
					if ( driverName.Length == 0 )
					{
						continue;
					}

					// ドライバーが作成されているかチェック
					string driverDir = String.Format( "{0}\\{1}", protocolDir, driverName );
					if ( !Directory.Exists( driverDir ) )
					{
						_logger.Put( string.Format( Resources.ConstValue.ErrorTextDriverNotFound , driverName ) );
						_nothingList.Add( driverName );
					}
					else
					{
						_driverList.Add( driverName );
					}
				}
				sr.Close();

				// This message appears only after a file was read and none of its names had a
				// folder, including a file with only blank lines.
				if ( _driverList.Count == 0 )
				{
					Console.WriteLine( Resources.ConstValue.EmptyAvailableDrivers, fileName );
					_logger.Put( string.Format( Resources.ConstValue.EmptyAvailableDrivers, fileName ) );
				}

				return;
			}

			// テキストファイルが見つからない場合
			Console.WriteLine( Resources.ConstValue.ErrorTextFileNotFound, fileName );
			_logger.Put( string.Format( Resources.ConstValue.ErrorTextFileNotFound, fileName ) );

		}

        /// <summary>
        /// protocolDir に見えているフォルダ内をチェック
        /// Rebuild mode のときに使われる
        /// dll が実際にあるかをチェック
        /// dllを生成するための定義ファイルがあるかもチェック
        /// </summary>
        /// <param name="protocolDir"></param>
        /// <returns></returns>
		private string[] GetExistProtocolList( string protocolDir )
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			string[] protocolDirs = Directory.GetDirectories( protocolDir );
            foreach ( string dir in protocolDirs )
			{
				string driverName = Path.GetFileName( dir );
				// [driverName] x
				// [driverName.w32]
				// [driverNameGUI.dll]
				// が存在するかどうかチェック
				string w32 = string.Format( "{0}\\{1}.w32", dir, driverName );
				// A subfolder qualifies only if it holds both files named after it, e.g. folder
				// "abc" needs "abc\abc.w32" and "abc\abcGUI.dll".
				string dll = string.Format( "{0}\\{1}GUI.dll", dir, driverName );
				if ( File.Exists( w32 ) && File.Exists( dll ) )
				{
					list.Add ( driverName );
				}
			}

			// Sorted with the default comparer, so rebuild mode processes drivers in name order
			// rather than directory enumeration order.
			list.Sort();
			return (string[])list.ToArray( typeof(string) );
		}

	}
}
