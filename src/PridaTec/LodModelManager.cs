/*
 * Reads the model-name list in GameData/LodModels.txt once at construction and maps a model name
 * to its "_lod" variant when that variant is listed.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace PridaTec
{
	internal class LodModelManager : Singleton<LodModelManager>
	{
		private List<String>  mLodModels = new List<string>();
		
		public LodModelManager()
		{
			Stream fs = ResourceManager.Open("GameData/LodModels.txt");
			StreamReader reader = new StreamReader(fs, Encoding.UTF8);
			String line;        
			// Each line, untrimmed, becomes one list entry.
			while((line = reader.ReadLine()) != null)
			{ 
			    mLodModels.Add(line);
			}

			reader.Close();
			reader.Dispose();
			fs.Close();
			fs.Dispose();
		}
	
		public String getLodName(String str)
		{
			// For example, "tree" gives "tree_lod" only if that exact line was in the file, and
			// otherwise gives back "tree".
			String lodName = str + "_lod";

			if (mLodModels.Contains(lodName))
				return lodName;

			return str;
		}
	}
}
