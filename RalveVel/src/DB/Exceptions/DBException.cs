namespace RalveVel.DB.Exceptions
{
	/// <summary>
	/// DB関連で発生する例外を制御する
	/// </summary>
	public class DBException : Util.CommonException
	{
		#region DBエラー種類
		/// <summary>
		/// DBエラー種類
		/// </summary>
		public enum DBErrorPlaceEnum 
		{
			/// <summary>
			/// Tells callers which stage failed; appending at the end keeps existing numeric values
			/// stable.
			/// </summary>
			CONNECT_ERROR,
			BEGIN_TRANSACTION_ERROR,
			COMMIT_TRANSACTION_ERROR,
			ROLLBACK_TRANSACTION_ERROR,
			EXECUTE_ERROR,
			GETDATATABLE_ERROR,
			GETDATASET_ERROR,
			GETDATAEXIST_ERROR
		}
		#endregion
		#region プロパティ
		private DBErrorPlaceEnum _errorplace;
		/// <summary>
		/// エラー発生箇所
		/// </summary>
		/// <returns></returns>
		public DBErrorPlaceEnum getErrorPlace()
		{
			return _errorplace;
		}
		#endregion
		#region コンストラクタ
		/// <summary>
		/// 標準コンストラクタ
		/// </summary>
		/// <param name="FunctionName">エラー発生関数名</param>
		/// <param name="ErrorPlace">エラー発生箇所</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		public DBException(string FunctionName,DBErrorPlaceEnum ErrorPlace,string ErrorMessage):base(FunctionName,ErrorMessage)
		{
			// The place is kept apart from the message so callers can branch on the failing stage
			// without parsing text.
			_errorplace = ErrorPlace;
		}

		/// <summary>
		/// エラーコードのコンストラクタ
		/// </summary>
		/// <param name="FunctionName">エラー発生関数名</param>
		/// <param name="ErrorPlace">エラー発生箇所</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		/// <param name="ErrorCode">エラーコード</param>
		public DBException(string FunctionName,DBErrorPlaceEnum ErrorPlace,string ErrorMessage,int ErrorCode):base(FunctionName,ErrorMessage,ErrorCode)
		{
			_errorplace = ErrorPlace;
		}
		/// <summary>
		/// StackTraceを格納するためのコンストラクタ
		/// </summary>
		/// <param name="St">スタックトレース情報</param>
		/// <param name="ErrorPlace">エラー発生箇所</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		public DBException(System.Diagnostics.StackTrace St ,DBErrorPlaceEnum ErrorPlace,string ErrorMessage):base(St,ErrorMessage)
		{
			// The function name is built from the first frames of the given trace, so build the
			// trace where the failure is caught.
			_errorplace = ErrorPlace;
		}

		/// <summary>
		/// StackTraceを格納するためのコンストラクタ
		/// </summary>
		/// <param name="St">スタックトレース情報</param>
		/// <param name="ErrorPlace">エラー発生箇所</param>
		/// <param name="ErrorMessage">エラーメッセージ</param>
		/// <param name="ErrorCode">エラーコード</param>
		public DBException(System.Diagnostics.StackTrace St ,DBErrorPlaceEnum ErrorPlace,string ErrorMessage,int ErrorCode):base(St,ErrorMessage,ErrorCode)
		{
			// Same as the constructor above, plus an explicit error code instead of the base
			// default.
			_errorplace = ErrorPlace;
		}
		#endregion
	}
}
