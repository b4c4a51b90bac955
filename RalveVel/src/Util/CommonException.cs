using System;
using System.Diagnostics;
using System.Text;

namespace RalveVel.Util
{
	/// <summary>
	/// 共通で利用するException
	/// </summary>
	public class CommonException:Exception
	{
		#region プロパティ
		/// <summary>
		/// スタックトレースの取得する回数
		/// <remark>
		/// Invoke,invoke,backinvokeの３つは毎回入ることが分かっているので
		/// 取得する回数は４回としています。
		/// </remark>
		/// </summary>
		protected const int STACK_LOOP_COUNT = 4;
		/// <summary>
		/// エラーが発生したプログラムの名前
		/// </summary>
		protected string 	_functionname;
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		protected string 	_errormessage;
		/// <summary>
		/// エラーコード
		/// </summary>
		protected int 		_errorcode;
		#endregion
		#region コンストラクタ
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CommonException()
		{
		
		}

		/// <summary>
		/// Returns null when the default constructor was used, since no field is set there.
		/// </summary>
		public string getFunctionName( )
		{
			return _functionname;
		}
		public string getErrorMessage ( )
		{
			return _errormessage;
		}
		public int getErrorCode()
		{
			return _errorcode;
		}
		/// <summary>
		/// 引数のあるコンストラクタ
		/// </summary>
		/// <param name="FunctionName">エラーが発生している関数名</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		public CommonException(string FunctionName,string ErrorMessage)
		{
			_functionname = FunctionName;
			_errormessage = ErrorMessage;
			// -1 marks "no code given", as in the trace-based constructor without a code.
			_errorcode = -1;
		}

		/// <summary>
		/// 引数のあるコンストラクタ(エラーコードあり)
		/// </summary>
		/// <param name="FunctionName">エラーが発生している関数名</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		public CommonException(string FunctionName,string ErrorMessage,int ErrorCode)
		{
			_functionname = FunctionName;
			_errormessage = ErrorMessage;
			_errorcode = ErrorCode;
		}

		/// <summary>
		/// StackTraceを格納するコンストラクタ
		/// </summary>
		/// <param name="St">StackTraceインスタンス</param>
		public CommonException(System.Diagnostics.StackTrace St,string ErrorMessage)

		{
			// For a trace of m frames this takes frames 0 to 3 in order, giving a string such as
			// "A;B;C;D;".
			_functionname = StackTraceResolution(St);
			_errormessage = ErrorMessage;
			_errorcode = -1;
		}
		/// <summary>
		/// StackTraceを格納するコンストラクタ
		/// </summary>
		/// <param name="St">StackTraceインスタンス</param>
		public CommonException(System.Diagnostics.StackTrace St,string ErrorMessage,int ErrorCode)

		{
			_functionname = StackTraceResolution(St);
			_errormessage = ErrorMessage;
			_errorcode = ErrorCode;
		}
		#endregion
		#region メソッド
		/// <summary>
		/// スタックトレースを解析してFunctionNameを作る。
		/// </summary>
		/// <remark>
		/// 利用するのは公開されているメソッドまで
		/// 呼び出したメソッドに向かっていくように文字列を連結して
		/// 取得する。
		/// </remark>
		private string StackTraceResolution(StackTrace St)
		{
			System.Text.StringBuilder sb = new StringBuilder();
			// Stops at four frames or earlier when the trace is shorter, so the result may be
			// empty for an empty trace.
			for(int i =0 ; i < STACK_LOOP_COUNT ; i++)
			{
				
				System.Diagnostics.StackFrame sf = St.GetFrame(i);
				if (sf == null)
				{
					break;
				}
				sb.Append(sf.GetMethod().ToString());
				sb.Append(";");
			}
			return sb.ToString();
		}
		#endregion
	}
}
