// The module's start-up and shutdown: sets up the process and app-domain exit lists, runs the static
// initializers, and runs the recorded exit functions (newest first) when the process exits.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	/// <summary>
	/// The process exit list: capacity (in entries), begin and end, stored encoded like the
	/// app-domain trio.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size;
	[FixedAddressValueType]
	internal static void** __onexitbegin_m;
	[FixedAddressValueType]
	internal static void** __onexitend_m;

	/// <summary>Stores a new handle to the domain lock's object behind HandlePointer.</summary>
	internal static void StoreDomainHandle(object value)
	{
		HandlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	/// <summary>The domain lock's object, or null when there is none.</summary>
	internal static object GetDomainLockObject()
	{
		object retValue = null;
		if (HandlePointer != null)
		{
			retValue = GCHandle.FromIntPtr(new IntPtr(HandlePointer)).Target;
		}
		return retValue;
	}

	/// <summary>Frees the domain lock's handle.</summary>
	internal static void FreeDomainHandle()
	{
		GCHandle.FromIntPtr(new IntPtr(HandlePointer)).Free();
		HandlePointer = null;
	}

	[ModuleInitializer]
	internal static void ModuleStartup()
	{
		_initatexit_m();
		_initatexit_app_domain();
		LoadZeroRegister();
		LoadOneRegister();
		LoadUnitWRegister();
		LoadTinyEpsilon();
		LoadHundredthRegister();
		LoadSignFlipWRegister();
		LoadHalfRegister();
		LoadNegativeXyzOneW();
		LoadAlternatingSigns();
		LoadPairedSigns();
		LoadMixedSigns();
		LoadEpsilonOneE05();
		LoadOnesRegister();
		ResetSavedRegister();
		fixed (uint* size = &__exit_list_size_app_domain)
		fixed (void*** end = &__onexitend_app_domain)
		fixed (void*** begin = &__onexitbegin_app_domain)
		{
			_atexit_helper(&ReleaseWelcomeScreenStatic, size, end, begin);
		}
		AppDomain.CurrentDomain.ProcessExit += ModuleExit;
	}

	/// <summary>Runs the app-domain list, then the process list.</summary>
	internal static void ModuleExit(object sender, EventArgs e)
	{
		fixed (void*** begin = &__onexitbegin_app_domain)
		fixed (void*** end = &__onexitend_app_domain)
		{
			RunExitList(begin, end);
		}
		fixed (void*** begin = &__onexitbegin_m)
		fixed (void*** end = &__onexitend_m)
		{
			RunExitList(begin, end);
		}
	}

	/// <summary>Calls the recorded functions newest first, then frees the list (a freed list is null).</summary>
	private static void RunExitList(void*** ponexitbegin, void*** ponexitend)
	{
		void** begin = (void**)_decode_pointer(*ponexitbegin);
		void** end = (void**)_decode_pointer(*ponexitend);
		if (begin != null)
		{
			while (end > begin)
			{
				end--;
				((delegate*<void>)(*end))();
			}
			Marshal.FreeHGlobal(new IntPtr(begin));
			*ponexitbegin = (void**)_encode_pointer(null);
			*ponexitend = *ponexitbegin;
		}
	}
}

namespace CrtImplementationDetails
{
	/// <summary>Stands for this module: GetThisModuleHandle takes the module of this type.</summary>
	internal class ThisModule
	{
	}
}

namespace System.Runtime.CompilerServices
{
	/// <summary>Marks the module's initializer (net48 lacks the attribute; the compiler and Mono honour it).</summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}
