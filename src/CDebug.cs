/*
 * Wraps Unity's Debug logging and line drawing so each call reaches Debug only when
 * Debug.isDebugBuild is true. In a release player all of these calls do nothing.
 */
using UnityEngine;

public static class CDebug
{
    public static void Log(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(message, context);
        }
    }

    public static void LogWarning(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogWarning(message, context);
        }
    }

    public static void LogError(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogError(message, context);
        }
    }

    /// <summary>
    /// The default color is default(Color), which is transparent black (0,0,0,0), so a line drawn
    /// without a color argument has zero alpha.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0, bool depthTest = false)
    {
        if (Debug.isDebugBuild)
        {
            Debug.DrawLine(start, end, color, duration, depthTest);
        }
        
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0, bool depthTest = false)
    {
        if (Debug.isDebugBuild)
        {
            Debug.DrawRay(start, dir, color, duration, depthTest);
        }
    }
}
