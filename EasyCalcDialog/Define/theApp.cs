/*
 * Process-wide holder for the main form, with a nested enable and disable switch. Each Disable
 * increments a counter and disables the form. Each Enable decrements it, and the form is enabled
 * again only when the counter reaches zero. For example, Disable, Disable, Enable leaves the form
 * disabled until one more Enable. The typed properties all cast the same stored form.
 */
using System;
using System.Windows.Forms;
using EasyCalcDialog.DLw;

namespace EasyCalcDialog.Define
{
	/// <summary>
	/// NPJ管理クラス
	/// </summary>
	public class theApp
	{
		#region MainFormの管理
		/// <summary>
		/// Assigned by the host. The counter methods skip the form while it is null, and the typed
		/// casts then return null.
		/// </summary>
		static System.Windows.Forms.Form m_MainForm;
		public static System.Windows.Forms.Form MainForm
		{
			get 
			{
				return m_MainForm;
			}
			set 
			{
				m_MainForm = value;
			}
		}
		#endregion
        
        /// <summary>
        /// メインフォームの操作により、モーダルダイアログのみ許可する。
        /// </summary>
        static int m_DisableCounter = 0;
        
        /// <summary>
        /// メインフォームの入力、モーダルを解除。
        /// </summary>
        public static void Enable()
        {
            // Never goes below zero, so an extra Enable has no effect.
            if (theApp.m_DisableCounter > 0)
                theApp.m_DisableCounter--;
            if (theApp.m_DisableCounter == 0 && theApp.m_MainForm != null)
            {
                try
                {
                    theApp.m_MainForm.Enabled = true;
                }
                catch (System.Exception)
                {

                }
            }
        }

        /// <summary>
        /// メインフォームの入力をモーダル禁止。
        /// </summary>
        public static void Disable()
        {
            theApp.m_DisableCounter ++;
            if (theApp.m_MainForm != null)
            {
                try
                {
                    // Exceptions from setting Enabled are swallowed after the counter has already
                    // changed.
                    theApp.m_MainForm.Enabled = false;
                }
                catch (System.Exception)
                {

                }
            }
        }


		public static SaveNPJFrame SaveMainForm
		{
			get
			{
				// A direct cast: if the stored form is of another type, this throws
				// InvalidCastException.
				return (SaveNPJFrame)m_MainForm;
			}
		}

		public static DeviceMonitorFrame DeviceMonitorForm
		{
			get
			{
				return (DeviceMonitorFrame)m_MainForm;
			}
		}

		public static OpenNPJFrame OpenMainForm
		{
			get
			{
				return (OpenNPJFrame)m_MainForm;
			}
		}            
	}

}
