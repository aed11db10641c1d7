/*
 * Captures error and exception log messages and uploads them one at a time as form posts. Init
 * reads GameData/game.txt and attaches the component to the GameManager object only when
 * collection is switched on. Start registers HandleLog on Unity's threaded log callback, which may
 * run off the main thread, so HandleLog and Update share the static queue under a lock. Update
 * starts at most one upload at a time, and PostData clears the in-flight flag when the request
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
	public class CollectExceptionManager : MonoBehaviour
    {
		/// <summary>
		/// Set in Start to a fresh GUID without hyphens (32 hex characters) and used as the prefix
		/// of each upload name, so all uploads from one run share it.
		/// </summary>
		public static string mAuthor = "";

        //日志队列，异步线程时候在此进行插入，主线程时候进行读取并更新
	    private static Queue<string> mAllException = new Queue<string>();
        //日志数量上传服务器时候增加，在异步线程进行插入此处操作不进行多线程使用
        private static int mExceptionCount = 0;
        /// <summary>
        /// HandleLog clears this after queuing one message. No further message is accepted until
        /// the AcceptException setter makes it true again.
        /// </summary>
        private static bool mAcceptException = true;

        //UnityThreaded log 会使用子线程
        //UnityLog 仅仅在主线程调用
        //不要进行取交集的合并

        private static string UpLoadLogUrl = "http://203.0.113.157/UpLoad/UnityUpload.php";

        /// <summary>
        /// True while a request is in flight. Update won't start another upload until PostData
        /// clears it.
        /// </summary>
        private bool mUploading = false;

        //LogTerminal 启动时需要设置两个参数，参数在游戏目录下GameData文件夹下game.txt中
        //  CollectException=true|false       开启搜集异常功能标志
                                                                                // 效果如下：在ab模式下，将日志输出打印，将搜集到的log上传服务器，
                                                                                // 有两排四列进行查看，第一列为log时间，第二列为错误类型，
                                                                                // 第三列为程序员进行标志，第四列为log日志的上传时间。
        //  CollectExceptionUrl=上传地址
                                                                                //此为上传日志的路径，如果此处不填写无法进行上传操作。
        public static bool AcceptException
        {
            set
            {
                CollectExceptionManager.mAcceptException = value;
            }
        }

        public static void Init()
        {
            bool open = false;
            // This local shadows the static field. The static is assigned only when collection is
            // on; otherwise its initializer value stays.
            string UpLoadLogUrl = "";

            StreamReader r =
                new StreamReader(ResourceManager.Open("GameData/game.txt"), Encoding.UTF8);
            string content = r.ReadLine();
            string[] strSplit = null;

            while (content != null)
            {
                // Each line is split on '=', so a value that itself contains '=' keeps only its
                // first segment. A matching key must be followed by '=' and a value.
                strSplit = content.Split('=');

                if (strSplit[0] == "CollectException")
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case and throws
                    // FormatException for anything else.
                    open = Convert.ToBoolean(strSplit[1]);
                }      
                else if (strSplit[0] == "CollectExceptionUrl")
                {
                    UpLoadLogUrl = Convert.ToString(strSplit[1]);
                }

                content = r.ReadLine();
            }

            if (open)
            {
                //挂载上传组件
                GameManager.GetSingleton().gameObject.AddComponent<CollectExceptionManager>();
                CollectExceptionManager.UpLoadLogUrl = UpLoadLogUrl;
            }
        }


        void Start()
        {
            mAuthor = Guid.NewGuid().ToString().Replace("-", "");
            Application.logMessageReceivedThreaded += HandleLog;
        }

        private void Update()
        {
            lock (CollectExceptionManager.mAllException)
            {
                if (CollectExceptionManager.mAllException.Count > 0 && !this.mUploading)
                {
                    if(!this.mUploading)
                    {
                        this.mUploading = true;                        
                        string message = CollectExceptionManager.mAllException.Dequeue();
                        // The upload name is the run id, a space, and the current time formatted
                        // as year-month-day hour-minute-second with hyphens.
                        StartCoroutine(UpLoadLog(message, mAuthor + " " + CommonUtils.TimeNow.ToString("yyyy-MM-dd HH-mm-ss")));
                    }
                }
            }
        }

        void HandleLog(string logString, string stackTrace, LogType type)
        {
            lock (CollectExceptionManager.mAllException)
            {
                // At most ten messages are ever queued per process, because the count is only ever
                // raised. Each reopening through AcceptException admits one more message within
                // that limit.
                if (CollectExceptionManager.mExceptionCount < 10)
                {
                    //为了精确不轻易接收到的log
                    if (type == LogType.Error
                        || LogType.Exception == type)
                    {
                        if (CollectExceptionManager.mAcceptException)
                        {
                            CollectExceptionManager.mAllException.Enqueue("Type : \n" + type.ToString() + "\nLog : \n" + logString + "\nStack : \n" + stackTrace + "\n");
                            CollectExceptionManager.mExceptionCount++;
                            CollectExceptionManager.mAcceptException = false;
                        }
                    }
                }
            }
        }

        IEnumerator UpLoadLog(string text, string name)
        {
            // The form is built after the frame ends. The text is sent as UTF-8 bytes in a binary
            // field named "post".
            yield return new WaitForEndOfFrame();

            byte[] bts = System.Text.Encoding.UTF8.GetBytes(text);

            WWWForm fm = new WWWForm();

            fm.AddField("Name", name);

            fm.AddBinaryData("post", bts);

            WWW r = new WWW(CollectExceptionManager.UpLoadLogUrl, fm);
            StartCoroutine(PostData(r));
        }

        IEnumerator PostData(WWW www)
        {
            yield return www;
            // This runs once the request finishes, whether it succeeded or not, so a failed upload
            // doesn't block the rest of the queue.
            this.mUploading = false;
        }
    }
}
