/*
 * Checks that handlers registered with the module uninitializer inside a second app domain run
 * only when that domain unloads, last added first, each appending a line to a temp file.
 */
using System;
using System.IO;
using Xunit;

namespace XPCLR.Tests
{
	public class ModuleUninitializerTests
	{
		private static void RegisterTwoHandlers()
		{
			string log = (string)AppDomain.CurrentDomain.GetData("log");
			ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler((sender, e) => File.AppendAllText(log, "first\n"));
			ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler((sender, e) => File.AppendAllText(log, "second\n"));
		}

		[Fact]
		public void HandlersRunLastInFirstOutWhenTheDomainUnloads()
		{
			string log = Path.GetTempFileName();
			AppDomain domain = AppDomain.CreateDomain("module", null, AppDomain.CurrentDomain.SetupInformation);
			// The callback runs inside the new domain, so the log path reaches it as domain data.
			domain.SetData("log", log);
			domain.DoCallBack(RegisterTwoHandlers);
			Assert.Empty(File.ReadAllText(log));
			AppDomain.Unload(domain);
			Assert.Equal(new[] { "second", "first" }, File.ReadAllLines(log));
			File.Delete(log);
		}
	}
}
