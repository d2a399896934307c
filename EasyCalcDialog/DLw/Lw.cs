 /*
  * Debug trace helpers. Lw is created for each class with a name and offers entry, exit and timing
  * calls, each of which builds an LwBuffer stamped with that name. The trace methods carry
  * Conditional attributes, so their calls and argument evaluation are removed from builds that do
  * not define DEBUG or UNMANAGETRACE. WriteFunction appends one time-stamped line per message to a
  * Shift_JIS text file in the install folder.
  */
 using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Collections;

using EasyCalcDialog.Define;

/// <summary>
///アプリケーション用の
///  CPDSetting とかに使うよー
///   デバックトレースする機能
///   
/// </summary>
namespace EasyCalcDialog.DLw
{
	#region class Lw
	/// <summary>
	/// Lw の概要の説明
	/// </summary>
	public class Lw
	{
		private string m_class_name="";
		/// <summary>
		/// Holds the entry times pushed by MethodInT and popped by MethodOutT, so each MethodOutT
		/// must follow its own MethodInT on the same instance, with nested pairs closing in reverse
		/// order.
		/// </summary>
		private Stack method_in_time_stack=new Stack(20);//スッタクのフレの初期値
		#region [methods]
		/// <summary>
		/// コンストラクタだよ〜ん
		/// </summary>
		public Lw(string class_name)
		{
			m_class_name = class_name;
		}

		public static void Dummy(Exception e)
		{
		}
		
		/// <summary>
		/// メソッドの開始をログ出力する
		/// </summary>
		/// <param name="method_name">Method Name</param>
		[Conditional("DEBUG")]
		public void MethodInT(string method_name)
		{
			// The time is pushed before the message is built, so the span measured later includes
			// the logging work.
			this.method_in_time_stack.Push(System.DateTime.Now);
			method_name = method_name + " method in";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(method_name);

		}
		/// <summary>
		/// メソッドの終了 を ログ出力
		/// </summary>
		/// <param name="method_name">Method Name</param>
		[Conditional("DEBUG")]
		public void MethodOutT(string method_name)
		{
			method_name = method_name + " method out";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(method_name);
			// Now minus the latest pushed time. The string is TimeSpan.ToString, then ".", then
			// the milliseconds: 1.25 seconds gives 00:00:01.2500000.250.
			TimeSpan span = System.DateTime.Now-(DateTime)this.method_in_time_stack.Pop();
			string end_time=span.ToString()+"."+span.Milliseconds.ToString();
			lwb.Add(" span_time:").Add(end_time);
		}
		/// <summary>
		/// スタート時間から現在時刻までをログ出力
		/// </summary>
		/// <param name="start_time">start time</param>
		[Conditional("DEBUG")]
			public void SpanTime(System.DateTime start_time)
		{
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			TimeSpan span = System.DateTime.Now-start_time;
			string end_time=span.ToString()+"."+span.Milliseconds.ToString();
			lwb.Add(" span_time:").Add(end_time);
		}

		/// <summary>
		/// メソッド入りはログ出力
		/// </summary>
		/// <param name="method_name">Method Name</param>
		[Conditional("DEBUG")]
		public void MethodIn(string method_name)
		{
			method_name = method_name + " method in";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(method_name);
		}

		/// <summary>
		/// メソッドを抜けますのログ
		/// </summary>
		/// <param name="method_name">Method Name</param>
		[Conditional("DEBUG")]
		public void MethodOut(string method_name)
		{
			method_name = method_name + " method out";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(method_name);
		}

		/// <summary>
		/// UNMANAGE→MANAGE
		/// </summary>
		/// <param name="api_function_name">Method Name</param>
		[Conditional("UNMANAGETRACE")]
		public void UnManagedAPICallIn(string api_function_name)
		{
			// These two calls exist only in builds that define UNMANAGETRACE, independently of
			// DEBUG.
			api_function_name = api_function_name + " unmanged api in";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(api_function_name);
		}

