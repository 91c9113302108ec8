using UnityEngine;

/// <summary>
/// Debug output that is shown only while Const.ThanhDebug is on.
/// </summary>
public static class DebugManager
{
    public static void WarmLog(string message)
    {
        if (Const.ThanhDebug)
            Debug.LogWarning(message);
    }
}
