using System;
using Xunit;

public unsafe class ModuleStartupTests
{
	private static string Calls = "";

	private static void First()
	{
		Calls += "1";
	}

	private static void Second()
	{
		Calls += "2";
	}

	[Fact]
	public void StartupRecordsAndExitRunsRecordedFunctionOnce()
	{
		// The module initializer set up both exit lists, ran the static initializers and recorded
		// the static clean-up on the app-domain list.
		Assert.Equal(32u, Module1.__exit_list_size);
		Assert.Equal(0.5f, Module1.HalfRegister.W);
		void** begin = (void**)Module1._decode_pointer(Module1.__onexitbegin_app_domain);
		void** end = (void**)Module1._decode_pointer(Module1.__onexitend_app_domain);
		Assert.Equal(1, (int)(end - begin));
		Assert.True(*begin == (void*)(delegate*<void>)&Module1.ReleaseWelcomeScreenStatic);

		fixed (uint* size = &Module1.__exit_list_size_app_domain)
		fixed (void*** pend = &Module1.__onexitend_app_domain)
		fixed (void*** pbegin = &Module1.__onexitbegin_app_domain)
		{
			Assert.Equal(0, Module1._atexit_helper(&First, size, pend, pbegin));
			Assert.Equal(0, Module1._atexit_helper(&Second, size, pend, pbegin));
		}
		// Newest first, each once.
		Module1.ModuleExit(null, EventArgs.Empty);
		Module1.ModuleExit(null, EventArgs.Empty);
		Assert.Equal("21", Calls);
	}
}
