/*
 * Writes action-log lines through the base LogWriter, prefixing each line with a level tag. One
 * lazily created static instance is shared. A message is written only if its level is at or above
 * the severity set in DefaultLogLevel.
 */
namespace RalveVel.Util
{
	/// <summary>
	/// 操作ログのクラス
	/// </summary>
	public class ActionLogWriter : RalveVel.Util.Base.LogWriter
	{
		#region ログレベル列挙型
		/// <summary>
		/// ログレベル列挙型
		/// </summary>
		public enum ActionLogLevel {FATAL,ERROR,WARN,INFO,DEBUG};
		#endregion

		#region プロパティ
		private static ActionLogWriter _instance = null;
		/// <summary>
		/// シングルトンパターンのインスタンス
		/// </summary>
		public static ActionLogWriter Instance
		{
			get 
			{ 
				if (_instance == null)
				{
					_instance = new ActionLogWriter();
				}
				return _instance;
			}
		}
		private ActionLogLevel _defaultloglevel = ActionLogLevel.DEBUG;
		/// <summary>
		/// デフォルトのログのレベル
		/// </summary>
		public ActionLogLevel DefaultLogLevel
		{
			get { return _defaultloglevel; }
			set { _defaultloglevel = value; }
		}
		#endregion
		#region メソッド

		/// <summary>
		/// ログのレベルをメッセージ用のテキストで返す。
		/// </summary>
		/// <param name="LogLevel"></param>
		/// <returns></returns>
		private string getLogHeaderMesseage(ActionLogLevel LogLevel)
		{
			switch(LogLevel)
			{
				case ActionLogLevel.FATAL:
					return "[FATAL]";
				case ActionLogLevel.ERROR:
					return "[ERROR]";
				case ActionLogLevel.WARN:
					return "[WARN]";
				case ActionLogLevel.INFO:
					return "[INFO]";
				case ActionLogLevel.DEBUG:
					return "[DEBUG]";
				// This branch is reached only for values outside the enum, such as a cast integer.
				default:
					return "NONE";
			}
		}
		
		/// <summary>
		/// ログの書き出し
		/// </summary>
		/// <param name="LogLevel">ログレベル</param>
		/// <param name="Message">メッセージ</param>
		public void Write(ActionLogLevel LogLevel,string Message)
		{
			// The enum runs from FATAL (0) to DEBUG (4). With the default DEBUG, every level is
			// written. With WARN (2), FATAL, ERROR and WARN pass, but INFO (3) is skipped.
			if (_defaultloglevel >=LogLevel)
			{
				// The base Write adds the date, time and a tab in front of this tagged text.
				Write(getLogHeaderMesseage(LogLevel)+"\t" + Message);
			}
		}
		#endregion

		#region Disposeの実装
		/// <summary>
		/// ActionLogWriterクラスの解放
		/// </summary>
		public void Dispose()
		{
			// Only the static reference is cleared. The next Instance call builds a fresh writer,
			// with the level back at DEBUG and OutputPath and FileName unset.
			_instance = null;
		}
		#endregion
	}
}
