using System;
using RalveVel.DB.Exceptions;
namespace RalveVel.Util
{
	/// <summary>
	/// エラーログを書き出すためのクラス
	/// </summary>
	public class ErrorLogWriter : RalveVel.Util.Base.LogWriter
	{
		private static ErrorLogWriter _instance = null;
		/// <summary>
		/// シングルトンパターンのインスタンス
		/// </summary>
		public static ErrorLogWriter Instance
		{
			get 
			{ 
				// Lazy creation is unsynchronized; concurrent first calls can create separate
				// instances.
				if (_instance == null)
				{
					_instance = new ErrorLogWriter();
				}
				return _instance;
			}
		}

		/// <summary>
		/// エラーログ出力メソッド
		/// </summary>
		/// <param name="exception">System.Exception 例外</param>
		public void Write(System.Exception exception)
		{
			// Only the message text is logged; stack trace and inner exceptions are dropped.
			Write(exception.Message);
		}
		public void Write(CommonException exception)
		{
			string str = exception.getErrorCode().ToString()+"\t"+exception.getErrorMessage();
			// A null function name is treated like "", so no tab with an empty name is appended.
			if (!string.IsNullOrEmpty(exception.getFunctionName()))
			{
				str += "\t";
				str += exception.getFunctionName();
			}
			Write(str);
		}

		/// <summary>
		/// Overload resolution picks this for DBException; the error place is not written to the
		/// log.
		/// </summary>
		public void Write(DBException exception)
		{
			string str = exception.getErrorCode().ToString()+"\t"+exception.getErrorMessage();
			if (!string.IsNullOrEmpty(exception.getFunctionName()))
			{
				str += "\t";
				str += exception.getFunctionName();
			}
			Write(str);
		}
		#region Disposeの実装
		/// <summary>
		/// ErrorLogWriterクラスの解放
		/// </summary>
		public void Dispose()
		{
			// The next Instance call creates a writer without OutputPath or FileName set.
			_instance = null;
		}
		#endregion

	}
}
