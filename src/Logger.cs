/// <summary>
/// Wraps Unity's debug log behind a static switch and forwards a second set of calls to the Google
/// Play Games logger. Setup changes Enabled, which gates only Exception, Warn and Log; w, d, e,
/// DebugLogEnabled and describe pass straight through whatever Enabled holds.
/// </summary>
public class Logger
{
    #region Setters

    /// <summary>
    /// Starts true, so logging works before Setup is ever called.
    /// </summary>
    private static bool Enabled = true;
    
    public static void Setup(bool val)
    {
        Enabled = val;
    }
    #endregion
    
    #region Logging

    public static void Exception(System.Exception ex)
    {
        if (!Enabled) return;
        
        try
        {
            UnityEngine.Debug.LogException(ex);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }
    
    public static void Warn(object message)
    {
        if (!Enabled) return;
        
        try
        {
            // A null message throws on ToString here; the catch logs that exception in place of
            // the warning.
            UnityEngine.Debug.LogWarning(message.ToString());
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    public static void Log(object message)
    {
        if (!Enabled) return;
        
        try
        {
            // Same handling as Warn: a null message ends up logged as an exception.
            UnityEngine.Debug.Log(message.ToString());
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogException(ex);
        }
    }

    public static void w(string msg)
    {
        GooglePlayGames.OurUtils.Logger.w(msg);
    }

    public static void d(string msg)
    {
        GooglePlayGames.OurUtils.Logger.d(msg);
    }

    public static void e(string msg)
    {
        GooglePlayGames.OurUtils.Logger.e(msg);
    }

    public static bool DebugLogEnabled {
        get {
            return GooglePlayGames.OurUtils.Logger.DebugLogEnabled;
        }
        set {
            GooglePlayGames.OurUtils.Logger.DebugLogEnabled = value;
        }
    }

    public static string describe(byte[] b)
    {
        return GooglePlayGames.OurUtils.Logger.describe(b);
    }

    #endregion
}
