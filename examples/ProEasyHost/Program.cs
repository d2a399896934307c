/*
 * Runs one fixed sequence of ProEasy calls against one node and prints each status. The sequence
 * lists the card root, then writes, reads back, renames, lists recursively and twice deletes one
 * file, then reads free space and backup data and writes one device. Calls that return a list or
 * data write it to files in a temp folder, which are read afterwards.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using ProEasyDotNet;

//Host of ProEasyDotNet: memory card files, backup data and a device write on one node.
//Usage: ProEasyHost.exe [node]   (the stand-in's data: the folder PROEASY_STUB_DIR names)
class Program
{
    static string sLocal = Path.Combine(Path.GetTempPath(), "ProEasyHost");

    static void Check(string sWhat, int iResult)
    {
        // Only a status of zero prints as ok, and any other value is shown as the refusal code.
        Console.WriteLine("{0}: {1}", sWhat, iResult == 0 ? "ok" : "refused (" + iResult + ")");
    }

    //Print the records of a card list file
    static void PrintList<T>(string sListFile, int iCount)
    {
        byte[] abData = File.ReadAllBytes(sListFile);
        // The array is pinned so that the address taken below stays valid while records are
        // marshalled out of it.
        GCHandle hData = GCHandle.Alloc(abData, GCHandleType.Pinned);
        for (int i = 0; i < iCount; i++)
        {
            // Record i starts at i times the marshalled size of T. iCount comes from the list
            // call, not from the length of the file.
            object oInfo = Marshal.PtrToStructure(hData.AddrOfPinnedObject() + i * Marshal.SizeOf(typeof(T)), typeof(T));
            if (oInfo is ProEasy.EasyRecursiveDirInfo r)
                Console.WriteLine("  {0}  {1}.{2}  {3} bytes", Text(r.bFolderName), Text(r.bFileName), Text(r.bExt), r.dwFileSize);
            else if (oInfo is ProEasy.EasyDirInfo d)
                Console.WriteLine("  {0}.{1}  {2} bytes", Text(d.bFileName), Text(d.bExt), d.dwFileSize);
        }
        hData.Free();
    }

    static string Text(byte[] abText)
    {
        // Name fields are fixed-size byte arrays padded with NULs, so trailing zeros are cut after
        // ASCII decoding.
        return System.Text.Encoding.ASCII.GetString(abText).TrimEnd('\0');
    }

    static void Main(string[] args)
    {
        string sNode = args.Length > 0 ? args[0] : "PLC1";
        string sList = Path.Combine(sLocal, "list.bin");
        string sSend = Path.Combine(sLocal, "send.txt");
        string sBack = Path.Combine(sLocal, "back.txt");
        string sBackup = Path.Combine(sLocal, "backup.bin");
        int iCount, iLow, iHigh, iSize;
        Directory.CreateDirectory(sLocal);
        Console.WriteLine("node {0}, local files in {1}", sNode, sLocal);

        Check("list \\", ProEasy.EasyGetListInSdCard(sNode, "\\", out iCount, sList));
        PrintList<ProEasy.EasyDirInfo>(sList, iCount);

        File.WriteAllText(sSend, "Hello from the host " + DateTime.Now.ToString("s"));
        Check("write \\HELLO.TXT", ProEasy.EasyFileWriteInSdCard(sNode, sSend, "\\", "HELLO.TXT"));
        Check("read \\HELLO.TXT", ProEasy.EasyFileReadInSdCard(sNode, "\\", "HELLO.TXT", sBack, out iSize));
        Console.WriteLine("  {0} bytes: {1}", iSize, File.ReadAllText(sBack));
        Check("rename HELLO.TXT to HELLO2.TXT", ProEasy.EasyFileRenameInSdCard(sNode, "\\", "HELLO.TXT", "HELLO2.TXT"));
        Check("list \\ with sub folders", ProEasy.EasyGetListRecursivelyInSdCard(sNode, "\\", out iCount, sList));
        PrintList<ProEasy.EasyRecursiveDirInfo>(sList, iCount);
        Check("delete HELLO2.TXT", ProEasy.EasyFileDeleteInSdCard(sNode, "\\", "HELLO2.TXT"));
        // The previous call already deleted this file, so this line prints the status given for a
        // file that is not there.
        Check("delete HELLO2.TXT again", ProEasy.EasyFileDeleteInSdCard(sNode, "\\", "HELLO2.TXT"));

        Check("free space", ProEasy.EasyGetSdFreeSpaceEx(sNode, out iLow, out iHigh));
        // The uint cast stops a low half with its top bit set from sign-extending. For example,
        // iHigh 1 and iLow -1 give 8589934591.
        Console.WriteLine("  {0} bytes", ((long)iHigh << 32) | (uint)iLow);

        Check("backup data LOG 0", ProEasy.EasyBackupDataReadEx(sBackup, sNode,
            (short)ProEasy.eEASY_BackupDataType.LOG, (short)ProEasy.eEASY_BackupData_SaveMode.SaveMode_Rewrite, 0));
        Console.WriteLine("  {0}", File.ReadAllText(sBackup).TrimEnd());

        Check("write D100 = 1234", ProEasy.WriteDeviceVariant(sNode, "D100", new ProEasy.EasyObject((short)1234),
            1, (short)ProEasy.eEASY_AppKind.SignedWord));
    }
}
