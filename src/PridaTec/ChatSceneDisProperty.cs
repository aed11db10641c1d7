/*
 * Reads GameData/SceneChat.txt into a singleton dictionary saying which chat channels each scene
 * shows, keyed by scene ID and an extra state value. ChatSceneDisCfg keeps its channel list as
 * text and parses it again on each call to GetNowDisplayPinDao.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 每一个频道在各种场景下的可视性
    /// </summary>
    public class ChatSceneDisCfg
    {
        public int sceneID;                 //场景ID
        public string sceneName = "";       //场景名称，调试用
        public string disPinDao = "";       //在改场景下的可视频道
        public int externParam = 0;         // 额外参数（场景额外状态切屏用）

        /// <summary>
        /// The fields after "#" are scene ID, name, channel list and extra parameter, read by
        /// position.
        /// </summary>
        public ChatSceneDisCfg(string[] item)
        {
            int index = 1;
            sceneID = System.Convert.ToInt32(item[index++]);
            sceneName = item[index++];
            disPinDao = item[index++];
            externParam = System.Convert.ToInt32(item[index++]);
        }

        /// <summary>
        /// 获取该场景下可以显示的频道ID
        /// </summary>
        public List<int> GetNowDisplayPinDao()
        {
            // Without '|' the whole text is a single channel ID, e.g. "4" gives [4]; otherwise
            // "3|5|7" gives [3, 5, 7]. Each part must be an integer, or Convert.ToInt32 throws.
            List<int> disPds = new List<int>();
            //解析 disPingDao 得到频道ID数值
            if (!disPinDao.Contains("|"))
            {
                int value = System.Convert.ToInt32(disPinDao);
                disPds.Add(value);
            }
            else
            {
                string[] strPd = disPinDao.Split('|');
                for (int i = 0; i < strPd.Length; i++)
                {
                    int value = 0;
                    value = System.Convert.ToInt32(strPd[i]);
                    disPds.Add(value);
                }
            }
            return disPds;
        }
    }

    /// <summary>
    /// 聊天可视性数据表
    /// </summary>
    public class ChatSceneDisProperty : Singleton<ChatSceneDisProperty>
    {
        public Dictionary<int, ChatSceneDisCfg> dicChatScene = new Dictionary<int, ChatSceneDisCfg>();
        public ChatSceneDisProperty()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/SceneChat.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string line = null;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separator = new char[]
                {
					'\t'
				};
                // Only tabs separate fields here, so a scene name may contain spaces.
                string[] fields = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != 0 && "#" == fields[0])
                {
                    ChatSceneDisCfg cfg = new ChatSceneDisCfg(fields);
                    // The key is sceneID * 10 + externParam, e.g. scene 12 with parameter 3 is
                    // stored at 123; a later row with the same key replaces the earlier one.
                    dicChatScene[cfg.sceneID * 10 + cfg.externParam] = cfg;
                }
            }
        }
    }
}
