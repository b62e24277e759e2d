using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace ExRemotePS
{
	public class RemoteExPS : IDisposable
	{
		private Runspace m_runspace;

		public bool Connect(string server)
		{
			m_runspace = RunspaceFactory.CreateRunspace(new WSManConnectionInfo(new Uri("http://" + server + "/PowerShell/"), "http://schemas.microsoft.com/powershell/Microsoft.Exchange", (PSCredential)null));
			try
			{
				m_runspace.Open();
			}
			catch (Exception)
			{
				Dispose();
				return false;
			}
			return true;
		}

		public void Dispose()
		{
			m_runspace.Dispose();
		}
	}
}
