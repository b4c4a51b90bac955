/*
 * Runs SQL text through one OleDbCommand that uses the connection of the Connector passed to the
 * constructor. It can return the affected row count, a DataSet or its first table, or whether any
 * row exists. Each run sets CommandText first and then attaches the connector's transaction if one
 * has begun. Errors come back as DBException tagged with the failing operation. Dispose also
 * disposes the connector, so the commander owns it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using RalveVel;
using RalveVel.DB.Base;
using RalveVel.DB.Exceptions;


namespace FENDETRO.Context
{
	/// <summary>
	/// PELLATIAOleDbアクセス用のコマンドクラスです。
	/// </summary>
	/// <remarks>
	/// Connector オブジェクトを 引数に持ちます。
	/// </remarks>
	public class Commander:CommanderBase
	{
		#region Private
		private OleDbCommand  _command;
		private Connector _connector;
		#endregion

		#region コンストラクタ・デストラクタ
		/// <summary>
		/// PELLATIAOleDbCommand を初期化します。
		/// </summary>
		/// <param name="Connector">connector オブジェクト</param>
		public Commander(FENDETRO.Context.Connector Connector)
		{
			_connector = Connector;

			_command = new OleDbCommand ();
			_command.Connection = (OleDbConnection)this._connector.Connection ;
			// If no transaction has begun yet, this is null and commands run outside a transaction
			// until TransactionSetting attaches one.
			_command.Transaction = (OleDbTransaction)_connector.TransactionObject ;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// OleDbCommand を 取得／指定 します。
		/// </summary>
		public OleDbCommand  CommandObject
		{
			set
			{
				_command =value ;
			}
			get
			{
				return _command;
			}
		}

		/// <summary>
		/// Connector プロパティ を　取得／指定します。
		/// </summary>
		public override RalveVel.DB.Base.ConnectorBase Connector
		{
			get
			{
				return _connector ;
			}
			set
			{
				// The cast throws InvalidCastException for any ConnectorBase that is not this
				// OleDb Connector.
				_connector =(Connector) value;
			}
		}

		/// <summary>
		/// OleDbParameterCollection プロパティ
		/// </summary>
		public OleDbParameterCollection  Parameters
		{
			get
			{
				return _command.Parameters;
			}
		}
		#endregion

		#region メソッド
		// Using Pattern
		/// <summary>
		/// Using 文で閉じる前に、Connector オブジェクトも解放します。
		/// </summary>
		public override void Dispose()
		{
			//インスタンスの解放
			this._command = null;
			// Disposing the connector closes its connection and rolls back a transaction still in
			// Begin state. Other commanders sharing the same connector can no longer use it.
			if (this._connector != null)
			{
				this._connector.Dispose();
				this._connector = null;
			}
		}

		/// <summary>
		/// SQLを実行して、影響を受けた行数を返します。
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>影響を受けた行数</returns>
		public override int Execute(string sql)
		{
			try
			{
				this._command.CommandText = sql;
				// The transaction is re-read on every run, so a transaction begun on the connector
				// after this commander was built is still applied.
				this.TransactionSetting();
				return this._command.ExecuteNonQuery ();
			}
			catch (System.Data.OleDb.OleDbException oex)
			{
				// Only OleDbException carries the provider ErrorCode into DBException; other
				// exceptions pass just their message.
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.EXECUTE_ERROR, oex.Message,oex.ErrorCode);
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.EXECUTE_ERROR, ex.Message);
			}
		}

		/// <summary>
		/// SQL文を実行して、DataTableを返します。
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>SQL文を実行して、DataTable</returns>
		public override DataTable GetDataTable(string sql )
		{
			// Tables[0] is read outside GetDataSet's try, so a query that returns no result set
			// throws IndexOutOfRangeException rather than DBException.
			return  this.GetDataSet(sql).Tables [0];
		}


		/// <summary>
		/// SQL文を実行して、DataSetを返します。
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>SQL文を実行して、DataSet </returns>
		public override DataSet GetDataSet (string sql )
		{
			try
			{
				_command.CommandText =sql;
				this.TransactionSetting();
				using(OleDbDataAdapter adpt = new OleDbDataAdapter (_command))
				{
					using(DataSet ds = new DataSet ())
					{
						adpt.Fill(ds);
						return ds;
					}
				}
			}
			catch (System.Data.OleDb.OleDbException oex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.GETDATASET_ERROR, oex.Message,oex.ErrorCode);
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.GETDATASET_ERROR, ex.Message);
			}
		}


		/// <summary>
		///SQL文を実行して、指定した条件に合致するデータがあるかを調べます。
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>条件に合致するデータが 存在するかどうか</returns>
		/// <remarks>データが 0件かどうかを調べます。</remarks>
		public override bool GetDataExists(string sql )
		{
			OleDbDataReader  reader=null;
			try
			{
				_command.CommandText =sql;
				this.TransactionSetting();
				reader = _command.ExecuteReader ();
				// Only the first row is read: true if the query returned at least one row, false
				// for zero rows.
				return reader.Read ();
			}
			catch (System.Data.OleDb.OleDbException oex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.GETDATAEXIST_ERROR, oex.Message,oex.ErrorCode);
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.GETDATAEXIST_ERROR, ex.Message);
			}
			finally
			{
				// The reader is closed even after a failure, because OleDb allows only one open
				// reader on a connection at a time.
				if (reader != null)
				{
					if (!reader.IsClosed)
						reader.Close();
					reader.Dispose();
				}
			}
		}

		#endregion

		#region Privateメソッド

		/// <summary>
		/// Transaction オブジェクトを コマンドオブジェクトに代入します。
		/// </summary>
		private void TransactionSetting()
		{
			// In any other state the command keeps whatever transaction it already holds.
			if ( _connector.TransactionStatus  == ConnectorBase.TrasactionStatusEnum.Begin)
			{
				_command.Transaction = (OleDbTransaction) _connector.TransactionObject;
			}
		}

		#endregion

	}//end of class

}//end of namespace
