// Stand-in for the control library's hand-over point to the editor: the interface through which the
// library's controls reach the editor, and the place the editor hands its implementation over.
namespace UnrealEd
{
	/// <summary>What the control library asks of the editor.</summary>
	public interface IEditorBackendInterface
	{
		/// <summary>Writes a warning to the editor's log.</summary>
		void LogWarningMessage(string Message);
	}

	public static class Backend
	{
		/// <summary>The editor's backend; null until InitBackend.</summary>
		public static IEditorBackendInterface Instance { get; private set; }

		public static void InitBackend(IEditorBackendInterface InBackend)
		{
			Instance = InBackend;
		}
	}
}
