/*
 * Tests the error and action log writers and the message collection. The two log tests point a
 * shared writer instance at a new temporary folder, write entries, and read back today's file,
 * comparing each line after its 20-character timestamp. The message test answers a real message
 * box from a timer while Show blocks, and checks its caption, text and result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RalveVel.DB.Exceptions;
using RalveVel.Util;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// ログ、メッセージのテスト
	/// </summary>
	public class RalveVelTests
	{
		/// <summary>
		/// Length of the "yyyy/MM/dd HH:mm:ss\t" that starts every log line.
		/// </summary>
		private const int TIME_LENGTH = 20;

		/// <summary>
		/// フォルダにある、今日のログの行
		/// </summary>
		private static string[] ReadLog(string dir, string name)
		{
			// The file name is the writer's FileName, then today's date as eight digits, then
			// .log.
			return File.ReadAllLines(Path.Combine(dir, name + DateTime.Now.ToString("yyyyMMdd") + ".log"));
		}

		/// <summary>
		/// 新しい一時フォルダ
		/// </summary>
		internal static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void ErrorLog()
		{
			string dir = NewFolder();
			// The writer instance is shared across tests, so each test sets its own folder and
			// name before writing.
			ErrorLogWriter.Instance.OutputPath = dir;
			ErrorLogWriter.Instance.FileName = "err";
			ErrorLogWriter.Instance.Write(new DBException(new StackTrace(), DBException.DBErrorPlaceEnum.EXECUTE_ERROR, "bad sql", 19));
			ErrorLogWriter.Instance.Write(new Exception("plain"));
			// no function name: nothing follows the message
			ErrorLogWriter.Instance.Write(new CommonException());
			string[] lines = ReadLog(dir, "err");
			Assert.Equal(3, lines.Length);
			Assert.StartsWith(DateTime.Now.ToString("yyyy/MM/dd "), lines[0]);
			// The code 19 comes first, then the message, then the stack frames, starting with this
			// test method.
			Assert.StartsWith("19\tbad sql\tVoid ErrorLog();", lines[0].Substring(TIME_LENGTH));
			Assert.Equal("plain", lines[1].Substring(TIME_LENGTH));
			// With no message and no function name, only the code 0 and its tab remain.
			Assert.Equal("0\t", lines[2].Substring(TIME_LENGTH));
		}

		[Fact]
		public void ActionLog()
		{
			string dir = NewFolder();
			ActionLogWriter.Instance.OutputPath = dir;
			ActionLogWriter.Instance.FileName = "action";
			// With WARN as the default level, the DEBUG entry is dropped, so just one line is
			// written.
			ActionLogWriter.Instance.DefaultLogLevel = ActionLogWriter.ActionLogLevel.WARN;
			ActionLogWriter.Instance.Write(ActionLogWriter.ActionLogLevel.WARN, "kept");
			ActionLogWriter.Instance.Write(ActionLogWriter.ActionLogLevel.DEBUG, "dropped");
			string[] lines = ReadLog(dir, "action");
			Assert.Single(lines);
			Assert.Equal("[WARN]\tkept", lines[0].Substring(TIME_LENGTH));
		}

		[Fact]
		public void Messages()
		{
			// Button2 of YesNo is No, so clicking the focused button must give No.
			DispMessage.Collection.Add("Q001", "{0} を削除しますか？", "確認", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
			string caption = null;
			string text = null;
			// accepts the message box's default (focused) button once it is open
			Timer timer = new Timer();
			timer.Interval = 100;
			// A Windows Forms timer ticks on the message loop that the modal box runs, so this
			// handler runs while Show is still waiting.
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					// Stopping on the first form found means the box is answered only once.
					timer.Stop();
					caption = form.Text;
					// the text that Mono's message box form shows
					text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
					((IButtonControl)form.ActiveControl).PerformClick();
					break;
				}
			};
			timer.Start();
			// The argument fills {0} in the stored text.
			Assert.Equal(DialogResult.No, DispMessage.Collection.Show("Q001", "item"));
			timer.Dispose();
			Assert.Equal("確認", caption);
			Assert.Equal("item を削除しますか？", text);
			// An unknown ID throws a plain Exception whose message names the ID.
			Exception ex = Assert.Throws<Exception>(() => DispMessage.Collection.Show("missing"));
			Assert.Equal("メッセージID[missing]に該当するメッセージが存在しません。", ex.Message);
		}
	}
}
