/*
 * Main opens one Commander on the first argument's connection and runs the remaining arguments in
 * order inside a single transaction, committing only after all succeed. A DBException skips the
 * commit, is logged and printed, and gives exit code 1.
 */
using System;
using System.Data;
using FENDETRO.Context;
using RalveVel.DB.Exceptions;
using RalveVel.Util;

namespace FENDETRO.Example
{
	/// <summary>
	/// 接続文字列と SQL 文を引数に取り、一つのトランザクションで順に実行します。
	/// </summary>
	class Program
	{
		/// <summary>
		/// Example.exe 接続文字列 SQL文...
		/// SELECT 文は各行の値をタブ区切りで、それ以外は影響を受けた行数を出力します。
		/// </summary>
		static int Main(string[] args)
		{
			try
			{
				// Disposing the commander disposes its connector, which rolls back an unfinished transaction.
				using (Commander commander = new Commander(new Connector(args[0])))
				{
					commander.Connector.BeginTrasaction();
					for (int i = 1; i < args.Length; i++)
					{
						// A statement counts as a query only if it starts with SELECT after
						// leading spaces, ignoring case; "  select 1" prints rows, while a WITH
						// query goes to Execute.
						if (args[i].TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
						{
							foreach (DataRow row in commander.GetDataTable(args[i]).Rows)
							{
								Console.WriteLine(string.Join("\t", row.ItemArray));
							}
						}
						else
						{
							Console.WriteLine(commander.Execute(args[i]));
						}
					}
					// This is reached only when no statement threw.
					commander.Connector.CommitTransaction();
				}
			}
			catch (DBException ex)
			{
				ErrorLogWriter.Instance.OutputPath = Environment.CurrentDirectory;
				ErrorLogWriter.Instance.FileName = "error";
				ErrorLogWriter.Instance.Write(ex);
				Console.WriteLine(ex.getErrorMessage());
				return 1;
			}
			return 0;
		}
	}
}