		/// <summary>
		/// MANAGE→UNMANAGE
		/// </summary>
		/// <param name="api_function_name">Method Name</param>
		[Conditional("UNMANAGETRACE")]
		public void UnManagedAPICallOut(string api_function_name)
		{
			api_function_name = api_function_name + " unmanged api out";
			LwBuffer lwb = new LwBuffer();
			lwb.m_class_name = m_class_name;
			lwb.Add(api_function_name);
		}
	

		/// <summary>
		/// スタックトレース
		/// </summary>
		public LwBuffer StackTrace()
		{
			LwBuffer lwb = new LwBuffer();
			return lwb;
		}
		
		/// <summary>
		/// Add
		/// </summary>
		/// <param name="o">出力データ</param>
		public LwBuffer Add(object o)
		{
			return (new LwBuffer());
		}
		#endregion

	}
	#endregion class Lw

	#region class LwBuffer

	public class LwBuffer
	{
		/// <summary>
		/// Set by Lw right after construction to the name that Lw was created with.
		/// </summary>
		public string m_class_name="";
		private System.Text.StringBuilder	sb = new System.Text.StringBuilder(150);	// バッファ

		public LwBuffer(string msg)
		{
		}
		
		public LwBuffer( )
		{
		}

		/// <summary>
		/// スタックトレース
		/// </summary>
		public LwBuffer StackTrace()
		{
			return this;
		}
		/// <summary>
		/// スタックトレース
		/// </summary>
		public LwBuffer StackTrace(Exception e)
		{
			return this;
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="o">出力データ</param>
		public LwBuffer Add(object o)
		{
			// Returns the same buffer so calls can chain, as in Add(" span_time:").Add(end_time).
			return this;
		}

		/// <summary>
		/// スタート時間から現在時刻までをログ出力
		/// </summary>
		/// <param name="start_time">start time</param>
		public LwBuffer SpanTime(System.DateTime start_time)
		{
			return this;
		}
			
		/// <summary>
		/// ログ出力
		/// </summary>
		[Conditional("DEBUG")]
		public void Commit()
		{
		}

		[Conditional("DEBUG")]
		public void Assert()
		{
		}
	}

	#endregion class LwBuffer

	#region class WriteFunction
	/// <summary>
	/// 処理は分けるよ〜
	/// </summary>
	internal class WriteFunction
	{
		/// <summary>
		/// ログ出力実体
		/// 
		/// ファイルストリーム取っ払い。
		/// streamreaderとかいうやつ
		/// </summary>
		/// <param name="sb_msg">メッセージ</param>
		[Conditional("DEBUG")]
		public static void Write (StringBuilder sb_msg,string class_name)
		{
			try
			{
				// Opens the file in append mode on every call; the install path from the registry
				// is joined with a backslash here.
				using (StreamWriter sw=new StreamWriter(APSTApplicationInfo.GetStartUpPath() + "\\" + "EasyDiaLog.txt", true, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{


					// 書込み
					string s_msg = sb_msg.ToString ();
					DateTime date_time = DateTime.Now;
					string end_time=date_time.ToString()+"."+date_time.Millisecond.ToString();
					// Pads by name length so the messages line up: names over 24 characters get
					// one tab, 17 to 24 get two, and shorter names three. A 20-character name
					// takes the middle branch.
					if(class_name.Length >24)
						sw.WriteLine (end_time + " " + class_name + "\t" + s_msg);
					else if(class_name.Length >16)
						sw.WriteLine (end_time + "\t " + class_name + "\t\t" + s_msg);
					else
						sw.WriteLine (end_time + "\t " + class_name + "\t\t\t" + s_msg);

					// Any I/O error, including failing to open the file, is swallowed so tracing
					// never stops the caller.
					sw.Flush ();				// バッファをフラッシュ
					sw.Close ();				// ファイルを閉じる
				}
			}
			catch (Exception )
			{
			}
		}
	}
	#endregion class WriteFunction
}
