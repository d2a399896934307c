// The host's part of the device-address dialog: create CalcControl, tell it the node, machine,
// initial address and app kind, open the dialog and print what it returns.
// Usage: CalcHost <node> <machine> <initial address> <app kind>
using System;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		var calc = new CalcControl.CalcControl();
		calc.Node = args[0];
		calc.MachineName = args[1];
		calc.InitDevName = args[2];
		calc.AppKind = ushort.Parse(args[3]);
		uint result = calc.ShowCalcDialog();
		Console.WriteLine("ShowCalcDialog: 0x{0:X8}", result);
		Console.WriteLine("DevName: " + calc.DevName);
		return result == 0 ? 0 : 1;
	}
}
