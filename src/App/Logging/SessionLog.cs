/*
 * Writes timestamped lines to a per-session log file in the configured logs folder, through one
 * shared instance whose start time names the file. Instance() creates that instance on its first
 * call and stamps its start time. WriteEntry and WriteLine both go through Append, which ensures
 * the folder and file exist before it appends. Errors during the write are passed to a log4net
 * logger instead of being thrown.
 */
using log4net;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using TheEdge.Helpers;

namespace App.Logging
{
  internal sealed class SessionLog
  {
    private static readonly ILog log;
    private static SessionLog instance;
    /// <summary>
    /// Decides which file is written to. An instance made with the public constructor keeps the
    /// default value, and so writes to session_00010101_000000.log until SetLastUpdated is called.
    /// </summary>
    private DateTime lastUpdated;

    static SessionLog()
    {
      log = GetLogger("SessionLog");
      instance = null;
    }

    public SessionLog()
    {
    }

    public static ILog GetLogger([CallerFilePath] string filePath = "")
    {
      return LogManager.GetLogger(filePath);
    }

    public static SessionLog Instance()
    {
      if (instance == null)
      {
        instance = new SessionLog();
        instance.SetLastUpdated(DateTime.Now);
      }

      return instance;
    }

    internal DateTime GetLastUpdated()
    {
      return this.lastUpdated;
    }

    internal void SetLastUpdated(DateTime value)
    {
      this.lastUpdated = value;
    }

    private string LogFilePath
    {
      get
      {
        DateTime started = this.GetLastUpdated();
        // A start time of 14:07:09 yields session_<yyyyMMdd>_140709.log, so changing lastUpdated
        // sends later writes to a different file.
        return Constants.PathSettings.LogsPath + "\\session_" + started.ToString("yyyyMMdd_HHmmss") + ".log";
      }
    }

    private string EntryPrefix
    {
      get
      {
        return String.Format("[{0}] ", this.Timestamp());
      }
    }

    private string LinePrefix
    {
      get
      {
        return String.Format("{0} ", this.Timestamp());
      }
    }

    private void EnsureLogFile()
    {
      if (!Directory.Exists(Constants.PathSettings.LogsPath))
      {
        Directory.CreateDirectory(Constants.PathSettings.LogsPath);
      }

      if (!File.Exists(this.LogFilePath))
      {
        // The file must exist before WriteEntry runs, because WriteEntry calls back into this
        // method through Append.
        File.Create(this.LogFilePath).Close();
        this.WriteEntry("Log started");
      }
    }

    internal void WriteEntry(string message)
    {
      string text = this.Combine(this.EntryPrefix, message);
      this.Append(text);
    }

    internal void WriteLine(string message)
    {
      string text = this.Combine(this.LinePrefix, message);
      this.Append(text);
    }

    private string Timestamp()
    {
      DateTime now = DateTime.Now;
      return now.ToString("HH:mm:ss.fff");
    }

    private void Append(string text)
    {
      // This call sits outside the try, so errors creating the folder or file reach the caller.
      this.EnsureLogFile();
      try
      {
        using (StreamWriter writer = new StreamWriter(this.LogFilePath, true))
        {
          writer.WriteLine(text);
          writer.Close();
        }
      }
      catch (Exception ex)
      {
        log.Error(ex);
      }
    }

    private string Combine(string prefix, string message)
    {
      return String.Format("{0}{1}", prefix, message);
    }
  }
}
