// Stand-in for Windows PowerShell, which does not run under Mono: only the members that RemoteExPS calls.
// Open makes a TCP connection to the server of the URI.
using System;
using System.Net.Sockets;

namespace System.Management.Automation
{
	public sealed class PSCredential
	{
	}
}

namespace System.Management.Automation.Runspaces
{
	public abstract class RunspaceConnectionInfo
	{
		internal Uri m_uri;
	}

	public sealed class WSManConnectionInfo : RunspaceConnectionInfo
	{
		public WSManConnectionInfo(Uri uri, string shellUri, PSCredential credential)
		{
			m_uri = uri;
		}
	}

	public static class RunspaceFactory
	{
		public static Runspace CreateRunspace(RunspaceConnectionInfo connectionInfo)
		{
			return new Runspace(connectionInfo.m_uri);
		}
	}

	public class Runspace : IDisposable
	{
		private Uri m_uri;
		private TcpClient m_client;

		internal Runspace(Uri uri)
		{
			m_uri = uri;
		}

		public void Open()
		{
			m_client = new TcpClient(m_uri.Host, m_uri.Port);
		}

		public void Dispose()
		{
			if (m_client != null)
			{
				m_client.Close();
			}
		}
	}
}
