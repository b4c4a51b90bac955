/*
 * Runs Connector and Commander against a new SQLite file for each test, covering connecting,
 * executing, reading tables and data sets, existence checks, transactions, and what a DBException
 * carries. Each test gets its own database from NewDatabase and, where it needs rows, fills it
 * through Seed. Each test then checks that a failing call surfaces as a DBException whose error
 * place names the operation that failed.
 */
using System.Data;
using System.IO;
using FENDETRO.Context;
using RalveVel.DB.Base;
using RalveVel.DB.Exceptions;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// Connector と Commander のテスト (OLE DB の代わりに SQLite)
	/// </summary>
	public class ContextTests
	{
		/// <summary>
		/// The ErrorCode (HRESULT) that the SQLite provider gives its errors.
		/// </summary>
		private const int E_FAIL = unchecked((int)0x80004005);

		/// <summary>
		/// 一時フォルダの新しい SQLite ファイルへの接続文字列
		/// </summary>
		private static string NewDatabase()
		{
			// Each call makes a new empty folder, so no two tests share a file or see each other's
			// tables.
			return "Provider=Mono.Data.Sqlite;Data Source=" + Path.Combine(RalveVelTests.NewFolder(), "app.db");
		}

		/// <summary>
		/// item 表を作り、2行をパラメータで挿入して、影響を受けた行数を返します。
		/// </summary>
		private static int Seed(Connector connector)
		{
			Commander commander = new Commander(connector);
			commander.Execute("CREATE TABLE item (id INTEGER, name TEXT)");
			// These values are added after the CREATE TABLE has run, and AddWithValue ignores the
			// name, so they fill the four ? marks purely in the order added: rows (1, apple) and
			// (2, pear), and the insert reports 2.
			commander.Parameters.AddWithValue("id", 1);
			commander.Parameters.AddWithValue("name", "apple");
			commander.Parameters.AddWithValue("id", 2);
			commander.Parameters.AddWithValue("name", "pear");
			return commander.Execute("INSERT INTO item VALUES (?, ?), (?, ?)");
		}

		[Fact]
		public void Connect()
		{
			using (Connector connector = new Connector(NewDatabase()))
			{
				Assert.Equal(ConnectionState.Open, connector.State);
			}
			// The random folder is never created, so the provider cannot open a file inside it;
			// the constructor itself must throw, with CONNECT_ERROR and the provider's E_FAIL
			// code.
			string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "app.db");
			DBException ex = Assert.Throws<DBException>(() => new Connector("Provider=Mono.Data.Sqlite;Data Source=" + missing));
			Assert.Equal(DBException.DBErrorPlaceEnum.CONNECT_ERROR, ex.getErrorPlace());
			Assert.Equal(E_FAIL, ex.getErrorCode());
		}

		[Fact]
		public void Execute()
		{
			using (Connector connector = new Connector(NewDatabase()))
			{
				Assert.Equal(2, Seed(connector));
				Commander commander = new Commander(connector);
				// Only the row with id 2 matches, so exactly one row is affected.
				Assert.Equal(1, commander.Execute("UPDATE item SET name = 'fig' WHERE id = 2"));
				DBException ex = Assert.Throws<DBException>(() => commander.Execute("INSERT INTO missing VALUES (1)"));
				Assert.Equal(DBException.DBErrorPlaceEnum.EXECUTE_ERROR, ex.getErrorPlace());
				Assert.Equal(E_FAIL, ex.getErrorCode());
			}
		}

		[Fact]
		public void Query()
		{
			using (Connector connector = new Connector(NewDatabase()))
			{
				Seed(connector);
				Commander commander = new Commander(connector);
				// ORDER BY id puts the pear row at index 1.
				DataTable table = commander.GetDataTable("SELECT id, name FROM item ORDER BY id");
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("pear", table.Rows[1]["name"]);
				Assert.Equal(2, commander.GetDataSet("SELECT * FROM item").Tables[0].Rows.Count);
				DBException ex = Assert.Throws<DBException>(() => commander.GetDataTable("SELECT * FROM missing"));
				Assert.Equal(DBException.DBErrorPlaceEnum.GETDATASET_ERROR, ex.getErrorPlace());
			}
		}

		[Fact]
		public void Exists()
		{
			using (Connector connector = new Connector(NewDatabase()))
			{
				Seed(connector);
				Commander commander = new Commander(connector);
				Assert.True(commander.GetDataExists("SELECT * FROM item WHERE name = 'pear'"));
				// The rename to fig happened only in the Execute test's own database, so no row
				// matches here.
				Assert.False(commander.GetDataExists("SELECT * FROM item WHERE name = 'fig'"));
				DBException ex = Assert.Throws<DBException>(() => commander.GetDataExists("SELECT * FROM missing"));
				Assert.Equal(DBException.DBErrorPlaceEnum.GETDATAEXIST_ERROR, ex.getErrorPlace());
			}
		}

		[Fact]
		public void Transactions()
		{
			string database = NewDatabase();
			using (Connector connector = new Connector(database))
			{
				Seed(connector);
				// made before the transaction began, so it joins it
				Commander commander = new Commander(connector);
				// The rollback brings back both deleted rows, so the check passes; the committed
				// delete then leaves only id 2, and the last delete reports 1.
				connector.BeginTrasaction();
				commander.Execute("DELETE FROM item");
				connector.RollBackTransaction();
				Assert.True(commander.GetDataExists("SELECT * FROM item"));
				connector.BeginTrasaction();
				commander.Execute("DELETE FROM item WHERE id = 1");
				connector.CommitTransaction();
				Assert.Equal(1, commander.Execute("DELETE FROM item WHERE id = 2"));
			}
			// disposing the commander disposes its connector, which rolls the open transaction back
			Connector owned = new Connector(database);
			Commander last = new Commander(owned);
			owned.BeginTrasaction();
			// Both seeded rows are gone by now, so the final check finding no rows shows this
			// uncommitted insert was not kept.
			last.Execute("INSERT INTO item VALUES (3, 'fig')");
			last.Dispose();
			Assert.Null(owned.Connection);
			// the caller's own Dispose of the connector, as in nested using blocks, does nothing more
			owned.Dispose();
			Assert.Equal(ConnectorBase.TrasactionStatusEnum.End, owned.TransactionStatus);
			using (Commander check = new Commander(new Connector(database)))
			{
				Assert.False(check.GetDataExists("SELECT * FROM item"));
			}
		}

		[Fact]
		public void DBExceptionCarriesFunctionPlaceAndNoCode()
		{
			using (Connector connector = new Connector(NewDatabase()))
			{
				// No transaction was begun, so rolling back fails without any provider error, and
				// the code is -1.
				DBException ex = Assert.Throws<DBException>(() => connector.RollBackTransaction());
				Assert.Equal(DBException.DBErrorPlaceEnum.ROLLBACK_TRANSACTION_ERROR, ex.getErrorPlace());
				Assert.Equal(-1, ex.getErrorCode());
				// the first four frames, each followed by ';'
				string[] frames = ex.getFunctionName().Split(';');
				// Splitting four ';'-terminated frames yields five parts, the last one empty; the
				// first part is the method that threw, written as its return type and then its
				// signature.
				Assert.Equal(5, frames.Length);
				Assert.Equal("Void RollBackTransaction()", frames[0]);
				Assert.Equal("", frames[4]);
			}
		}
	}
}
