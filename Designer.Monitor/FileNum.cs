using BradeVel.Monitor.Interface;

namespace Designer.Monitor
{
	/// <summary>
	/// Logic file No.
	/// </summary>
	public enum LogicFileNum:ushort
	{
		///<summary> Logic file All </summary>
		All,
		///<summary> LGSys.dat </summary>
		LGSysDat,
		///<summary> LGProg.dat </summary>
		LGProgDat,
		///<summary> LGRefInf.dat </summary>
		LGRefInfDat,
		///<summary> LGVData.dat </summary>
		LGVDataDat,
		///<summary> LGIOInf.dat </summary>
		LGIOInfDat,
		///<summary> LGIOCfg.dat </summary>
		LGIOCfgDat,
		///<summary> LGVarDB.dat </summary>
		LGVarDBDat
	}

	/// <summary>
	/// System file No
	/// </summary>
	public enum SystemFileNum:ushort
	{
		///<summary> System.cfg </summary>
		SystemCfg,
		///<summary> Comsys.cfg </summary>
		ComsysCfg,
		///<summary> Driver0.ext </summary>
		DriverExt0 = 100,
		///<summary> Driver1.ext </summary>
		DriverExt1,
		///<summary> Driver2.ext </summary>
		DriverExt2,
		///<summary> Driver3.ext </summary>
		DriverExt3
	}
}
