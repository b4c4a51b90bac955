// OLE DB stand-in: Windows' OLE DB providers cannot be had off Windows, so these classes stand in
// for the System.Data.OleDb members that Connector and Commander call. Each call is handed on to the
// ADO.NET provider that the connection string's Provider= names (registered with DbProviderFactories),
// e.g. "Provider=Mono.Data.Sqlite;Data Source=app.db".
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace System.Data.OleDb
{
	#region OleDbConnection
	/// <summary>
	/// Provider= で指定したプロバイダへの接続
	/// </summary>
	public class OleDbConnection
	{
		internal DbProviderFactory Factory;
		internal DbConnection Inner;

		/// <summary>
		/// 接続文字列から接続を作成します。
		/// </summary>
		public OleDbConnection(string ConnectionString)
		{
			this.ConnectionString = ConnectionString;
		}

		/// <summary>
		/// 接続文字列。Provider= 以外はプロバイダに渡します。
		/// </summary>
		public string ConnectionString
		{
			set
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = value;
				// An open connection is kept, so that the provider refuses the new string as OLE DB does.
				if (Inner == null || Inner.State == ConnectionState.Closed)
				{
					Factory = DbProviderFactories.GetFactory((string)builder["Provider"]);
					Inner = Factory.CreateConnection();
				}
				builder.Remove("Provider");
				Inner.ConnectionString = builder.ConnectionString;
			}
		}

		/// <summary>
		/// 接続状態
		/// </summary>
		public ConnectionState State
		{
			get { return Inner.State; }
		}

		/// <summary>
		/// 接続を開きます。
		/// </summary>
		public void Open()
		{
			try
			{
				Inner.Open();
			}
			catch (DbException ex)
			{
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// 接続を閉じます。
		/// </summary>
		public void Close()
		{
			Inner.Close();
		}

		/// <summary>
		/// トランザクションを開始します。
		/// </summary>
		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(Inner.BeginTransaction());
		}
	}
	#endregion

	#region OleDbTransaction
	/// <summary>
	/// プロバイダのトランザクション
	/// </summary>
	public class OleDbTransaction
	{
		internal DbTransaction Inner;

		internal OleDbTransaction(DbTransaction Inner)
		{
			this.Inner = Inner;
		}

		/// <summary>
		/// トランザクションを確定します。
		/// </summary>
		public void Commit()
		{
			Inner.Commit();
		}

		/// <summary>
		/// トランザクションを破棄します。
		/// </summary>
		public void Rollback()
		{
			Inner.Rollback();
		}
	}
	#endregion

	#region OleDbCommand
	/// <summary>
	/// SQL文とその ? に渡す値を保持し、実行の度にプロバイダのコマンドを作ります。
	/// </summary>
	public class OleDbCommand
	{
		private OleDbParameterCollection _parameters = new OleDbParameterCollection();

		/// <summary>
		/// 接続
		/// </summary>
		public OleDbConnection Connection { get; set; }

		/// <summary>
		/// トランザクション
		/// </summary>
		public OleDbTransaction Transaction { get; set; }

		/// <summary>
		/// SQL文
		/// </summary>
		public string CommandText { get; set; }

		/// <summary>
		/// ? に渡す値
		/// </summary>
		public OleDbParameterCollection Parameters
		{
			get { return _parameters; }
		}

		/// <summary>
		/// SQLを実行して、影響を受けた行数を返します。
		/// </summary>
		public int ExecuteNonQuery()
		{
			using (DbCommand command = CreateCommand())
			{
				try
				{
					return command.ExecuteNonQuery();
				}
				catch (DbException ex)
				{
					throw new OleDbException(ex);
				}
			}
		}

		/// <summary>
		/// SQLを実行して、結果を読むリーダを返します。
		/// </summary>
		public OleDbDataReader ExecuteReader()
		{
			DbCommand command = CreateCommand();
			try
			{
				return new OleDbDataReader(command, command.ExecuteReader());
			}
			catch (DbException ex)
			{
				command.Dispose();
				throw new OleDbException(ex);
			}
		}

		/// <summary>
		/// プロバイダのコマンドを作ります。
		/// </summary>
		internal DbCommand CreateCommand()
		{
			DbCommand command = Connection.Inner.CreateCommand();
			command.CommandText = CommandText;
			// A committed or rolled back transaction has no connection any more and is not used again.
			if (Transaction != null && Transaction.Inner.Connection != null)
			{
				command.Transaction = Transaction.Inner;
			}
			foreach (object value in _parameters.Values)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
			return command;
		}
	}
	#endregion

	#region OleDbParameterCollection
	/// <summary>
	/// ? に順に渡す値
	/// </summary>
	public class OleDbParameterCollection
	{
		internal List<object> Values = new List<object>();

		/// <summary>
		/// 次の ? に渡す値を追加します。OLE DB と同じく名前は使われません。
		/// </summary>
		public void AddWithValue(string parameterName, object value)
		{
			Values.Add(value);
		}
	}
	#endregion

	#region OleDbDataAdapter
	/// <summary>
	/// コマンドの結果を DataSet に格納します。
	/// </summary>
	public class OleDbDataAdapter : IDisposable
	{
		private OleDbCommand _command;

		/// <summary>
		/// SELECT 文のコマンドから作成します。
		/// </summary>
		public OleDbDataAdapter(OleDbCommand SelectCommand)
		{
			_command = SelectCommand;
		}

		/// <summary>
		/// 結果を DataSet に格納して、行数を返します。
		/// </summary>
		public int Fill(DataSet dataSet)
		{
			using (DbCommand command = _command.CreateCommand())
			using (DbDataAdapter adapter = _command.Connection.Factory.CreateDataAdapter())
			{
				adapter.SelectCommand = command;
				try
				{
					return adapter.Fill(dataSet);
				}
				catch (DbException ex)
				{
					throw new OleDbException(ex);
				}
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
		}
	}
	#endregion

	#region OleDbDataReader
	/// <summary>
	/// プロバイダのリーダ。閉じるときにそのコマンドも解放します。
	/// </summary>
	public class OleDbDataReader : IDisposable
	{
		private DbCommand _command;
		private DbDataReader _reader;

		internal OleDbDataReader(DbCommand Command, DbDataReader Reader)
		{
			_command = Command;
			_reader = Reader;
		}

		/// <summary>
		/// 次の行へ進みます。行が無ければ false。
		/// </summary>
		public bool Read()
		{
			return _reader.Read();
		}

		/// <summary>
		/// 閉じられているかどうか
		/// </summary>
		public bool IsClosed
		{
			get { return _reader.IsClosed; }
		}

		/// <summary>
		/// リーダを閉じます。
		/// </summary>
		public void Close()
		{
			_reader.Close();
			_command.Dispose();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			Close();
		}
	}
	#endregion

	#region OleDbException
	/// <summary>
	/// プロバイダのエラー。ErrorCode はプロバイダのエラーコードです。
	/// </summary>
	public class OleDbException : ExternalException
	{
		internal OleDbException(DbException ex) : base(ex.Message, ex.ErrorCode)
		{
		}
	}
	#endregion
}
