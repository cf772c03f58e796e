/*
 * Checks Module1's handle and conversion helpers: the owning wrapper for host class lists, the
 * reference-counted extension filters of the file-system watcher, the GCHandle slot of the K2 host
 * panel, and the string, GUID, path, package and class-name conversions. Native structs live in
 * unmanaged memory or on the stack and are passed by pointer. Destruction is observed through
 * Module1.DestroyedHostLists, a shared list of destroyed pointers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class HandleTests
{
	/// <summary>
	/// Counts how often the pointer was destroyed, reading the shared list under its lock; callers
	/// compare against a count taken beforehand, since the list outlives each test.
	/// </summary>
	private static int Destroyed(void* List)
	{
		lock (Module1.DestroyedHostLists)
		{
			return Module1.DestroyedHostLists.Count(Entry => Entry == (IntPtr)List);
		}
	}

	private static ClassSet* NewClassSet()
	{
		// The struct is zeroed because AllocHGlobal leaves memory uninitialised.
		ClassSet* List = (ClassSet*)Marshal.AllocHGlobal(sizeof(ClassSet));
		*List = default(ClassSet);
		return List;
	}

	[Fact]
	public void OwningWrapperFreesOldPointerOnResetAndNothingTwice()
	{
		ClassSet* First = NewClassSet();
		ClassSet* Second = NewClassSet();
		int FirstBefore = Destroyed(First);
		int SecondBefore = Destroyed(Second);
		var Handle = new DisposableClassSetHandle();

		// Resetting to the pointer already held destroys nothing.
		Handle.Reset(First);
		Handle.Reset(First);
		Assert.Equal(FirstBefore, Destroyed(First));
		Assert.True((bool)Handle);

		// Resetting to another pointer destroys the old one exactly once.
		Handle.Reset(Second);
		Assert.Equal(FirstBefore + 1, Destroyed(First));
		Assert.True(Handle.Get() == Second);

		// The second Dispose destroys nothing more, and the handle then converts to false.
		Handle.Dispose();
		Handle.Dispose();
		Assert.Equal(SecondBefore + 1, Destroyed(Second));
		Assert.False((bool)Handle);
	}

	[Fact]
	public void FileFilterCountsAddsAndRemoves()
	{
		FileSystemNotificationHandle* Slot = (FileSystemNotificationHandle*)Marshal.AllocHGlobal(sizeof(FileSystemNotificationHandle));
		Module1.CreateFileSystemNotificationHandleFor(Slot, new MFileSystemNotificationWrapper());
		MFileSystemNotificationWrapper Wrapper = Module1.GetFileSystemNotificationWrapper(Slot);
		// FileFilters is private, so reflection reads it to see the counts.
		var Filters = (List<FFileFilter>)typeof(MFileSystemNotificationWrapper).GetField("FileFilters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Wrapper);

		// Adding an extension already listed raises its count instead of adding a filter: .upk
		// ends at 2, .umap at 1.
		Wrapper.AddExtension(".upk");
		Wrapper.AddExtension(".upk");
		Wrapper.AddExtension(".umap");
		Assert.Equal(new[] { 2, 1 }, Filters.Select(Filter => Filter.RefCount));

		// Removal lowers the count and drops a filter at zero: .upk falls to 1 and stays, .umap
		// goes, and .txt, never added, changes nothing.
		Wrapper.RemoveExtension(".upk");
		Wrapper.RemoveExtension(".umap");
		Wrapper.RemoveExtension(".txt");
		Assert.Equal(".upk", Assert.Single(Filters).FilterString);
		Assert.Equal(1, Filters[0].RefCount);

		// The handle is freed before the memory that holds it.
		Module1.FreeFileSystemNotificationHandle(Slot);
		Marshal.FreeHGlobal((IntPtr)Slot);
	}

	[Fact]
	public void K2HostPanelSlotIsMadeByItsConstructorAndFreedByItsDestructor()
	{
		WxK2HostPanel* Panel = (WxK2HostPanel*)Marshal.AllocHGlobal(sizeof(WxK2HostPanel));
		// The int at byte offset 336 of the panel is read as its handle slot; it is zeroed first
		// because the allocation is uninitialised.
		int* Slot = (int*)((byte*)Panel + 336);
		*Slot = 0;

		Module1.ConstructK2HostPanel(Panel);
		// The constructor stores a GCHandle in the slot as an int, whose target starts null.
		GCHandle Handle = GCHandle.FromIntPtr(new IntPtr(*Slot));
		Assert.Null(Handle.Target);
		// The start stores its panel into the handle (SetPanelTarget); any object stands in for it here.
		Handle.Target = new object();

		// The destructor frees the handle and sets the slot back to 0.
		Module1.DestructK2HostPanel(Panel);
		Assert.Equal(0, *Slot);
		Marshal.FreeHGlobal((IntPtr)Panel);
	}

	[Fact]
	public void ConversionsAndPathChecks()
	{
		// Host strings and string lists to managed ones.
		FString Path = default(FString);
		Module1.SetFString(&Path, "Pkg.Asset");
		Assert.Equal("Pkg.Asset", Module1.ConvertFStringToString(&Path));
		FStringArray Names = default(FStringArray);
		Module1.AddFStringArrayItem(&Names, "A");
		Module1.AddFStringArrayItem(&Names, "B");
		Assert.Equal(new List<string> { "A", "B" }, Module1.ConvertFStringArrayToList(&Names));
		FFilename Copy = default(FFilename);
		// FFilename and FString are passed through the same pointer by cast, so the copy reads
		// back as an FString.
		Module1.CopyFilename(&Copy, (FFilename*)&Path);
		Assert.Equal("Pkg.Asset", Module1.ConvertFStringToString((FString*)&Copy));

		// Native GUIDs.
		Guid Id = Guid.NewGuid();
		Assert.Equal(Id, Module1.FromGUID((_GUID*)&Id));

		// Asset paths: editable when not empty, read-only when the file is.
		Assert.Equal(1u, Module1.IsEditableAssetPath(&Path));
		FString Blank = default(FString);
		Module1.SetFString(&Blank, "  ");
		Assert.Equal(0u, Module1.IsEditableAssetPath(&Blank));
		string File = System.IO.Path.GetTempFileName();
		FString FilePath = default(FString);
		Module1.SetFString(&FilePath, File);
		Assert.Equal(0u, Module1.IsReadOnlyAssetPath(&FilePath));
		// IsReadOnlyAssetPath follows the file's read-only attribute; the attribute is cleared
		// again so the file can be deleted.
		System.IO.File.SetAttributes(File, FileAttributes.ReadOnly);
		Assert.Equal(1u, Module1.IsReadOnlyAssetPath(&FilePath));
		System.IO.File.SetAttributes(File, FileAttributes.Normal);
		System.IO.File.Delete(File);

		// Packages: saveable unless transient or flagged.
		UPackage Package = default(UPackage);
		// A zeroed package is saveable; either flag value set alone, or the transient package,
		// makes it unsaveable.
		Assert.Equal(1u, Module1.CheckPackageSaveable(&Package));
		Package.PackageFlags = 0x40000;
		Assert.Equal(0u, Module1.CheckPackageSaveable(&Package));
		Package.PackageFlags = 0;
		Package.ObjectFlags = 0x0000400000000000UL;
		Assert.Equal(0u, Module1.CheckPackageSaveable(&Package));
		Assert.Equal(0u, Module1.CheckPackageSaveable(Module1.GetTransientPackage()));

		// Class names compare without case.
		UClass Texture = default(UClass);
		UClass TextureLower = default(UClass);
		UClass Sound = default(UClass);
		Module1.SetFString(&Texture.Name, "Texture2D");
		Module1.SetFString(&TextureLower.Name, "texture2d");
		Module1.SetFString(&Sound.Name, "SoundCue");
		// The comparison ignores case, and "Texture2D" sorts after "SoundCue", giving a positive
		// result.
		Assert.Equal(0, Module1.CompareAssetClassNames(&Texture, &TextureLower));
		Assert.True(Module1.CompareAssetClassNames(&Texture, &Sound) > 0);

		// Every FString made above, the copy included, is destroyed, and the string list after
		// them.
		foreach (FString* Each in new[] { &Path, &Blank, &FilePath, &Texture.Name, &TextureLower.Name, &Sound.Name, (FString*)&Copy })
		{
			Module1.DestroyFString(Each);
		}
		Module1.DestroyFStringArray(&Names);
	}
}
