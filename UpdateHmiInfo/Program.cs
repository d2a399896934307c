using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Tests")]

namespace UpdateHmiInfo
{
    internal static class Program
    {
        /// <summary>
        /// Runs the form's steps and shows its log window unless the run is silent.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            UpdateHmiInfo frm = new UpdateHmiInfo();
            int iRet = Run(frm, args);
            if (!frm.Silent_Flg)
            {
                Application.Run(frm);
            }
            return iRet;
        }

        /// <summary>
        /// -segmentation splits HmiInfo.xml; otherwise the steps run in the order the form needs
        /// and stop at the first failure. The Targets folder is removed afterwards, and the log
        /// file is written in debug runs (-d or -segmentation).
        /// </summary>
        /// <returns>0:正常　1:異常</returns>
        internal static int Run(UpdateHmiInfo frm, string[] args)
        {
            bool blRet = true;
            if (frm.HmiSegmentationOpChk(args))
            {
                frm.HmiSegmentation();
            }
            else
            {
                blRet = frm.HmiOptionChk(args) && frm.HmiMakePath() && frm.HmiTargetsFolderChk()
                        && frm.HmiFileRename() && frm.HmiMakeFile();
                frm.HmiDelTargetsFolder();
            }
            if (frm.Debug_Flg)
            {
                frm.HmiPutLog();
            }
            return blRet ? 0 : 1;
        }
    }
}
