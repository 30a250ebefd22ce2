/*
 * Provides log4net logging without a compile-time reference. LoggerFactory.Init loads log4net from
 * an embedded resource and sets up a file appender, and GetLogger then wraps a log4net logger in
 * Log4NetLogger. All log4net types, constructors and methods are reached through reflection. Init
 * must run before GetLogger, because FindType resolves types only from the assembly that Init
 * loads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Adapts a log4net logger object to ILogger and looks up the target method by reflection on every
/// call.
/// </summary>
internal class Log4NetLogger : ILogger
{
    private readonly object _logger;

    internal Log4NetLogger(object instance)
    {
        _logger = instance;
    }

    public void WriteInfo(string message)
    {
        MethodInfo info = _logger.GetType().GetMethod("Info", new[] { message.GetType() });
        info.Invoke(_logger, new[] { message });
    }

    public void WriteError(Exception exception)
    {
        // The Error overload is looked up with the exception's runtime type and gets the
        // exception's Message as its text.
        var method = _logger.GetType().GetMethod("Error", new[] { typeof(string), exception.GetType() });
        method.Invoke(_logger, new object[] { exception.Message, exception });
    }

    public void WriteError(string message, Exception exception)
    {
        var method = _logger.GetType().GetMethod("Error", new[] { typeof(string), typeof(Exception) });
        method.Invoke(_logger, new object[] { message, exception });
    }


}

/// <summary>
/// Static class state: the log path and the loaded log4net assembly are shared by all methods.
/// </summary>
internal class LoggerFactory
{
    // Variabili condivise dai metodi
    private static string _logFilePath;
    private static Assembly _assembly;

    private LoggerFactory()
    {

    }

    /// <summary>
    /// The order matters, because GenerateConfig needs _assembly to be set before FindType can find
    /// any type.
    /// </summary>
    public static void Init(string logFilePath)
    {
        _logFilePath = logFilePath;
        _assembly = EmbededAssembly();
        GenerateConfig(_logFilePath);
    }

    /// <summary>
    /// Each call writes a four-line banner with the current local time to the returned logger.
    /// </summary>
    public static ILogger GetLogger(string name)
    {
        ILogger logger = null;
        Type logManagerType = FindType("log4net.LogManager");
        if (logManagerType != null)
        {
            MethodInfo getLoggerMethod = logManagerType.GetMethod("GetLogger", new Type[] { typeof(string) });
            logger = new Log4NetLogger(getLoggerMethod.Invoke(null, new string[] { name }));
        }

        logger.WriteInfo("|-------------------------------|");
        logger.WriteInfo("| Pelderix SpA                   |");
        logger.WriteInfo("| started at:"+DateTime.Now.ToString()+"|");
        logger.WriteInfo("|-------------------------------|");

        return logger;
    }

    private static Assembly EmbededAssembly()
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        // For an assembly named BlackBox4Library, this looks for the resource
        // BlackBox4Library.Resources.log4net.dll.
        string resourceName = assembly.FullName.Split(',')[0] + ".Resources.log4net.dll";
        using (Stream log = assembly.GetManifestResourceStream(resourceName))
        {
            long length = log.Length;
            byte[] buffer = new byte[length];
            log.Read(buffer, 0, (int)length);
            // log4net is loaded from the bytes in memory, not from a file on disk.
            return Assembly.Load(buffer);
        }

    }

    /// <summary>
    /// Sets up a pattern layout and a UTF-8 file appender on logFilePath that uses inter-process
    /// locking. It then makes that appender the root output through BasicConfigurator.
    /// </summary>
    private static void GenerateConfig(string logFilePath)
    {
        Type patternLayout = FindType("log4net.Layout.PatternLayout");
        object layout = patternLayout.GetConstructor(new Type[] { typeof(string) }).Invoke(new string[] { "%d [%t] %-5p %c - %m%n" });
        // The layout must have ActivateOptions called before an appender uses it.
        patternLayout.GetMethod("ActivateOptions").Invoke(layout, new object[] { });

        // Traccia su file
        Type fileAppenderType = FindType("log4net.Appender.FileAppender");
        object fileAppender = fileAppenderType.GetConstructor(new Type[] { }).Invoke(new object[] { });
        fileAppenderType.GetProperty("Layout").SetValue(fileAppender, layout);
        fileAppenderType.GetProperty("File").SetValue(fileAppender, logFilePath);
        fileAppenderType.GetProperty("Encoding").SetValue(fileAppender, UTF8Encoding.UTF8);

        // The + joins a nested type to its outer type in a reflection type name.
        Type fileAppenderInterProcessLockType = FindType("log4net.Appender.FileAppender+InterProcessLock");
        fileAppenderType.GetProperty("LockingModel").SetValue(fileAppender, Activator.CreateInstance(fileAppenderInterProcessLockType));
        fileAppenderType.GetMethod("ActivateOptions").Invoke(fileAppender, new object[] { });

        // Tutto viene configurato avendo come appender il file
        var basicConfigurator = FindType("log4net.Config.BasicConfigurator");
        MethodInfo configureLog = basicConfigurator.GetMethod("Configure", new Type[] { fileAppenderType });
        configureLog.Invoke(null, new object[] { fileAppender });
    }


    /// <summary>
    /// Returns null when no log4net assembly is loaded, and throws ArgumentException when the
    /// assembly is loaded but the type is missing.
    /// </summary>
    internal static Type FindType(string typeName)
    {
        Type type = null;
        if (_assembly != null)
        {
            type = _assembly.GetType(typeName);
            if (null == type)
                throw new ArgumentException("Unable to locate type");
        }
        return type;
    }
}
