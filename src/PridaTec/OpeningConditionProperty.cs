/*
 * Loads OpeningCondition.txt into a dictionary keyed by id and serves lookups and the entry count
 * from it. The constructor reads the whole file. Every line whose first whitespace-separated token
 * is "#" becomes an OpeningCondition built from all its tokens, and other lines are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ResourceControl;


namespace PridaTec
{
	public class OpeningConditionProperty : Singleton<OpeningConditionProperty>
	{
		public Dictionary<int, OpeningCondition> mOpeningCondition = new Dictionary<int, OpeningCondition>();
		public OpeningConditionProperty()
		{
			mOpeningCondition.Clear();
			Stream s = ResourceManager.Open("GameData/OpeningCondition.txt");

			StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);

			string line;
			char[] deli = {' ', '\t'};

			while ((line = sr.ReadLine()) != null)
			{
				string[] items = line.Split(deli, StringSplitOptions.RemoveEmptyEntries);

				if (items.Length != 0 && "#" == items[0])
				{
					OpeningCondition openingCondition = new OpeningCondition(items);
					// Add throws ArgumentException if two rows share an id, which aborts the load.
					mOpeningCondition.Add(openingCondition.id, openingCondition);
				}
			}

			sr.Close();
			sr.Dispose();

			s.Close();
			s.Dispose();
		}
		
		public OpeningCondition GetOpeningConditionById(int id) 
		{ 
			OpeningCondition ret = null;
			if (mOpeningCondition.TryGetValue(id,out ret)) 
			{ 
				return ret;
			}
			return null;
		}	

		public int GetSesTemNum()
		{
			return mOpeningCondition.Count;
		}

	}
} 
