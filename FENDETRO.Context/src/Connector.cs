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
	/// NCEOLEDB用の Connector クラス です。
	/// </summary>
	public class Connector : ConnectorBase
	{
		#region Private
		/// <summary>
		/// Holds the connection opened in the constructor. Dispose closes it and sets it to null,
		/// so any later member call on this instance but Dispose throws.
		/// </summary>
		private OleDbConnection _cn;
		#endregion

		#region コンストラクタ・デストラクタ
		/// <summary>
		/// 指定された接続文字列で 接続を作成します。
		/// </summary>
		/// <param name="ConnectionString">接続文字列</param>
		public Connector(string ConnectionString)
		{
			// Only an OleDbException is wrapped here with its ErrorCode. Any other exception, such
			// as a malformed connection string, passes through unwrapped.
			try
			{
				_cn = new OleDbConnection(ConnectionString);
				_cn.Open();
			}
			catch (OleDbException oex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.CONNECT_ERROR, oex.Message,oex.ErrorCode);
			}
		}


		// Using Pattern
		/// <summary>
		/// 接続を解放します。
		/// </summary>
		/// <remarks>
		/// Using文で閉じる前に トランザクションが 終わっていなかったらロールバックを実行します。
		/// </remarks>
		public override void Dispose()
		{
			// Already disposed, e.g. by the Commander that owns this connector: nothing is left to do.
			if (_cn == null)
			{
				return;
			}
			try
			{
				//トランザクションが 終わっていなかったらロールバックを実行
				if (_transactionstatus == TrasactionStatusEnum.Begin)
				{
					// If the rollback fails, the DBException leaves Dispose after the connection is closed.
					this.RollBackTransaction();
				}
			}
			finally
			{
				//コネクションを閉じる
				_cn.Close();
				_cn = null;
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// OleDbConnection を取得／指定する接続文字列で設定します。
		/// </summary>
		public override object Connection
		{
			get
			{
				return _cn;
			}
			set
			{
				// A value that is not an OleDbConnection throws InvalidCastException here.
				_cn = (OleDbConnection)value;
			}
		}

		/// <summary>
		/// 接続状態 を 取得。
		/// </summary>
		public override System.Data.ConnectionState  State
		{
			get
			{
				return _cn.State;
			}
		}


		/// <summary>
		/// TransactionObject を 取得、指定する
		/// </summary>
		/// <remarks>Command에 세팅할때 캐스팅이 필요함</remarks>
		public override object TransactionObject
		{
			get
			{
				return _transaction;
			}
			set
			{
				// Only an OleDbTransaction is accepted. Setting it does not change
				// TransactionStatus.
				_transaction = (OleDbTransaction)value;
			}
		}

		/// <summary>
		/// ConnectionString を 再設定します。
		/// </summary>
		public override string Connectionstring
		{
			set
			{
				_cn.ConnectionString = value;
			}
		}


		private TrasactionStatusEnum _transactionstatus;
		/// <summary>
		/// トランザクションの状態 を 取得。
		/// </summary>
		public override TrasactionStatusEnum TransactionStatus
		{
			get
			{
				return _transactionstatus;
			}
		}

		private OleDbTransaction  _transaction;
		#endregion

		#region メソッド
		/// <summary>
		/// トランザクションを開始します。
		/// </summary>
		public override void BeginTrasaction()
		{
			try
			{
				// The status becomes Begin only after the provider has actually begun the
				// transaction. A failed begin leaves the previous status unchanged.
				_transaction = _cn.BeginTransaction();
				_transactionstatus = TrasactionStatusEnum.Begin;
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.BEGIN_TRANSACTION_ERROR, ex.Message);
			}
		}

		/// <summary>
		///トランザクションをロールバックします。
		/// </summary>
		public override void RollBackTransaction()
		{
			try
			{
				// Before any BeginTrasaction, _transaction is null. The resulting exception is
				// reported as a rollback DBException.
				_transaction.Rollback();
				_transactionstatus = TrasactionStatusEnum.End;
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.ROLLBACK_TRANSACTION_ERROR, ex.Message);
			}
		}

		/// <summary>
		///トランザクションをコミットします。
		/// </summary>
		public override void CommitTransaction()
		{
			try
			{
				_transaction.Commit();
				// The status is reset only on success, so after a failed commit it stays Begin,
				// and Dispose will attempt a rollback.
				_transactionstatus = TrasactionStatusEnum.End;
			}
			catch (Exception ex)
			{
				throw new DBException(new StackTrace(),DBException.DBErrorPlaceEnum.COMMIT_TRANSACTION_ERROR, ex.Message);

			}
		}
		#endregion

	}
}
