/*
 * Persists friend chat messages as tab-separated lines in ChatCache.txt under the user persistent
 * data path. Init reads every line once, counting them into iLength and passing each to
 * SplitFriendInfo, which groups the parsed messages into returnChatDict by target GUID. Saving
 * goes the other way: assigning a new dictionary to mPlayerChatDict stores it and calls save,
 * which flattens all its message lists and writes one line per message. The two dictionaries are
 * separate, so loaded messages reach playerChatDict only if a caller assigns them there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PridaTec;

namespace PridaTec
{
class FriendChatCacheManager:Singleton<FriendChatCacheManager>
{
    private Dictionary<uint, List<ChatContentProp>> playerChatDict = new Dictionary<uint, List<ChatContentProp>>();
    const uint MAX_CHAT_CACHE_COUNT = 50;
    /// <summary>
    /// Set by Init to the number of lines read. Once it reaches MAX_CHAT_CACHE_COUNT (50), the next
    /// save empties playerChatDict and writes no lines. Example: Init reads 50 lines, a new
    /// dictionary is assigned, and save clears it.
    /// </summary>
    uint iLength;
    String mCfgName = "ChatCache.txt";
    /// <summary>
    /// Filled only by SplitFriendInfo during Init; save never reads it.
    /// </summary>
    public Dictionary<uint, List<ChatContentProp>> returnChatDict = new Dictionary<uint, List<ChatContentProp>>();
    public void Init()
    {
        try
        {
            uint i = 0;
            String mCfgPath = ResourceControl.ResourceManager.GetUserPersistentDataPath(mCfgName);
            Debug.Log(mCfgPath+ "```````````````````");
            if (File.Exists(mCfgPath))
            {
                StreamReader sr = new StreamReader(mCfgPath);
                String input;
                // If UInt32.Parse fails on a line, the exception leaves this loop for the catch,
                // so later lines are not read and iLength is not set.
                while ((input = sr.ReadLine()) != null)
                {
                    
                    SplitFriendInfo(input);
                    i++;
                }
                iLength = i;
                sr.Close();
            }

        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
        }


    }

    public Dictionary<uint, List<ChatContentProp>> mPlayerChatDict
    {
        get { return this.playerChatDict; }
        // Saves only when a different dictionary object is assigned; changing the current
        // dictionary's contents in place does not trigger a save.
        set
        {
            if (this.playerChatDict != value)
            {
                this.playerChatDict = value;
                save();

            }

        }

    }

    private void save()
    {
        try
        {
            FileStream file = null;
            StreamWriter sw = null;
            List<ChatContentProp> savingChatList = new List<ChatContentProp>();

            ResourceControl.ResourceManager.CreateText(mCfgName, out file, out sw, 1);
            if (iLength >= MAX_CHAT_CACHE_COUNT)
            {
                playerChatDict.Clear();
                iLength = 0;
            }
            if (playerChatDict.Count != 0)
            {
                foreach (var list in playerChatDict.Values)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        savingChatList.Add(list[i]);
                    }
                }

            }

            for (int j = 0; j < savingChatList.Count; j++)
            {
                // The field order matches what SplitFriendInfo reads back. A tab inside Name,
                // Content or targetName yields more than seven fields on reload, and that line is
                // then skipped.
                sw.WriteLine(savingChatList[j].senderGUID + "\t" + savingChatList[j].Name + "\t" + savingChatList[j].Content + "\t" + savingChatList[j].ResID + "\t" + savingChatList[j].Level + "\t" + savingChatList[j].targetGUID + "\t" + savingChatList[j].targetName);
            }
            sw.Close();
            sw.Dispose();
            file.Close();
            file.Dispose();
        }
        catch (IOException e)
        {
            // Only IOException is caught here; other exceptions reach the caller of the setter.
            Debug.LogWarning(e.ToString());
            CommonUtils.DiskFullOper();
        }

    }
    public void Close()
    {

    }
    public void SplitFriendInfo(String line)
    {
        String[] info= line.Split('\t');
        // A line that does not split into exactly seven fields is ignored, and so is a message
        // whose targetGUID is 0.
        if (info.Length != 7)
        {
            return;
        }
        ChatContentProp chatUserChat = new ChatContentProp();
        chatUserChat.senderGUID = UInt32.Parse(info[0]);
        chatUserChat.Name = info[1];
        chatUserChat.Content = info[2];
        chatUserChat.ResID = UInt32.Parse(info[3]);
        chatUserChat.Level = UInt32.Parse(info[4]);
        chatUserChat.targetGUID = UInt32.Parse(info[5]);
        chatUserChat.targetName = info[6];
        List<ChatContentProp> tmpList = new List<ChatContentProp>();
        tmpList.Add(chatUserChat);
        if (chatUserChat.targetGUID != 0)
        {
            if (!returnChatDict.ContainsKey(chatUserChat.targetGUID))
            {
                returnChatDict.Add(chatUserChat.targetGUID, tmpList);
            }
            else
                returnChatDict[chatUserChat.targetGUID].Add(chatUserChat);

        }


    }
}
}
