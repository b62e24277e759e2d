using System;

internal static class Program
{
	private static void Main()
	{
		ExchRemotePowerShell exch = ExchRemotePowerShell.CreateInstance();
		if (exch == null)
		{
			Console.WriteLine("Exchange PowerShell was not reached on " + Environment.MachineName);
			return;
		}
		Console.WriteLine("Connected to Exchange PowerShell on " + Environment.MachineName);
		exch.ReleasePowerShell();
		ExchRemotePowerShell.DeleteInstance();
		Console.WriteLine("Released Exchange PowerShell");
	}
}
