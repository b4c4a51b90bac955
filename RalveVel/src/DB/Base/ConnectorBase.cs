using System;
using System.Data;

namespace RalveVel.DB.Base
{
	/// <summary>
	/// DBへの接続情報を保持・管理するクラスの基底クラス。
	/// コネクション、トランザクションは内部に記憶しているオブジェクトが返され
	/// CommanderBaseに渡されます。
	/// CommanderBaseがトランザクションの有無に関わらず同じ処理ができるようにします。
	/// </summary>
	public abstract class ConnectorBase : IDisposable
	{
		#region 定数定義
		
		/// <summary>
		/// トランザクションのステータスを輩出する際の列挙値
		/// 
		/// Begin　トランザクション中
		/// End	　トランザクション中以外
		/// </summary>
		public enum TrasactionStatusEnum {End,Begin};

		#endregion

		#region プロパティ

		/// <summary>
		/// 接続文字列
		///	sqlserverの場合
		///　Data Source=PCNAME\SQLEXPRESS;Initial Catalog=DBNAME;User ID=SA;Password=PASSWORD
		///　OracleODPの場合
		///　User ID=USER1;Password=USER1;Data Source=ORADB;
		///　MySqlの場合
		///　host=localhost;user id=USER1;password=USER1;database=testdb;connection timeout=10
		/// </summary>
		public abstract string Connectionstring	{	set;	}

		/// <summary>
		/// Connection
		/// </summary>
		public abstract object Connection	{	get;set;	}

		/// <summary>
		/// コネクション情報の状態
		/// </summary>
		public abstract ConnectionState State	{	get;	}

		#endregion

		#region コンストラクタ・スタティックプロパティ・Dispose

		/// <summary>
		/// Dispose
		/// </summary>
		public abstract void Dispose();
	
		#endregion

		#region abstract メソッド
		/// <summary>
		///  トランザクション
		/// </summary>
		public abstract object TransactionObject	{	get;set;	}

		/// <summary>
		/// トランザクションステータス
		/// </summary>
		public abstract TrasactionStatusEnum TransactionStatus	{	get;	}

		/// <summary>
		/// トランザクションを開始する。
		/// </summary>
		public abstract void BeginTrasaction();

		/// <summary>
		/// トランザクションを破棄する。
		/// </summary>
		public abstract void RollBackTransaction();

		/// <summary>
		/// トランザクションを確定する。
		/// </summary>
		public abstract void CommitTransaction();


		#endregion
	}
}
