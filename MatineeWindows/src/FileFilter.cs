/*
 * Keeps a reference-counted list of filter strings. Adding a string that is already listed raises
 * its count, and removing it lowers the count. The entry is dropped only when the count reaches
 * zero, so matched add and remove calls cancel out.
 */
using System.Collections.Generic;

/// <summary>
/// One entry per distinct filter string. RefCount is the number of AddExtension calls not yet
/// matched by a RemoveExtension.
/// </summary>
class FFileFilter
{
    public string FilterString;
    public int RefCount;
}

/// <summary>
/// Wraps file system notifications.
/// </summary>
class MFileSystemNotificationWrapper
{
    List<System.IO.FileSystemWatcher> Watchers = new List<System.IO.FileSystemWatcher>();

    List<FFileFilter> FileFilters = new List<FFileFilter>();

    List<string> ChangedEventQueue = new List<string>();

    /// <summary>
    /// Adds an extension to the list
    /// </summary>
    public void AddExtension(string InExtension)
    {
        FFileFilter ExistingFilter = null;
        FFileFilter NewFilter = null;

        // Linear search using string ==, which is ordinal and case-sensitive, so ".txt" and ".TXT"
        // are kept as separate entries.
        for (int ExtensionIndex = 0; ExtensionIndex < FileFilters.Count; ExtensionIndex++)
        {
            ExistingFilter = FileFilters[ExtensionIndex];

            if (ExistingFilter.FilterString == InExtension)
            {
                ExistingFilter.RefCount++;
                return;
            }
        }

        // A string not yet listed starts with a count of 1.
        NewFilter = new FFileFilter();
        NewFilter.FilterString = InExtension;
        NewFilter.RefCount = 1;
        FileFilters.Add(NewFilter);
    }

    /// <summary>
    /// Removes an extension from the list
    /// </summary>
    public void RemoveExtension(string InExtension)
    {
        FFileFilter ExistingFilter = null;
        for (int ExtensionIndex = 0; ExtensionIndex < FileFilters.Count; ExtensionIndex++)
        {
            ExistingFilter = FileFilters[ExtensionIndex];

            if (ExistingFilter.FilterString == InExtension)
            {
                ExistingFilter.RefCount--;

                // Example: adding ".fbx" twice and removing it once leaves a count of 1 and keeps
                // the entry. A second removal takes the count to 0 and deletes the entry.
                if (ExistingFilter.RefCount == 0)
                {
                    FileFilters.RemoveAt(ExtensionIndex);
                }
                // Only one entry can match, so the loop stops here. Removing a string that was
                // never added does nothing.
                break;
            }
        }
    }
}
