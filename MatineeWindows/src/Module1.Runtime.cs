/*
 * Keeps per-module runtime state for exit callbacks. A reference-counted domain lock object guards
 * lists of function pointers that are registered to run at exit. AddReference creates the lock
 * object on first use, and ReleaseReference frees it when the count reaches zero. The _initatexit
 * functions allocate 32-slot lists under the init lock. _atexit_helper then appends to a list,
 * growing it when full; each list's begin and end pointers stay encoded and are decoded only while
 * the lock is held.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using CrtImplementationDetails;

internal unsafe partial class Module1
{
	/// <summary>
	/// Capacity of the app-domain exit list, counted in pointer-sized slots. The begin and end pointers
	/// below are stored encoded and are decoded only while the lock is held.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	// The lists' entries are function pointers, held as void*: Mono can't load a pointer-to-function-pointer type.
	[FixedAddressValueType]
	internal static void** __onexitbegin_app_domain;
	/// <summary>
	/// Points at the next free slot. It equals the begin pointer while the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static void** __onexitend_app_domain;

	[FixedAddressValueType]
	internal static void* HandlePointer;

	/// <summary>
	/// Counts AddReference calls not yet matched by ReleaseReference. It restarts at zero whenever
	/// a new lock object is created.
	/// </summary>
	[FixedAddressValueType]
	internal static int ReferenceCount;

	[DllImport("msvcrt.dll", EntryPoint = "?terminate@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void terminate();
	[DllImport("msvcrt.dll", EntryPoint = "_encode_pointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void* _encode_pointer(void* p0);
	[DllImport("msvcrt.dll", EntryPoint = "_decode_pointer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public static extern void* _decode_pointer(void* p0);

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static int FilterCppException(_EXCEPTION_POINTERS *pExPtrs)
	{
		byte *pBuffer = *(byte**)pExPtrs;
		// When the exception record's first field equals this code, the process is terminated.
		// Otherwise the filter returns 0 and does not handle the exception.
		if (*((uint*)pBuffer) == 0xE06D7363)
		{
			terminate();
		}
		return 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static ValueType GetDomainHandle()
	{
		// HandlePointer holds a GCHandle as a raw pointer. It is rebuilt into a GCHandle and
		// returned boxed, or null is returned when none is stored.
		if (HandlePointer != null)
		{
			IntPtr value = new IntPtr(HandlePointer);
			return GCHandle.FromIntPtr(value);
		}
		else
		{
			return null;
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void SetDomainHandle(object value)
	{
		// HandlePointer is cleared before StoreDomainHandle runs.
		HandlePointer = null;

		StoreDomainHandle(value);
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static bool HasDomainHandle()
	{
		return GetDomainLockObject() != null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void AddReference()
	{
		// The first reference creates the lock object and resets the count, so the increment that
		// follows leaves it at 1.
		if (!HasDomainHandle())
		{
			SetDomainHandle(new object());
			ReferenceCount = 0;
		}
		ReferenceCount++;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseReference()
	{
		// Decrementing past zero would leave the count negative, and the lock would never be
		// freed.
		Debug.Assert(ReferenceCount > 0, "Reference count must be greater than zero");
		ReferenceCount--;
		// When the last reference is released, FreeDomainHandle runs.
		if (ReferenceCount == 0)
		{
			Debug.Assert(HasDomainHandle(), "Lock must be initialized");

			FreeDomainHandle();
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void EnterLock()
	{
		// Monitor.Enter throws on a null object, so callers that cannot be sure the lock exists
		// use TryEnterLock instead.
		Monitor.Enter(GetDomainLockObject());
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(GetDomainLockObject());
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static bool TryEnterLock()
	{
		if (HasDomainHandle())
		{
			EnterLock();
			return true;
		}
		return false;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static bool TryExitLock()
	{
		if (HasDomainHandle())
		{
			ExitLock();
			return true;
		}
		return false;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static bool AcquireInitLock()
	{
		// Every call adds a reference that ReleaseInitLock must balance, whatever the result.
		AddReference();
		return HasDomainHandle();
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseInitLock()
	{
		ReleaseReference();
	}

	/// <summary>
	/// Appends func to the list described by the three pointers. It returns 0 on success, and -1
	/// when func is null, no lock exists or memory runs out. error stays null unless the append
	/// completes.
	/// </summary>
	internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void*** __ponexitend_e, void*** __ponexitbegin_e)
	{
		delegate*<void> error = null;

		if (func == null)
		{
			return -1;
		}
		else
		{
			if (TryEnterLock())
			{
				try
				{
					void** ponexitbegin_e = (void**)_decode_pointer(*__ponexitbegin_e);
					void** ponexitend_e = (void**)_decode_pointer(*__ponexitend_e);
					// Grows the list once it is full. For example, with capacity 32 and 32
					// entries, 31 < 32, so the list grows.
					if ((*__pexit_list_size - 1) < (ulong)(ponexitend_e - ponexitbegin_e))
					{
						try
						{
							uint add;

							// The buffer and the capacity grow by min(size, 512) slots. For example,
							// 32 slots become 64 slots.
							if (*__pexit_list_size < 512)
							{
								add = *__pexit_list_size * (uint)sizeof(void*);
							}
							else
							{
								add = 512 * (uint)sizeof(void*);
							}
							// The new size is given in bytes: the old capacity in slots times the
							// pointer size, plus add.
							IntPtr pbuf = Marshal.ReAllocHGlobal(new IntPtr(ponexitbegin_e), new IntPtr(*__pexit_list_size * sizeof(void*) + add));

							// The buffer may move, so the end pointer is rebased onto the new
							// block by its byte offset from the old begin.
							ponexitend_e = (void**)((byte*)pbuf.ToPointer() + ((byte*)ponexitend_e - (byte*)ponexitbegin_e));
							ponexitbegin_e = (void**)pbuf.ToPointer();
							uint inc;
							// The capacity grows by the same min(size, 512) slots as the buffer:
							// 32 becomes 64, and 1024 becomes 1536.
							if (512 < *__pexit_list_size)
							{
								inc = 512;
							}
							else
							{
								inc = *__pexit_list_size;
							}
							*__pexit_list_size += inc;
						}
						catch (OutOfMemoryException)
						{
							// If the larger growth fails, the list grows by only 4 slots. If that
							// also fails, the outer catch returns -1, and the stored pointers are
							// unchanged because they are re-encoded only after success.
							IntPtr pbuf = Marshal.ReAllocHGlobal(new IntPtr(ponexitbegin_e), new IntPtr((*__pexit_list_size + 4) * sizeof(void*)));
							ponexitend_e = (void**)((byte*)pbuf.ToPointer() + ((byte*)ponexitend_e - (byte*)ponexitbegin_e));
							ponexitbegin_e = (void**)pbuf.ToPointer();
							*__pexit_list_size += 4;
						}
					}
					*ponexitend_e = func;
					ponexitend_e += 1;

					// Success is marked only after the slot is written, so any earlier exception
					// yields -1.
					error = func;
					*__ponexitbegin_e = (void**)_encode_pointer(ponexitbegin_e);
					*__ponexitend_e = (void**)_encode_pointer(ponexitend_e);
				}
				catch (OutOfMemoryException)
				{
				}
				finally
				{
					// Runs on every path, so the monitor is released even when growth fails.
					TryExitLock();
				}
			}

			return ((error == null) ? -1 : 0);
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static int _initatexit_m()
	{
		// Allocates 32 pointer-sized slots. Returns 1 only when the init lock was acquired, otherwise
		// 0.
		Debug.Assert(AppDomain.CurrentDomain.IsDefaultAppDomain(), "This function must be called in the default domain");
		int number = 0;
		if (AcquireInitLock())
		{
			IntPtr buffer = Marshal.AllocHGlobal(sizeof(void*) * 32);
			__onexitbegin_m = (void**)_encode_pointer(buffer.ToPointer());
			// Begin and end encode the same address, so the list starts empty.
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32;
			number = 1;
		}

		return number;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static int _initatexit_app_domain()
	{
		if (AcquireInitLock())
		{
			IntPtr buffer = Marshal.AllocHGlobal(sizeof(void*) * 32);
			__onexitbegin_app_domain = (void**)_encode_pointer(buffer.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32;
		}

		// Returns 1 even when the init lock was not acquired, unlike _initatexit_m.
		return 1;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle handle = GetThisModuleHandle();

		// The metadata token is carried in the pointer's bits and cast to int to resolve a method
		// in this module. The method's native entry point is returned as a callable pointer.
		RuntimeMethodHandle func_handle = handle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr func_ptr = func_handle.GetFunctionPointer();
		return (delegate*<void*>)func_ptr.ToPointer();
	}
}
