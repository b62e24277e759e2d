using System;
using System.Collections;
using System.Resources;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Principal;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : Stack
	{
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;

		[SecuritySafeCritical]
		private ModuleUninitializer() : base()
		{
			EventHandler handler = new EventHandler(SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[SecurityCritical]
		[PrePrepareMethod()]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			IEnumerator ienum;
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				ienum = GetEnumerator();
				try
				{
					while (ienum.MoveNext())
					{
						((EventHandler)ienum.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					IDisposable idis = ienum as IDisposable;
					if (idis != null)
					{
						idis.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
}
internal static class NativeMethods
{
	[DllImport("advapi32.dll")]
	internal static extern int RevertToSelf();
}
internal partial class ExchRemotePowerShell
{
	static ExchRemotePowerShell()
	{
	}

	private static ExchRemotePowerShell m_ExRpsh;
	private static WindowsIdentity m_impersonatedIdentity;
	private ExRemotePS.RemoteExPS m_psh;

	public static ExchRemotePowerShell CreateInstance()
	{
		if (m_ExRpsh == null)
		{
			m_impersonatedIdentity = WindowsIdentity.GetCurrent();

			NativeMethods.RevertToSelf();
			m_ExRpsh = new ExchRemotePowerShell();
			if (m_ExRpsh.m_psh == null)
			{
				ExchRemotePowerShell.DeleteInstance();
			}
		}
		return m_ExRpsh;
	}

	public static void DeleteInstance()
	{
		if (m_ExRpsh != null)
		{
			GC.SuppressFinalize(m_ExRpsh);
			m_ExRpsh.FinalizeInstance();
			m_ExRpsh = null;
		}
		if (m_impersonatedIdentity != null)
		{
			m_impersonatedIdentity.Impersonate();
			m_impersonatedIdentity = null;
		}
	}

	public void ReleasePowerShell()
	{
		if (m_psh != null)
		{
			m_psh.Dispose();
			m_psh = null;
		}
	}

	public ExRemotePS.RemoteExPS GetPowerShellHandle()
	{
		return m_psh;
	}

	private ExchRemotePowerShell()
	{
		m_psh = new ExRemotePS.RemoteExPS();
		if (ConnectExchPowerShell() == 0)
		{
			m_psh = null;
		}
	}

	private void Destroy()
	{
		GC.SuppressFinalize(this);
		FinalizeInstance();
	}

	private int ConnectExchPowerShell()
	{
		return m_psh.Connect(Environment.MachineName) ? 1 : 0;
	}

	private void FinalizeInstance()
	{
		ReleasePowerShell();
	}
}
