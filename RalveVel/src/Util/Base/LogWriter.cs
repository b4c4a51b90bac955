using System;
using System.IO;
namespace RalveVel.Util.Base
{
	/// <summary>
	/// ログを書き出すテキストファイルを保持するベースクラス
	/// </summary>

	public class LogWriter
	{
		#region プロパティ
		private string _outputpath;
		/// <summary>
		/// ログを書くディレクトリへのパス
		/// </summary>
		public string OutputPath
		{
			get
			{
				return _outputpath;
			}
			set
			{
				_outputpath = value;
			}
		}

		private string _filename;
		/// <summary>
		/// 出力するファイル名
		/// </summary>
		public string FileName
		{
			get
			{
				return _filename;
			}
			set
			{
				_filename = value;
			}
		}
		#endregion
		#region メソッド
		/// <summary>
		/// ログの書き込みメソッド
		/// </summary>
		/// <param name="Message"></param>
		public void Write(string Message)
		{
			// The time is read once, so the file's date and the line's time always agree.
			System.DateTime now = System.DateTime.Now;
			string d = now.ToString("yyyyMMdd");
			string currenttime = now.ToString("yyyy/MM/dd HH:mm:ss");
			currenttime += "\t";
			currenttime += Message;
			try 
			{
				// Appends to OutputPath\FileName + yyyyMMdd + ".log", e.g. "err" on 2024-03-05
				// gives err20240305.log; a null path or name just yields a shorter file name.
				using(StreamWriter s = new StreamWriter(_outputpath+"\\"+_filename+d+".log",true))
				{
					try
					{
						s.WriteLine(currenttime);
					}
					catch(Exception ex)
					{
					
						Console.WriteLine(ex.Message);
					
					}
				}
			}
			catch(Exception ex)
			{
				// Failures to open or write are only echoed to the console, so logging never
				// throws to the caller.
				Console.WriteLine(ex.Message);
			}


		}
		#endregion
	}
}
