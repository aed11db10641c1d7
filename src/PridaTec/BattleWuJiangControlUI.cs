/*
 * Builds three slot widgets from children named "0", "1" and "2", binding each to the WuJiang at
 * the same index with a slot number from 1 to 3. Each slot also receives the shared slot array and
 * backup queue. mWuJiang keeps the caller's array, so ChangeWJ reads whatever the caller has
 * swapped into it. It then refreshes every slot, and SetMainCommander moves the main markers
 * between slots.
 */
using UnityEngine;

namespace PridaTec
{
	public class BattleWuJiangControlUI : SubBaseUI
	{
		WuJiang[] mWuJiang;
		WuJiangBackupQueue mBackupQueue;
		public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[3];
		public BattleWuJiangControlUI(
			BaseUI baseUI, 
			GameObject root, 
			WuJiang[] wjs,
			WuJiangBackupQueue backupQueue,
            bool isChangeWJ = true,
            BattleType battleType = BattleType.BTTYPE_NONE
			)
			: base(baseUI, root)
		{
			mWuJiang = wjs;
			mBackupQueue = backupQueue;

			for (int i = 0; i < mBattleWuJiangUI.Length; i++)
            {
                // wjs needs at least three entries, one per slot.
                mBattleWuJiangUI[i] = new BattleWuJiangUI(baseUI, root.transform.FindChild(i.ToString()).gameObject, wjs[i], i+1,isChangeWJ, null, battleType);
				mBattleWuJiangUI[i].mParentArray = mBattleWuJiangUI;
				mBattleWuJiangUI[i].mWuJiangBackupQueue = backupQueue;
            }
		}

		public override void Destory()
		{
			for (int i = 0; i < mBattleWuJiangUI.Length; i++)
			{
				if (mBattleWuJiangUI[i] != null)
				{
					mBattleWuJiangUI[i].Destory();
					mBattleWuJiangUI[i] = null;
				}
			}
		}

		/// <summary>
		/// Each slot is compared against wj before RefreshWJ replaces its WuJiang, so the drag-down
		/// prompt is cleared on the slot that still showed wj. Only the slot at mainIndex hides its
		/// switch-main prompt; the others show it.
		/// </summary>
		public void ChangeWJ(WuJiang wj, int mainIndex)
		{
			for (int i = 0; i < mBattleWuJiangUI.Length; i++)
			{
				if (wj == mBattleWuJiangUI[i].mWuJiang)
				{
					mBattleWuJiangUI[i].ShowDragDownPrompt(false);
				}
				mBattleWuJiangUI[i].RefreshWJ(mWuJiang[i]);

				if (i == mainIndex)
				{
					mBattleWuJiangUI[i].ShowSwitchMainPrompt(false);
				}
				else
				{
					mBattleWuJiangUI[i].ShowSwitchMainPrompt(true);
				}
			}

			mBackupQueue.Refresh();
		}

        public void Update()
        {
            for(int i = 0;i<mBattleWuJiangUI.Length;++i)
            {
                if(mBattleWuJiangUI[i]!=null)
                    mBattleWuJiangUI[i].Update();
            }
        }

		/// <summary>
		/// The slot holding wj gets the main marker and loses its switch prompt; other filled slots
		/// get the opposite. Slots with a null WuJiang are left untouched.
		/// </summary>
		public void SetMainCommander(WuJiang wj)
		{
			for (int i = 0; i < mBattleWuJiangUI.Length; ++i)
			{
				if (mBattleWuJiangUI[i] != null && mBattleWuJiangUI[i].mWuJiang != null && wj == mBattleWuJiangUI[i].mWuJiang)
				{
					mBattleWuJiangUI[i].ShowMainTiShi(true);
					mBattleWuJiangUI[i].ShowSwitchMainPrompt(false);
				}
				else if (mBattleWuJiangUI[i] != null && mBattleWuJiangUI[i].mWuJiang != null)
				{
					mBattleWuJiangUI[i].ShowMainTiShi(false);
					mBattleWuJiangUI[i].ShowSwitchMainPrompt(true);
				}
			}
		}

		public void ShowSwitchMainUI()
		{
		}
	}
}
