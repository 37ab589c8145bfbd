/*
 * Adapts delegates to Boo's ICallable: one runs a parameterless handler and returns null, the
 * other formats its first argument as a byte.
 */
using System;
using Boo.Lang;

[Serializable]
internal sealed class ActionCallable : ICallable
{
    public delegate void Handler();

    private readonly Handler handler;

    public ActionCallable(Handler handler)
    {
        this.handler = handler;
    }

    public object Call(object[] args)
    {
        this.handler();
        return null;
    }
}

[Serializable]
internal sealed class ByteFormatCallable : ICallable
{
    private readonly Converter<byte, string> format;

    public ByteFormatCallable(Converter<byte, string> format)
    {
        this.format = format;
    }

    public object Call(object[] args)
    {
        // Convert.ToByte throws OverflowException for numbers outside 0 to 255; any extra
        // arguments are ignored.
        return this.format(Convert.ToByte(args[0]));
    }
}
