/*
 * Supplies the install folder, read from the machine-wide registry, and a process-wide application
 * state. GetStartUpPath caches the registry value in a static field. An empty result is not
 * cached, so a missing key or value is looked up again on every call. The state starts as Starting
 * and changes only through SetApplicationState.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using EasyCalcDialog.DLw;

namespace EasyCalcDialog.Define
{
    /// <summary>
    /// Summary description for APSTApplicationInfo.
    /// </summary>
    public class APSTApplicationInfo
	{
		#region APPLICATION STARTUP PATH
		// WIN32アクセス・メソッド等
		public const string sRegKeyTargetDir   = @"SOFTWARE\Peltetro\Pro-Server EX\Environment";
		public const string sRegNameTargetDir  = @"Dir";	//<AppPath>レジストリ名

		public static string GetStartUpPath()
		{
			// The empty string serves both as the start value and as the not-found result.
			if(app_start_up_path =="")
			{
				app_start_up_path = GetRegValue(sRegKeyTargetDir, sRegNameTargetDir);
			}
			return app_start_up_path;
		}
		private static string app_start_up_path="";
		private static string GetRegValue(string key, string name)
		{
			if(name!="")
			{
				// Opened read-only under HKEY_LOCAL_MACHINE; a missing key gives "".
				RegistryKey rKey = Registry.LocalMachine.OpenSubKey(key);

				if( rKey != null )
				{
					try
					{
						// パス＞ターゲットのレジストリ値
						if( rKey.GetValue(name) == null )
						{
							
							return "";
						}
						// Any exception, including a value that is not a string, yields "", and
						// the key is closed in finally.
						return (string)rKey.GetValue(name);
					}
					catch
					{
						return "";
					}
					finally
					{
						rKey.Close();
					}
				}
			}
			return "";
		}
		#endregion
		
        #region アプリケーションステート追加
        //アプリケーション状態
        //Starting:
        //   Operation リソース確保。
        //Operation オペレート中
        //Quitting アプリケーション終了
        //   Operation リソース解放
		private static ApplicationState m_app_state = ApplicationState.Starting;

		public static ApplicationState GetApplicationState()
		{
			return m_app_state;
		}
			
		public static void SetApplicationState(ApplicationState new_state)
		{
			m_app_state = new_state;
		}

		public static bool IsAppOperation()
		{
			// True only in the Operation state.
			if(ApplicationState.Operation == GetApplicationState())
			{
				return true;
			}
			return false;
		}
        #endregion
	}
}
