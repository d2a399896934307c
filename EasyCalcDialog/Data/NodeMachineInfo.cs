/*
 * Collects what is needed to open a device editor for one node and machine. The factory runs two
 * lookups in order: first the node information with its driver DLL name, then the device handle
 * and connection point for the "node.machine" key. It returns null as soon as either lookup
 * reports a nonzero code, and err_code keeps that code. A returned object carries the caller's
 * AppKind as DataType, which GetDeviceControl maps to an editor type.
 */
using System;
using System.Windows.Forms;
using EasyCalcDialog.UnManaged;
using EasyCalcDialog.DLw;

namespace EasyCalcDialog.Data
{
	/// <summary>
	/// ノード情報を保持
	/// </summary>
	public class NodeMachineInfo
	{
		public NPX_NodeInformation	NodeInfoMation;
		public string			NodeName
		{
			get 
			{ 
			// Read from the node information on each access; nothing is stored separately.
			return	NodeInfoMation.m_staNodeName;		// ノード名の取得		
			}
		}
		public string			MachineName;
		public UInt16					DataType;		// APP KIND
		public string			DllName;
		
		public UInt32			DllHandle;
		public PDrvConPoint		DriverConnectPoint;
	}

	public class NodeMachineInfoFactory
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="NodeName"></param>
		/// <param name="MachineName"></param>
		/// <param name="AppKind"></param>
		/// <param name="err_code"></param>
		/// <returns></returns>
		public static NodeMachineInfo GetNodeMachineInfo(string NodeName,string MachineName,ushort AppKind,ref uint err_code)
		{
			
			// DLLをロードし、デバイス値を取得、設定
				NPX_NodeInformation npc_node=new NPX_NodeInformation();//Node情報
				string	szDllName="";//DLL名
			err_code  = ProEasyLib.GetNodeInfoAndDllName(NodeName, MachineName, ref npc_node, ref szDllName);
				if(err_code !=0)
				{
					return null;
				}
				// 接続先機器情報の取得
				uint	devHandle = 0;				// 生成されたハンドル格納先
				PDrvConPoint pconPoint=new EasyCalcDialog.UnManaged.PDrvConPoint();			// コネクト情報
				// Key built as NodeName + "." + MachineName, for example "N1.PLC1".
				err_code=ProEasyLib.EasyGetPLCHandle(NodeName + "." + MachineName, ref devHandle,ref pconPoint);
				if(err_code ==0)//取得できない場合はドライバーDllが使われていないはず
				{
					NodeMachineInfo node_machine_info =new NodeMachineInfo();//Node情報
					node_machine_info.NodeInfoMation=npc_node;
					node_machine_info.MachineName = MachineName;
					node_machine_info.DllHandle = devHandle;	
					node_machine_info.DriverConnectPoint = pconPoint;

					node_machine_info.DllName = szDllName;
					// Stored unchanged; GetDeviceType later reads it as a data-type code.
					node_machine_info.DataType = AppKind;
					return node_machine_info;
				}
				return null;
			}
			}
}
