using System;

/// <summary>
/// Event data carrying one value. It stands in the global namespace because the panels of
/// SyvoRa use it without importing any MineTro namespace.
/// </summary>
public class GenericEventArgs<T> : EventArgs
{
    public GenericEventArgs(T value)
    {
        Value = value;
    }

    public T Value { get; private set; }
}
