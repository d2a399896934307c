using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices; 
using System.Threading;

namespace ProEasyDotNet
{
    public partial class ProEasy
    {
        #region Structure

        //*----------*
        //|Structure |
        //*----------*
        public class EasyObject
        {
            private Object m_obData;
            public EasyObject(Object in_Object)
            {
                m_obData = in_Object;
            }
            public EasyObject() 
            {
            }
            public void SetObject(Object in_Object)
            {
                m_obData = in_Object;
            }
            public Object GetObject()
            {
                return m_obData;
            }
            public System.String GetStringData() 
            {
                System.String sResult = null;

                try
                {
                    sResult = (System.String)m_obData;
                }
                catch (System.Exception ex) 
                {
                    sResult = null;
                }
                return sResult;
            }
            public System.Array GetArray()
            {
                System.Array arResult = null;

                try
                {
                    arResult = (System.Array)m_obData;
                }
                catch (System.Exception ex)
                {
                    arResult = null;
                }
                return arResult;
            }
        }
        //Structure : To represent saved-Contents / retrieved-Contents in a CF card
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)] //* C# default specification   struct 
        public struct EasyDirInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] bFileName;                       //Empty        : ?? 8+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] bExt;                            //Empty        : ??3+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] bDummy;                          //Dummy
            public UInt32 dwFileSize;                        //Size of file byte?
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] bFileTimeStamp;                  //Date and time         : ?? yyyy/mmddhh:mm:ss+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] bDummy2;                         //Dummy to make it pack for 4
        }
        //Structure : To represent saved-Contents / retrieved-Contents ( with folder specification) in a CF card
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)] //* C# default specification   struct 
        public struct EasyRecursiveDirInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] bFileName;                       //Empty        : ?? 8+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] bExt;                            //Empty        : ??3+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] bDummy;                          //Dummy
            public UInt32 dwFileSize;                        //Size of file byte?
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public byte[] bFileTimeStamp;                  //Date and time         : ?? yyyy/mmddhh:mm:ss+NULL
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 261)]
            public byte[] bFolderName;                     //Folder name        : 256+NULL+3Byte 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] bDummy2;                         //Dummy 
        }

        //Structure : Store the information of device symbol
        public struct SymbolInformation
        {
            //*----------------------------*
            //|"wAppKind"? "wDataCount"    |
            //*----------------------------*
            public Int16 m_wAppKind;
            // Display format(data type for display)?
            // Value:EASY_AppKind version0.35 i. e.
            public Int16 m_wDataCount;
            // Number of engineering units

            //*--------------------------*
            //|"dwSizeOf"                |  
            //*--------------------------*
            //Specify "-1"  When it is unregistered with the symbol site
            public Int32 m_dwSizeOf;
            // Storage size of unit [byte](display object size)

            //*---------------------------*
            //|Symbol name                |
            //*---------------------------*
            public String m_sSymbolName;
            // Symbol name

            //*---------------------------*
            //|Device name                |
            //*---------------------------*
            public String m_sDeviceAddress;
            // relative address/actual address
        }

        // For "EasyBackupDataReadEx"argument of api "iBackupDataType"
        public enum eEASY_BackupDataType : Int16
        {
            FILING = 1,            // Filing in the device 
            LOG = 2,            // Historical data 
            TREND = 3,            // Trend data on the analog 
            SAMPLING = 4,            // Data sampling 
            ALARMBLOCK1 = 5,            // Stock alarm histories of alarm block 1 

            ALARMBLOCK2 = 6,            // Stock alarm histories of alarm block 2 
            ALARMBLOCK3 = 7,            // Stock alarm histories of alarm block 3 
            ALARMBLOCK4 = 8,            // Stock alarm histories of alarm block 4 
            ALARMBLOCK5 = 9,            // Stock alarm histories of alarm block 5 
            ALARMBLOCK6 = 10,            // Stock alarm histories of alarm block 6 

            ALARMBLOCK7 = 11,            // Stock alarm histories of alarm block 7 
            ALARMBLOCK8 = 12,            // Stock alarm histories of alarm block 8 
            // since 01.00
            ALARMHISTRY = 6,            // AlarmHistory of alarm block 1 stock 
            ALARMLOG = 7,            // Alarm log of alarm block 2 stock 
            SAMPLING_With_Group = unchecked((Int16)0x8002), // Sampling data with a group 
        }

        // For "EasyBackupDataReadEx" argument of api, "iSaveMode"   
        public enum eEASY_BackupData_SaveMode : Int16
        {
            SaveMode_Rewrite = 0, // Overwrite saving 
            SaveMode_Append = 1, // Append saving 
        }

        // For argument of api "WriteDeviceVariant" , "wAppKind"
        public enum eEASY_AppKind : Int16
        {
            Default = 0,
            Group = unchecked((Int16)0x8000),
            SymbolSheet = unchecked((Int16)0x9000),

            Bit = 1,        // Bit 
            UnsignedWord = 3, // Unsigned 16-bit integer [dec] 
            SignedWord = 2, // Signed 16-bit integer 
            HexWord = 4,        // Hexadecimal 16-bit digit 
            BCDWord = 5,        // BCD 16-bit digit 

            SignedDWord = 6,    // Signed 32-bit integer 
            UnsignedDWord = 7,  // Unsigned 32-bit integer [dec] 
            HexDWord = 8,       // Hexadecimal 32-bit digit 
            BCDDWord = 9,       // BCD 32-bit digit 
            Float = 10,     // Single precision floating point 

            Real = 11,      // Double precision floating point 
            Str = 12,       // String 
            SignedByte = 13,    // Signed 8-bit integer 
            UnsignedByte = 14,  // Unsigned 8-bit integer [dec] 
            HexByte = 15,       // Hexadecimal 8 bit digit 

            BCDByte = 16,       // BCD 8 bit digit 
            TIME = 17,      // Time 
            TIME_OF_DAY = 18,   // Period 
            DATE = 19,      // Date 
            DATE_AND_TIME = 20, // Date / time 

            BOOL = 513,     // Boolean 
        }

        private enum eD_KIND : int 
        {
            D_BIT = 0, 
            D_INT8,         
            D_INT16, 
            D_INT32, 
            D_FLOAT, 
            
            D_DOUBLE, 
            D_STR, 
            D_VARIANT, 
            D_SYMBOL, 
            D_TIME, 
            
            D_TOD, 
            D_DATE, 
            D_DT, 
        }

        private enum eQueingStatus : byte 
        {
            InitialStatus =0,
            ReadQuing=1,
            AfterExecuted=2
        }

        private class QueuingTblCell
        {
            public eD_KIND DataKind;
            public int DataSize;
            public IntPtr DataPtr;
            public IntPtr GcHndl;
            public QueuingTblCell()
            {
                DataKind = 0;
                DataSize = 0;
                DataPtr = IntPtr.Zero;
                GcHndl = IntPtr.Zero;
            }
        }
        private class QueuingStatusCard
        {
            public eQueingStatus STATUS;
            public ArrayList CellArray;
            public QueuingStatusCard()
            {
                CellArray = null;
                STATUS = 0;
            }
        }
        #endregion
      
        #region Constant

        //CreateDevice? "hDevice" of the parameter of CloseDevice? When ("handle" is one to show ProDaveServer)you assign COMMON_HANDLE_NO to make PRODAVEAPI treat ProDaveServer as common it. 
        private static IntPtr COMMON_HANDLE_NO = new IntPtr(-1);

        #endregion // of Constant

        #region Member-Variable

        //Queue treatment  cardtablefunction(PRODAVEAPI)treat Queing.as it. not to fly free card.
        static Hashtable m_pQueuingTable;

        #endregion

        ///////////////////////////////////////////////////////////////////////////////////

        #region Override-Method
       
        //ProEasy Specification
        static ProEasy()
        {
            m_pQueuingTable = new Hashtable();
        }

        #endregion

        #region ProEasy.dll

        //Write a VARIANT to a device / to a symbol (ProEasy.dll takes the VARIANT by pointer)
        [DllImport("ProEasy.dll")]
        public static extern int WriteDeviceVariant(string sNodeName, string sDeviceName, [In, MarshalAs(UnmanagedType.Struct)] ref object pvData, Int16 wCount, Int16 wAppKind);

        [DllImport("ProEasy.dll")]
        public static extern int WriteSymbolVariant(string sNodeName, string sSymbolName, [In, MarshalAs(UnmanagedType.Struct)] ref object pvData);

        //Read backup data from a storage medium on a device into a local file
        [DllImport("ProEasy.dll")]
        public static extern int EasyBackupDataReadEx(string sSaveFileName, string sNodeName, Int16 iBackupDataType, Int16 iSaveMode, int iNumber, int iReserved);

        [DllImport("ProEasy.dll")]
        public static extern int EasyGetCfFreeSpaceEx(string sNodeName, out int oiUnallocatedL, out int oiUnallocatedH);

        //Directory list of a CF card: oiCount EasyDirInfo records written to sSaveFileName
        [DllImport("ProEasy.dll")]
        public static extern int EasyGetListInCfCard(string sNodeName, string sDirectory, out int oiCount, string sSaveFileName);

        //The same with the files of the sub folders: EasyRecursiveDirInfo records
        [DllImport("ProEasy.dll")]
        public static extern int EasyGetListRecursivelyInCfCard(string sNodeName, string sDirectory, out int oiCount, string sSaveFileName);

        [DllImport("ProEasy.dll")]
        public static extern int EasyFileDeleteInCfCard(string sNodeName, string sFolderName, string sFileName);

        [DllImport("ProEasy.dll")]
        public static extern int EasyFileReadInCfCard(string sNodeName, string sFolderName, string sFileName, string sWriteFileName, out int odwFileSize);

        [DllImport("ProEasy.dll")]
        public static extern int EasyFileWriteInCfCard(string sNodeName, string sReadFileName, string sFolderName, string sFileName);

        [DllImport("ProEasy.dll")]
        public static extern int EasyFileRenameInCfCard(string sNodeName, string sFolderName, string sFileName, string sFileRename);

        #endregion

        public static int WriteDeviceVariant(string sNodeName, string sDeviceName, object pwData, Int16 wCount, Int16 wAppKind)
        {
            return WriteDeviceVariant(sNodeName, sDeviceName, ref pwData, wCount, wAppKind);
        }

        public static int WriteSymbolVariant(string sNodeName, string sSymbolName, object poData)
        {
            return WriteSymbolVariant(sNodeName, sSymbolName, ref poData);
        }

        //<REIMALBE>
        public static int WriteDeviceVariant(string sNodeName, string sDeviceName, EasyObject pwData, Int16 wCount, Int16 wAppKind)
        {
            return WriteDeviceVariant(sNodeName, sDeviceName, pwData.GetObject(), wCount, wAppKind);
        }
        //</REIMALBE>

        //<REIMALBE>
        //Read from a storage medium on a device
        public static int EasyBackupDataReadEx(string sSaveFileName, string sNodeName,
            Int16 iBackupDataType, Int16 iSaveMode)
        {
            return EasyBackupDataReadEx(sSaveFileName, sNodeName, iBackupDataType, iSaveMode, 0, 0);
        }

        //Read from a storage medium on a device
        public static int EasyBackupDataReadEx(string sSaveFileName, string sNodeName,
            Int16 iBackupDataType, Int16 iSaveMode, int iNumber)
        {
            return EasyBackupDataReadEx(sSaveFileName, sNodeName, iBackupDataType, iSaveMode, iNumber, 0);
        }
      
        //Check remaining capacity in a CF card. Get from device name
        public static int EasyGetCfFreeSpace(string sNodeName, out int oiUnallocated)
        {
            int iUnallocatedH = 0;
            return EasyGetCfFreeSpaceEx(sNodeName, out oiUnallocated, out iUnallocatedH);
        }
        //</REIMALBE>

        //<REIMALBE>
        public static int WriteSymbolVariant(string sNodeName, string sSymbolName, EasyObject poData)
        {
            return WriteSymbolVariant(sNodeName, sSymbolName, poData.GetObject());
        }
        //</REIMALBE>
       
        #region ForSDLiftBD
        //Check remaining capacity in a SD card. Get from device name
        public static int EasyGetSdFreeSpace(string sNodeName, out int oiUnallocated)
        {
            int iUnallocatedH = 0;
            return EasyGetCfFreeSpaceEx(sNodeName, out oiUnallocated, out iUnallocatedH);
        }

        //Get a directory list of a SD card. Result is assigned in a specified file
        public static int EasyGetListInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sDirectory,             //Specified directory name
                                out int oiCount,               //Directory number
                                string sSaveFileName     //Save destination file name
                                )
        {
            return EasyGetListInCfCard(sNodeName, sDirectory, out oiCount, sSaveFileName);
        }

        //Delete a specified file from a SD card
        public static int EasyFileDeleteInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sFolderName,            //Folder name
                                string sFileName         //File name to be deleted
                                )
        {
            return EasyFileDeleteInCfCard(sNodeName, sFolderName, sFileName);
        }

        //Get a file from a SD card. File is saved in a local PC
        public static int EasyFileReadInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sFolderName,            //Folder name
                                string sFileName,        //Specified file name 
                                string sWriteFileName,  //File name to save in a local PC
                                out int odwFileSize            //File size
                                )
        {
            return EasyFileReadInCfCard(sNodeName, sFolderName, sFileName, sWriteFileName, out odwFileSize);
        }

        //Save a file in a SD card from a local PC
        public static int EasyFileWriteInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sReadFileName,        //Specified file name to be saved in a SD card
                                string sFolderName,          //Folder name
                                string sFileName       //File name to be displayed
                                )
        {
            return EasyFileWriteInCfCard(sNodeName, sReadFileName, sFolderName, sFileName);
        }

        //Change a file on a SD card
        public static int EasyFileRenameInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sFolderName,            //Folder name
                                string sFileName,        //Specified file name before change 
                                string sFileRename       //File name after change
                                )
        {
            return EasyFileRenameInCfCard(sNodeName, sFolderName, sFileName, sFileRename);
        }
        
        //Check remaining capacity in a SD card. From device name high and low are acquired
        public static int EasyGetSdFreeSpaceEx(string sNodeName, out int oiUnallocatedL, out int oiUnallocatedH)
        {
            return EasyGetCfFreeSpaceEx(sNodeName, out oiUnallocatedL, out oiUnallocatedH);
        }

        //To represent saved-Contents / retrieved-Contents in a SD card. Folder information is also included	
        public static int EasyGetListRecursivelyInSdCard(
                                string sNodeName,              //Device name (target PLC and a SD card)
                                string sDirectory,             //Specified directory name
                                out int oiCount,               //Directory number
                                string sSaveFileName     //Save destination file name
                                )
        {
            return EasyGetListRecursivelyInCfCard(sNodeName, sDirectory, out oiCount, sSaveFileName);
        }
        #endregion

        #region Queing Support API

        private static byte QueuingCheck(IntPtr hProServer)
        {
            Monitor.Enter(m_pQueuingTable);
            byte bResult;

            if (m_pQueuingTable.ContainsKey(hProServer))
            {
                bResult = (byte)((QueuingStatusCard)m_pQueuingTable[hProServer]).STATUS;
            }
            else
            {
                bResult = (byte)(eQueingStatus.InitialStatus);
            }

            Monitor.Exit(m_pQueuingTable);

            return bResult;
        }

        private static byte QueuingCheck() {
            return QueuingCheck(COMMON_HANDLE_NO);
            }

        //Data register of In.Queing table 
        //assign functional argument differently according to new CN / Reference state.  
        private static void QueuingStart(IntPtr hProServer)
        {
            QueuingStatusCard pCard;
            Monitor.Enter(m_pQueuingTable);
            byte bStatus = QueuingCheck(hProServer);

            if (bStatus == (byte)eQueingStatus.InitialStatus)
            {
                //New card 
                pCard = new QueuingStatusCard();
                pCard.CellArray = new ArrayList();
                pCard.STATUS = eQueingStatus.ReadQuing;
                m_pQueuingTable.Add(hProServer, pCard);
                Monitor.Exit(m_pQueuingTable);
                return;
            }
            else if (bStatus == (byte)eQueingStatus.ReadQuing)
            {
                //I take over now
                QueuingEnd(hProServer);
                QueuingStart(hProServer);
            }
            else
            {
                //I take over  is over
                QueuingEnd(hProServer);
                QueuingStart(hProServer);
            }
            Monitor.Exit(m_pQueuingTable);
        }
        private static void QueuingStart()
        {
            QueuingStart(COMMON_HANDLE_NO);
        }
        //Exit of indexmemory management table handling  
        private static void QueuingEnd()
        {
            QueuingEnd(COMMON_HANDLE_NO);
        }

        private static void QueuingEnd(IntPtr hProServer)
        {
            Monitor.Enter(m_pQueuingTable);
            QueuingStatusCard pCard = (QueuingStatusCard)m_pQueuingTable[hProServer];
            if (pCard != null)
            {
                foreach (QueuingTblCell pCell in pCard.CellArray)
                {
                    if (pCell.DataPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pCell.DataPtr);
                    }
                    if (pCell.GcHndl != IntPtr.Zero)
                    {
                        GCHandle.FromIntPtr(pCell.GcHndl).Free();
                    }
                }
                m_pQueuingTable.Remove(hProServer);
            }
            Monitor.Exit(m_pQueuingTable);
        }

        //In.Queing slip state register
        private static unsafe void QueingDelete(IntPtr hProServer)
        {
            int iResult;
            if (hProServer == COMMON_HANDLE_NO)
            {
                iResult = NativeMethods.CancelQueuingAccess();
            }
            else
            {
                iResult = NativeMethods.CancelQueuingAccessM((void*)hProServer);
            }

            if (iResult == 0)
            {
                QueuingEnd(hProServer);
            }
        }

        private static void QueingDelete()
        {
            if (NativeMethods.CancelQueuingAccess() == 0)
            {
                QueuingEnd(COMMON_HANDLE_NO);
            }
        }
        #endregion //Queing

    }


}
