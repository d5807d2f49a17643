using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Zalvivia.Logs
{
  /// <summary>
  /// Предоставляет методы и свойства для ведения журнала.
  /// </summary>
  public class ESLog
  {  
    private string _logFileName;

    /// <summary>
    /// Определяет формат метки времени записи.
    /// </summary>
    public static readonly string DateTimeFormat = "dd.MM.yyyy HH:mm:ss.fff";
    /// <summary>
    /// The timeout is in milliseconds; if the mutex is not obtained within it, the entry is
    /// silently dropped.
    /// </summary>
    private int _waitTimeout = 5000;
    /// <summary>
    /// Counted in lines, not bytes; once the file reaches this many lines it is moved to the
    /// archive.
    /// </summary>
    private int _maxSize = 10;
    /// <summary>
    /// Validated to 0 to 100 but never read in this class.
    /// </summary>
    private byte _truncLevel = 10;
    /// <summary>
    /// Исключения класса ESLog.
    /// </summary>
    public class ESLogException: Exception 
    {
      /// <param name="message">Сообщение исключения.</param>
      public ESLogException(string message) : base(message) {}
    }
    private bool _enabled = true;
   
    private string GetTimeMark()
    {
      return (UTCTimeMark) ?  DateTime.UtcNow.ToString(DateTimeFormat) : DateTime.Now.ToString(DateTimeFormat);
    }

    /// <summary>
    /// Определяет специфические символы.
    /// </summary>
    public static readonly string EscapeSymbols = "\\<>|";

    /// <summary>
    /// A backslash is escaped first so that later escapes are not doubled. For example, a&lt;b
    /// becomes a\&lt;b, matching the &lt; | &gt; field delimiters.
    /// </summary>
    private string PerformEscapes(string strMsg)
    {
      StringBuilder sb = new StringBuilder(strMsg);
      foreach (char c in EscapeSymbols)
        sb.Replace(c.ToString(), @"\" + c);
 
      return sb.ToString();
    }
    /// <summary>
    /// An unnamed mutex guards only this instance, not other processes.
    /// </summary>
    private Mutex _mutex = new Mutex();

    /// <summary>
    /// Определяет использование UTC времени
    /// </summary>
    public bool UTCTimeMark = false;

    /// <summary>
    /// Инициализирует новый экземпляр класса ESLog.
    /// </summary>
    public ESLog() 
    {
    }

    /// <summary>
    /// Создает запись в журнале.
    /// </summary>
    /// <param name="entryType">Тип записи.</param>
    /// <param name="entryMsg">Сообщение записи.</param>
    public void AddLogEntry(ESLogEntryType entryType, string entryMsg)
    {
      string type = "";
      switch(entryType)
      {
        case ESLogEntryType.AddInfo:
          type = "ADNFO";
          break;
        case ESLogEntryType.Error:
          type = "ERROR";
          break;
        case ESLogEntryType.Notification:
          type = "NOTFY";
          break;
        case ESLogEntryType.UserChoice:
          type = "USRCH";
          break;
        case ESLogEntryType.Warning:
          type = "WARNG";
          break;
        default:
          throw new ESLogException(string.Format("Не известный тип сообщения: {0}.", entryType));
      }
      AddLogEntry(type, entryMsg);
    }

    /// <summary>
    /// Создает запись в журнале.
    /// </summary>
    /// <param name="entryType">Тип записи.</param>
    /// <param name="entryMsg">Сообщение записи.</param>
    public void AddLogEntry(string entryType, string entryMsg)
    {
      if (!_enabled)
        return;
      if (string.IsNullOrEmpty(_logFileName))
        throw new ESLogException("Не присвоен путь к файлу журнала.");

      if (!_mutex.WaitOne(_waitTimeout, false))
        return;
      try
      {
          // Write and rotation failures are swallowed, so logging never throws past this point.
          try
          {
            using (FileStream fs = new FileStream(_logFileName, FileMode.Append, FileAccess.Write, FileShare.Read))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
              sw.WriteLine(string.Format("<{0}|{1}|{2}>", entryType, GetTimeMark(), PerformEscapes(entryMsg)));
            CheckAndTrunc();
          }
          catch
          {
          }
      }
     finally
      {
        _mutex.ReleaseMutex();
      }
    }

    private void CheckAndTrunc() 
    {
        try
        {
            // The whole file is read after every write in order to count lines.
            string[] entries = File.ReadAllLines(_logFileName, Encoding.Default);
            if (entries.Length >= _maxSize)
            {
                string dir = string.Format("{0}\\Logs", Application.StartupPath);
                // The colons from the time mark are replaced because Windows file names forbid
                // them. For example, 01.02.2024 10:20:30.000 becomes Log 01.02.2024
                // 10.20.30.000.txt.
                string fileName = string.Format("{0}\\Log {1}.txt", dir, GetTimeMark().Replace(":", "."));
                Directory.CreateDirectory(dir);
                File.WriteAllLines(fileName, entries, Encoding.Default);
                // The live log goes only once its archive copy is written.
                File.Delete(_logFileName);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Создает запись в журнале уведомлений.
    /// </summary>
    /// <param name="notification">Содержимое записи.</param>
    public void AddNotification(string notification)
    {
        AddLogEntry(ESLogEntryType.Notification, notification);
    }

    /// <summary>
    /// Создает запись в журнале ошибок.
    /// </summary>
    /// <param name="error">Содержимое записи.</param>
    public void AddError(string error)
    {
        AddLogEntry(ESLogEntryType.Error, error);
    }

    /// <summary>
    /// Возвращает или задает имя файла журнала.
    /// </summary>
    /// <value>Имя файла журнала.</value>
    public string LogFileName
    {
        get { return _logFileName; }
        set { _logFileName = value; }
    }

    /// <summary>
    /// Возвращает или задает период (в миллисекундах), в течение которого поток, обращающийся к журналу, 
    /// будет ожидать монопольный доступ к упорядоченной последовательности (мьютексу), следя за то, 
    /// чтобы монопольный доступ к журналу имело не больше одного потока. 
    /// </summary>
    /// <value>Количество милисекунд.</value>
    public int WaitTimeout
    {
      get { return _waitTimeout; }
      set { _waitTimeout = value; }
    }

    /// <summary>
    /// Возвращает или задает максимальный размер файла журнала.
    /// </summary>
    /// <value> Максимальный размер файла журнала в записях.</value>
    public int MaxSize
    {
      get { return _maxSize; }
      set { _maxSize = value; }
    }

    /// <summary>
    /// Возвращает или задает коэффициент сжатия при достижении максимального размера файла журнала.
    /// </summary>
    /// <value> Процент сжатия файла журнала.</value>
    /// <exception cref="System.ArgumentOutOfRangeException">Значение свойства должно быть не больше 100.</exception>
    public byte TruncLevel
    {
      get { return _truncLevel; }
      set 
      {
        if (value>100)
          throw new ArgumentOutOfRangeException("TruncLevel", "Значение свойства TruncLevel должно быть не больше 100.");
        _truncLevel = value;
      }
    }

    /// <summary>
    /// Определяет доступность ведения журнала.
    /// </summary>
    /// <value>Если равно true - ведение журнала доступно; false - недоступно.</value>
    public bool Enabled
    {
      get{return _enabled;}
      set{_enabled=value;}
    }
 
  }
}
