// Stand-in for the control library's landscape commands: the commands the landscape edit window's
// buttons send (the window binds its handlers to them).
using System.Windows.Input;

namespace WPF_Landscape
{
	public static class LandscapeCommands
	{
		/// <summary>Writes the hardness of the target given as parameter.</summary>
		public static readonly RoutedUICommand EditHardness = new RoutedUICommand("Edit Hardness", "EditHardness", typeof(LandscapeCommands));
		/// <summary>Removes the import layer given as parameter.</summary>
		public static readonly RoutedUICommand RemoveImportLayer = new RoutedUICommand("Remove Layer", "RemoveImportLayer", typeof(LandscapeCommands));
	}
}
