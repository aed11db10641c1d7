/*
 * Loads RecommendTeam.txt into RecommendTeamInfo objects keyed by their type and looks them up by
 * type. Each '#' line becomes one object, and GetProperty returns null for an unknown type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
	public class RecommendTeamInfoMgr : Singleton<RecommendTeamInfoMgr>
	{
        Dictionary<uint, RecommendTeamInfo> propertyCfgList = new Dictionary<uint, RecommendTeamInfo>();
		public RecommendTeamInfoMgr()
		{
			Stream s = ResourceManager.Open("GameData/RecommendTeam.txt");
			StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);

			string line;
			char[] deli = { ' ', '\t' };

			while ((line = sr.ReadLine()) != null)
			{
				string[] items = line.Split(deli, StringSplitOptions.RemoveEmptyEntries);

				if (items.Length != 0 && "#" == items[0])
				{
                    RecommendTeamInfo mInfo = new RecommendTeamInfo(items);
                    // A later row with the same type overwrites the earlier one.
                    propertyCfgList[mInfo.type] = mInfo;
				}
			}

			sr.Close();
			sr.Dispose();

			s.Close();
			s.Dispose();
		}

	    /// <summary>
	    /// Empty; all loading happens in the constructor.
	    /// </summary>
	    public void Init()
	    {
	    }

        /// <summary>
        /// The enum is cast to uint, so each ERegionType value must match the type column to find a
        /// row.
        /// </summary>
        public RecommendTeamInfo GetProperty(PublicEnum.ERegionType type)
        {
            RecommendTeamInfo ret = null;
            if (propertyCfgList.TryGetValue((uint)type, out ret))
            {
                return ret;
            }
            return null;
        }

        public RecommendTeamInfo GetProperty(uint type)
        {
            RecommendTeamInfo ret = null;
            if (propertyCfgList.TryGetValue(type, out ret))
            {
                return ret;
            }
            return null;
        }


	}
}
