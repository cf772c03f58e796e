/// <summary>
/// Holds an FSourceControlEventListener pointer given at construction. Get returns it, and Reset
/// replaces it without releasing the previous pointer.
/// </summary>
unsafe internal class SourceControlListenerHolder
{
    protected FSourceControlEventListener* NativePointer;

    public SourceControlListenerHolder(FSourceControlEventListener* InNativePointer)
    {
        NativePointer = InNativePointer;
    }

    public FSourceControlEventListener* Get()
    {
        return NativePointer;
    }

    public virtual void Reset(FSourceControlEventListener* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
