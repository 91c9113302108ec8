using System;

/// <summary>
/// Gọi các delegate an toàn: không làm gì khi chưa có ai đăng ký.
/// </summary>
public static class ActionExt
{
    public static void Raise(this Action handler)
    {
        if (handler != null)
            handler();
    }

    public static void Raise<T>(this Action<T> handler, T arg)
    {
        if (handler != null)
            handler(arg);
    }

    public static void Raise<T1, T2>(this Action<T1, T2> handler, T1 arg1, T2 arg2)
    {
        if (handler != null)
            handler(arg1, arg2);
    }
}
