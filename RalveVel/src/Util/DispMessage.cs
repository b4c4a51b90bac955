using System;
using System.Windows.Forms;
using System.Collections;

namespace RalveVel.Util
{
	/// <summary>
	/// 共通メッセージの管理クラス
	/// </summary>
	public class DispMessage : IDisposable
	{
		#region メッセージ情報構造体
		/// <summary>
		/// メッセージ情報
		/// </summary>
		private struct MessageInfo
		{
			public string					Message;		// メッセージ
			public string					Caption;		// キャプチャ
			public MessageBoxIcon			Icon;			// アイコン
			public MessageBoxButtons		Button;			// 表示ボタン
			public MessageBoxDefaultButton	DefaultButton;	// 初期ボタン
		}
		#endregion

		#region メンバ変数
		private Hashtable _hashInfo = new Hashtable();
		#endregion

		#region メソッド
		/// <summary>
		/// 共通メッセージ表示
		/// </summary>
		/// <param name="strCode">メッセージID</param>
		/// <param name="arrParam">フォーマット文字列</param>
		/// <returns>選択ボタン</returns>
		public DialogResult Show(string strCode, params string[] arrParam)
		{
			try
			{
				// A missing code returns null and the unboxing cast throws, which the catch turns
				// into the "no message for ID" error.
				MessageInfo info = (MessageInfo)_hashInfo[strCode];
				// With no parameters the text is shown raw, so braces in stored messages only need
				// escaping when arguments are passed.
				switch(arrParam.Length)
				{
					case 0	:
						// フォーマット文字列無し
						return MessageBox.Show(info.Message, info.Caption, info.Button, info.Icon, info.DefaultButton);
					default :
						// フォーマット文字列有り
						return MessageBox.Show(string.Format(info.Message, arrParam), info.Caption, info.Button, info.Icon, info.DefaultButton);
				}
			}
			catch (NullReferenceException)
			{
				// メッセージIDが未登録 (other errors, such as a bad format, pass through as they are)
				throw new Exception( "メッセージID[" + strCode + "]に該当するメッセージが存在しません。");
			}
		}

		/// <summary>
		/// メッセージ情報要素追加
		/// </summary>
		/// <param name="strCode">メッセージコード</param>
		/// <param name="strMsg">出力メッセージ</param>
		/// <param name="strCap">メッセージキャプチャ</param>
		/// <param name="icon">アイコン</param>
		/// <param name="btn">表示ボタン</param>
		/// <param name="defBtn">初期ボタン</param>
		public void Add(string strCode, string strMsg, string strCap, MessageBoxIcon icon, MessageBoxButtons btn, MessageBoxDefaultButton defBtn)
		{
			MessageInfo info;
			info.Message		= strMsg;
			info.Caption		= strCap;
			info.Icon			= icon;
			info.Button			= btn;
			info.DefaultButton	= defBtn;
			// Hashtable.Add throws on a duplicate code, so each code can be registered only once.
			_hashInfo.Add(strCode, info);
		}
		
		/// <summary>
		/// メッセージ情報要素追加
		/// </summary>
		/// <param name="strCode">メッセージコード</param>
		/// <param name="strMsg">出力メッセージ</param>
		/// <param name="strCap">メッセージキャプチャ</param>
		/// <param name="icon">アイコン</param>
		/// <param name="btn">表示ボタン</param>
		public void Add(string strCode, string strMsg, string strCap, MessageBoxIcon icon, MessageBoxButtons btn)
		{
			MessageInfo info;
			info.Message		= strMsg;
			info.Caption		= strCap;
			info.Icon			= icon;
			info.Button			= btn;
			// Without an explicit default the first button is focused.
			info.DefaultButton	= MessageBoxDefaultButton.Button1;
			_hashInfo.Add(strCode, info);
		}
		#endregion

		#region コレクションプロパティ
		/// <summary>
		/// One shared table for the whole process; messages must be added before Show is called
		/// with their code.
		/// </summary>
		private static DispMessage _collection = new DispMessage();
		
		/// <summary>
		/// コレクション
		/// </summary>
		public static DispMessage Collection
		{
			get
			{
				return _collection;
			}
		}
		#endregion

		#region Disposeの実装
		/// <summary>
		/// DispMessageクラスの解放
		/// </summary>
		public void Dispose()
		{
			// After this Collection returns null for the rest of the process, because the static
			// instance is never recreated.
			_collection = null;
		}
		#endregion
	}
}
