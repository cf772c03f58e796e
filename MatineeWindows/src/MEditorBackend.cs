using System;

namespace InteropTools
{
    /// <summary>
    /// The editor's side of the control library (handed over by Module1.InitializeEditorBackend):
    /// the warnings the library raises go to the editor's warning log.
    /// </summary>
    internal class MEditorBackend : UnrealEd.IEditorBackendInterface
    {
        public unsafe void LogWarningMessage(string Message)
        {
            fixed (char* Text = Message)
            {
                Module1.Logf(Module1.GWarn, Text);
            }
        }
    }
}
