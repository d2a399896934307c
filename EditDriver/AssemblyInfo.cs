using System.Reflection;

[assembly: AssemblyProduct("IxbezaLogicDriver")]
[assembly: AssemblyVersion("2.60.4756.34403")]
