/*
 * Uploads caller-supplied text to a configured address as a form post. Init reads
 * CollectUserInfoUrl from GameData/game.txt and then always attaches the component to the
 * GameManager object. ForceUpLoadMsg starts one upload coroutine per call, with no queue and no
 * limit on concurrent requests.
 */
using System.Collections;
using System.Collections.Generic;
using ResourceControl;
using System.Text;
using System.IO;
using UnityEngine;
using System;

namespace PridaTec
{
    //为了安全起见 抽出一个新的类进行处理关键信息上传
    public class CommonInfoUpload : MonoBehaviour {

        private static string UpLoadLogUrl = "http://203.0.113.157/UpLoad/UnityUpload.php";

        //启动时读取参数，参数在游戏目录下GameData文件夹下game.txt中
        // 支持此路径中添加文件，根据输入参数为文件名字增加，如果name已经存在则在此数据后面追加。
        //  CollectUserInfoUrl=上传地址
        //此为上传信息的路径，如果此处不填写无法进行上传操作。
        public static void Init()
        {
            string UpLoadLogUrl = "";

            StreamReader r =
                new StreamReader(ResourceManager.Open("GameData/game.txt"), Encoding.UTF8);
            string content = r.ReadLine();
            string[] strSplit = null;

            while (content != null)
            {
                strSplit = content.Split('=');

                if (strSplit[0] == "CollectUserInfoUrl")
                {
                    UpLoadLogUrl = Convert.ToString(strSplit[1]);
                }

                content = r.ReadLine();
            }

            // The static is overwritten even when the key is absent, which leaves it empty.
            CommonInfoUpload.UpLoadLogUrl = UpLoadLogUrl;
            
            GameManager.GetSingleton().gameObject.AddComponent<CommonInfoUpload>();
        }


        //可以调用此方法进行强制上传信息。
        public void ForceUpLoadMsg(string fileName,string context)
        {
            // fileName is sent in the "Name" field, and context as UTF-8 bytes in the "post"
            // binary field.
            StartCoroutine(UpLoadLog(context, fileName));
        }

        IEnumerator UpLoadLog(string text, string name)
        {
            yield return new WaitForEndOfFrame();

            byte[] bts = System.Text.Encoding.UTF8.GetBytes(text);

            WWWForm fm = new WWWForm();

            fm.AddField("Name", name);

            fm.AddBinaryData("post", bts);

            WWW r = new WWW(CommonInfoUpload.UpLoadLogUrl, fm);
            StartCoroutine(PostData(r));
        }

        /// <summary>
        /// Waits for the request to finish; the response is never read.
        /// </summary>
        IEnumerator PostData(WWW www)
        {
            yield return www;
        }


    }

}
