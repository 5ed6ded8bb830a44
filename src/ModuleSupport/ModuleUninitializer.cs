using System;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;

namespace ModuleSupport
{
	// Summary:
	// Provides a singleton stack of delegates that are executed when the
	// current application domain is unloaded or the process exits.
	internal class ModuleUninitializer : Stack
	{
		// Summary:
		// Registers a handler to run on unload in a thread-safe manner.
		[System.Security.SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockWasTaken = false;

			// The constrained region and prepared delegate let the lock release and the handler
			// run without needing JIT compilation at unload time.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				// The ref overload sets lockWasTaken only once the lock is held, so the finally
				// releases it only when owned.
				Monitor.Enter(@lock, ref lockWasTaken);
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockWasTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		// Summary:
		// Creates the lock object and the singleton instance.
		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		// Summary:
		// Construct a new module uninitializer and hooks it to the unload
		// and process exit events of the current application domain.
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// One delegate serves both events, so handlers can run twice when both fire.
			EventHandler singletonDomainUnload = new EventHandler(
				SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += singletonDomainUnload;
			AppDomain.CurrentDomain.ProcessExit += singletonDomainUnload;
		}

		// Summary:
		// Invokes the delegates registered for custom actions when the AppDomain
		// is unloaded.
		[System.Security.SecurityCritical]
		[System.Runtime.ConstrainedExecution.PrePrepareMethod()]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockWasTaken = false;

			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Holding the lock for the whole walk blocks AddHandler until every handler has
				// finished. An exception from a handler stops the remaining ones.
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockWasTaken);
				System.Collections.IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockWasTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		// Summary:
		// Provides an object to synchronize access to the singleton instance
		// of the module uninitializer.
		private static object @lock;

		// Summary:
		// Returns the singleton instance of the module uninitializer.
		internal static ModuleUninitializer _ModuleUninitializer;
	}
}
