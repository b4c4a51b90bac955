/*
 * Declares the abstract base for classes that run SQL statements. Subclasses supply the connector,
 * Dispose, statement execution, and reads that return a DataTable, a DataSet or an existence
 * check. The three nested enums list column type names for Oracle, MySQL and SQL Server, so
 * callers can name a column type through this class.
 */
using System;
using System.Data;
namespace RalveVel.DB.Base
{
	/// <summary>
	/// SQLを実行するクラスの基底クラス。
	/// Connectorからトランザクションかコネクションを取得し、
	/// SQL文を実行するところまでを実装します。
	/// </summary>
	public abstract class CommanderBase : IDisposable
	{
		#region 定数定義

		#region Oracle用
		/// <summary>
		/// Oracle用の外部ライブラリから
		/// カラムの型をそのまま使えないため、
		/// Oracle用のライブラリから必要な部分だけを抜粋しました
		/// </summary>
		public enum OracleDbType
		{
			/// <summary>
			/// No member has an explicit value, so each takes its position (Bfile is 0, Blob is 1);
			/// inserting or reordering a member changes the integer value of every later member.
			/// </summary>
			Bfile,
			Blob,
			Byte,
			Char,
			Clob,
			Date,
			Decimal,
			Double,
			Int16,
			Int32,
			Int64,
			IntervalDS,
			IntervalYM,
			Long,
			LongRaw,
			Nchar,
			NCLob,
			NVarchar2,
			Raw,
			RefCursor,
			Single,
			TimeStamp,
			TimeStampLTZ,
			TimeStampTZ,
			Varchar2,
			XmlType
		}

		#endregion

		#region MySQL用

		/// <summary>
		/// MySQL用の外部ライブラリから
		/// カラムの型をそのまま使えないため、
		/// MySQL用のライブラリから必要な部分だけを抜粋しました
		/// </summary>
		public enum MySqlDBType
		{
			/// <summary>
			/// Values follow declaration order (Binary is 0, Bit is 1), so any stored or cast
			/// integer depends on this exact order.
			/// </summary>
			Binary,
			Bit,
			Blob,
			Byte,
			Date,
			Datetime,
			Decimal,
			Double,
			Enum,
			Float,
			Geometry,
			Int16,
			Int24,
			Int32,
			Int64,
			LongBlob,
			LongText,
			MediumBlob,
			MediumText,
			Newdate,
			NewDecimal,
			Set,
			String,
			Text,
			Time,
			Timestamp,
			TinyBlob,
			TinyText,
			UByte,
			UInt16,
			UInt24,
			UInt32,
			UInt64,
			VarBinary,
			VarChar,
			VarString,
			Year
		}

		#endregion

		#region SQLSERVER用

		/// <summary>
		/// SQLSERVER(MSDE)用の外部ライブラリから
		/// カラムの型をそのまま使えないため、
		/// SQLSERVER(MSDE)用のライブラリから必要な部分だけを抜粋しました
		/// </summary>
		public enum SqlDBType
		{
			/// <summary>
			/// Implicit values apply here too (BigInt is 0, Binary is 1); moving a member renumbers
			/// everything after it.
			/// </summary>
			BigInt, 
			Binary, 
			Bit, 
			Char, 
			DateTime, 
			Decimal, 
			Float, 
			Image, 
			Int, 
			Money, 
			NChar, 
			NText, 
			NVarChar, 
			Real, 
			SmallDateTime, 
			SmallInt, 
			SmallMoney, 
			Text, 
			Timestamp, 
			TinyInt, 
			Udt, 
			UniqueIdentifier, 
			VarBinary, 
			VarChar, 
			Variant,
			Xml
		}

		#endregion

		#endregion

		#region プロパティ

		/// <summary>
		/// コネクタ
		/// </summary>
		public abstract ConnectorBase Connector
		{
			// Both accessors are abstract, so each subclass must provide its own storage for the
			// connector.
			get;
			set;
		}
		
		#endregion

		#region abstract メソッド
		/// <summary>
		///  Disposeメソッド
		/// </summary>
		public abstract void Dispose();

		/// <summary>
		/// DBに対して、INSERT文、UPDATE文、DELETE文を実行をサブクラスに
		/// 実装させるために定義
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>影響を受けた行数</returns>
		public abstract int Execute(string sql);

		/// <summary>
		/// DatableをデータベースのSELECT文を実行して、Datatableに格納して返す。
		/// </summary>
		/// <param name="sql">SELECT文</param>
		/// <returns>DataTable</returns>
		public abstract System.Data.DataTable GetDataTable(string sql);

		/// <summary>
		/// DataSetをデータベースのSELECT文を実行して、DataSetに格納して返す。
		/// </summary>
		/// <param name="sql">SELECT文</param>
		/// <returns>DataTable</returns>
		public abstract System.Data.DataSet GetDataSet(string sql);

		/// <summary>
		/// データの存在チェック
		/// </summary>
		/// <param name="sql">検索SQL</param>
		/// <returns>true：存在する false：存在しない</returns>
		public abstract bool GetDataExists(string sql);
		#endregion
	}
}
