using System;
using System.Net;
using System.Net.Sockets;
using CrtImplementationDetails;
using Xunit;

public class BridgeTests
{
	[Fact]
	public void ConnectsToExchangeListeningHere()
	{
		TcpListener exchange = new TcpListener(IPAddress.Any, 80);
		exchange.Start();
		try
		{
			ExchRemotePowerShell exch = ExchRemotePowerShell.CreateInstance();
			Assert.NotNull(exch.GetPowerShellHandle());
			Assert.Same(exch, ExchRemotePowerShell.CreateInstance());
			ExchRemotePowerShell.DeleteInstance();
			Assert.Null(exch.GetPowerShellHandle());
			Assert.NotSame(exch, ExchRemotePowerShell.CreateInstance());
			ExchRemotePowerShell.DeleteInstance();
		}
		finally
		{
			exchange.Stop();
		}
	}

	[Fact]
	public void ExchangeNotReached()
	{
		Assert.Null(ExchRemotePowerShell.CreateInstance());
	}

	[Fact]
	public void HandlerRunsWhenDomainUnloads()
	{
		AppDomain domain = AppDomain.CreateDomain("bridge", null, AppDomain.CurrentDomain.SetupInformation);
		domain.DoCallBack(() => ModuleUninitializer._ModuleUninitializer.AddHandler((source, arguments) => Environment.SetEnvironmentVariable("BRIDGE_UNLOADED", "1")));
		AppDomain.Unload(domain);
		Assert.Equal("1", Environment.GetEnvironmentVariable("BRIDGE_UNLOADED"));
	}
}
