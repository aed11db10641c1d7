/*
 * Loads the login-side settings from GameData/game.txt once, when the singleton is first built.
 * Each line is read as key=value and only the value is kept. Values go to fields purely by line
 * position, so the file must list these fourteen values in this order. Lines after the fourteenth
 * are ignored.
 */
namespace PridaTec
{
	using ResourceControl;
	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Generic;


	//登陆服数据读取\\
	public class GameCfg : Singleton<GameCfg>
	{
		public string ip;   //登陆服ip\\
		public string ip1;  //引擎初始化传入SDK的ip\\
		public string port; //登陆服端口\\

		public string centerServer_ip;   //中心服ip\\
		public string centerServer_port; //中心服端口\\

		public bool choice_server_login; //登陆知否选服\\


		public bool show_nonsdk_pwd_dlg;//是否显示非sdk的密码框\\

		public bool force_nonsdk;

		public bool CollectException;

		public bool MingJiangBlackAndTimeControl;//是否开启名将内测模式和防沉迷模式\\

		public bool ArenaTestMode; // 竞技场测试模式

		public string ServerListUrl; //服务器列表地址\\

		public string NoticeUrl; //链接跳转地址\\

		public string EventNoticeUrl; //公告活动跳转活动图片地址\\

		public GameCfg()
		{
			Stream file = ResourceManager.Open(@"GameData/game.txt");
			StreamReader sr = new StreamReader(file, Encoding.UTF8);


			string line;
			Queue<string> queue = new Queue<string>();

			// Every line, blank ones included, must carry a non-empty value after '='; otherwise
			// the split yields one element and reading index 1 throws.
			while ((line = sr.ReadLine()) != null)
			{
				// Everything after the first '=' is kept, so "a=b=c" yields "b=c".
				// The key name is never checked.
				string[] newLine = line.Split((new char[] { '=' }), 2, StringSplitOptions.RemoveEmptyEntries);
				queue.Enqueue(newLine[1]);
			}

			// If the file has fewer than fourteen lines, Dequeue throws InvalidOperationException
			// and the singleton is never built.
			ip = queue.Dequeue();
			ip1 = queue.Dequeue();
			port = queue.Dequeue();
			centerServer_ip = queue.Dequeue();
			centerServer_port = queue.Dequeue();
			// Convert.ToBoolean accepts only "True" or "False" in any case and throws
			// FormatException on anything else, such as "1".
			choice_server_login = Convert.ToBoolean(queue.Dequeue());
			show_nonsdk_pwd_dlg = Convert.ToBoolean(queue.Dequeue());
			force_nonsdk = Convert.ToBoolean(queue.Dequeue());
			CollectException = Convert.ToBoolean(queue.Dequeue());
			MingJiangBlackAndTimeControl = Convert.ToBoolean(queue.Dequeue());
			ArenaTestMode = Convert.ToBoolean(queue.Dequeue());

			ServerListUrl = queue.Dequeue();
			NoticeUrl = queue.Dequeue();
			EventNoticeUrl = queue.Dequeue();

			sr.Close();
			sr.Dispose();
			file.Close();
			file.Dispose();
		}
	}
}
