using System;

namespace BradeVel.Monitor
{
	/// <summary>Error of a monitor operation; uErrorCode holds the ErrorCode (or IPC exception number).</summary>
	public class MonitorDllException : Exception
	{
		public ulong uErrorCode;
		public object[] args;

		public MonitorDllException(ushort usErrorCode) : this(usErrorCode, null) { }

		public MonitorDllException(ulong uErrorCode, object[] args) : base("monitor error " + uErrorCode)
		{
			this.uErrorCode = uErrorCode;
			this.args = args;
		}
	}
}
