/*
 * Swaps a unit on the field with a substitute, for either the local side or the opposing side.
 * Each side's array uses slots 0-2 for field units, slot 3 for the next substitute and slot 4 for
 * a second one. RequestChangeWJ builds a swap message. In real PVP it sends that message to the
 * server; otherwise it hands the message to DoChangeWuJiang at once. DoChangeWuJiang routes by
 * player guid to ChangeMyPioneer or ChangeMatchPioneer. Both rotate the array, place and activate
 * the incoming unit at that side's change position, bench the outgoing unit, and notify AI, UI and
 * events.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ChangeWuJiangComponent : IComponent
    {
        /// <summary>
        /// Slot index of the last own-side swap. ChangeMyPioneer leaves it at 3 when the outgoing
        /// unit is not found in slots 0-2.
        /// </summary>
        public int mChangeIndex;
        private BaseController mController;
        private WuJiang[] myWuJiang;
        private WuJiang[] matchWuJiang;

        /// <summary>
        /// Where the incoming own-side unit is placed and how it faces. These stay at origin and
        /// identity until the owner sets them, and ChangeMyPioneer reads them at swap time.
        /// </summary>
        public Vector3 myChangePos = Vector3.zero;
        public Quaternion myChangeRotation = Quaternion.identity;

        /// <summary>
        /// Same as above for the opposing side, read by ChangeMatchPioneer.
        /// </summary>
        public Vector3 matchChangePos = Vector3.zero;
        public Quaternion matchChangeRotation = Quaternion.identity;

        /// <summary>
        /// matchWJ may be omitted. matchWuJiang is only reached when a player guid differs from the
        /// owner of own slot 0.
        /// </summary>
        public ChangeWuJiangComponent(BaseController controller, WuJiang[] myWJ, WuJiang[] matchWJ = null)
        {
            mController = controller;
            myWuJiang = myWJ;
            matchWuJiang = matchWJ;
        }

        public void RequestChangeWJ(int playerGuid, int wjGuid)
        {
            WuJiang[] wuJiangs = null;
            Vector3 changePos;
            Quaternion changeRotation;
            // The side is chosen by comparing against the owner of own slot 0. Any other guid is
            // treated as the opposing side, together with that side's change position.
            if (playerGuid == myWuJiang[0].ParentPlayerGUID)
            {
                wuJiangs = myWuJiang;
                changePos = myChangePos;
                changeRotation = myChangeRotation;
            }
            else
            {
                wuJiangs = matchWuJiang;
                changePos = matchChangePos;
                changeRotation = matchChangeRotation;
            }

            WuJiang wuJiang = null;
            // Only slots 0-2 are searched, so a substitute's guid never matches. If two slots
            // shared a guid, the later one would win.
            for (int i = 0; i < 3; i++)
            {
                if (wuJiangs[i] != null && wuJiangs[i].GuidFromServer == wjGuid)
                {
                    wuJiang = wuJiangs[i];
                }
            }

            // Nothing happens unless the unit is on the field and slot 3 holds a substitute. In
            // the message, commander is the outgoing unit and backup is the incoming one.
            if (wuJiang != null && wuJiangs[3] != null)
            {
                NetProto.MsgChangeWJNew reqChangeWJMsg = new MsgChangeWJNew();
                reqChangeWJMsg.player_guid = (uint)playerGuid;
                reqChangeWJMsg.commander = new CCMsgChangeWJInfo();
                reqChangeWJMsg.commander.wj = Skill.FillMessageData(wuJiang);
                reqChangeWJMsg.backup = new CCMsgChangeWJInfo();
                reqChangeWJMsg.backup.wj = Skill.FillMessageData(wuJiangs[3]);

                // In real PVP the message only goes to the server and nothing changes locally
                // here. Otherwise the same message is applied immediately.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChangeWuJiangNew,
                        reqChangeWJMsg, ENetSession.ENS_C2S);
                }
                else
                {
                    DoChangeWuJiang(reqChangeWJMsg);
                }
            }
        }

        public void DoChangeWuJiang(MsgChangeWJNew wjData)
        {
            // Messages without a backup are dropped. The side is decided by the same slot-0 owner
            // comparison as in RequestChangeWJ.
            if (wjData.backup != null)
            {
                if (wjData.player_guid == myWuJiang[0].ParentPlayerGUID)
                {
                    ChangeMyPioneer(wjData);
                }
                else
                {
                    ChangeMatchPioneer(wjData);
                }
            }
        }

        public void ChangeMyPioneer(MsgChangeWJNew wjData)
        {
            // The swap is accepted only when the incoming unit is exactly the one in own slot 3.
            if (wjData.commander == null || wjData.backup == null
                || wjData.backup.wj.fighter_guid != myWuJiang[3].GuidFromServer)
            {
                return;
            }

            mChangeIndex = 0;
            for (; mChangeIndex < 3; mChangeIndex++)
            {
                if (myWuJiang[mChangeIndex] != null && wjData.commander.wj.fighter_guid == myWuJiang[mChangeIndex].GuidFromServer)
                {
                    break;
                }
            }
            if (mChangeIndex == 3)
            {
                return;
            }

            WuJiang newWJ = null;
            WuJiang changeingInWJ = null;

            for (int i = 0; i < 3; ++i)
            {
                if (myWuJiang[i] != null && !myWuJiang[i].IsInDead)
                {
                    changeingInWJ = myWuJiang[i];
                    break;
                }
            }

            if (changeingInWJ == null)
            {
                changeingInWJ = myWuJiang[0];
            }

            newWJ = myWuJiang[mChangeIndex];

            // Rotation example: with [A,B,C,D,E] swapping B at slot 1 and E alive, the result is
            // [A,D,C,E,B]. If E is null or dead, the result is [A,D,C,B,E]. Either way the
            // outgoing unit gets a bench formation job, has its obstacle and agent closed, and is
            // deactivated.
            myWuJiang[mChangeIndex] = myWuJiang[3];
            if (myWuJiang[4] != null && !myWuJiang[4].IsInDead)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = newWJ;
                myWuJiang[4].setFormationJobOnBattle(4);//替补
                myWuJiang[4].CloseObstacleAndAgent();
                myWuJiang[4].SetActive(false);
            }
            else
            {
                myWuJiang[3] = newWJ;
                myWuJiang[3].setFormationJobOnBattle(3);//替补
                myWuJiang[3].CloseObstacleAndAgent();
                myWuJiang[3].SetActive(false);
            }


            // If the unit moved in from slot 3 is null or dead, its setup is skipped but the
            // rotation above still stands. Collision and the dynamic wall are reset before it is
            // moved to the change position, and real-PVP sync pushes that position at once.
            if (myWuJiang[mChangeIndex] != null && !myWuJiang[mChangeIndex].IsInDead)
            {
                myWuJiang[mChangeIndex].ResetToIdle();
                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(myWuJiang[mChangeIndex], true);
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.InvalidDynamicWall(myWuJiang[mChangeIndex].GetDynamicModel().GetGameObject().GetComponent<Collider>());

                myWuJiang[mChangeIndex].SetPosition(myChangePos);
                myWuJiang[mChangeIndex].SetRotation(myChangeRotation);
                myWuJiang[mChangeIndex].PlayChangeWJCome(true);
                if (myWuJiang[mChangeIndex].RealPVPsyncComponent != null)
                {
                    myWuJiang[mChangeIndex].RealPVPsyncComponent.SyncImmdiately();
                }

                // The health bar sprite and commander icon depend on whether the slot just filled
                // is the main commander slot. Only in that case is the attack control UI refreshed
                // for the new unit.
                UIProgressBar hpBar = myWuJiang[mChangeIndex]._headHp.HeadHpSilder as UIProgressBar;
                UISprite barBG = hpBar.foregroundWidget as UISprite;//(载入bar对象的时候， 处理下这个对象的BG)
                if (mChangeIndex == mController.MainCommandIndex)
                {
                    barBG.spriteName = "ZDJM_xuetiao_lv";
                    myWuJiang[mChangeIndex]._headHp.ShowMainCommanderIcon(true);

                    AttackControlUI atkUI = mController.mBattleUI.GetComponent<AttackControlUI>();
                    if (atkUI != null)
                    {
                        atkUI.Refresh(myWuJiang[mChangeIndex]);
                    }
                }
                else
                {
                    barBG.spriteName = "ZDJM_xuetiao_lan";
                    myWuJiang[mChangeIndex]._headHp.ShowMainCommanderIcon(false);
                }
            }

            // Every live field unit has its AI and formation job recomputed. The main commander
            // slot gets EAI_1, job 0 and the commander effect. The others get EAI_3 built on the
            // main commander and jobs numbered from 1 in slot order. Example: main commander at
            // slot 1 with slots 0 and 2 alive gives slot 0 job 1 and slot 2 job 2.
            int backupIdx = 1;
            for (int k = 0; k < 3; k++)
            {
                if (myWuJiang[k] != null && !myWuJiang[k].IsInDead)
                {
                    if (k == mController.MainCommandIndex)
                    {
                        myWuJiang[k].ChangeAI(EAiType.EAI_1);
                        myWuJiang[k].setFormationJobOnBattle(0);
                        FxEffectManager.Instance().AttachCommanderEffectToGameObj(myWuJiang[k].GetDynamicModel().GetGameObject());
                    }
                    else
                    {
                        (myWuJiang[k].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(mController.myWuJiang[mController.MainCommandIndex]);
                        myWuJiang[k].setFormationJobOnBattle(backupIdx++);
                    }
                }
            }

            // The second argument is 0 for the own side here and 1 in ChangeMatchPioneer.
            if (newWJ != null && !newWJ.IsInDead)
            {
                mController.PlayWuJiangLostEffect(newWJ, 0);
                newWJ.PlayChangeWJCome(false);
                newWJ.SetActive(false);
            }

            //计算消耗bug，走本地消耗的就要扣
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                // The cost is computed from the incoming unit, now in mChangeIndex, and the
                // outgoing unit. The floating-text event below repeats the same call on the same
                // post-swap arrangement.
                PlayState.mainPlayer.ModifyEnergy(-PlayState.mainPlayer.ChangeWJEnergyConsume(myWuJiang[mChangeIndex], newWJ), false, true);
            }
            //跑专属ai
            if (mController.GetComponent<PVPBattleMainPlayerAI>() != null)
            {
                mController.GetComponent<PVPBattleMainPlayerAI>().DoChangeWJ(wjData);
            }
            //UI显示的专属ai
            BattleWuJiangControlUI wuJiangControlUI = mController.mBattleUI.GetComponent<BattleWuJiangControlUI>();
            if (wuJiangControlUI != null)
            {
                wuJiangControlUI.ChangeWJ(newWJ, mController.MainCommandIndex);
            }
            //增加换切到的count
            SwitchMainCommanderComponent swichComponent = mController.GetComponent<SwitchMainCommanderComponent>();
            if (swichComponent != null)
            {
                // Each swap adds a configured amount from FightCfg to the switch counter.
                swichComponent.SwitchCount += Singleton<FightCfg>.GetSingleton().mChangeWJToSwitchNum;
            }
            //插入飘字event
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
            // The floating-text event is posted in both modes, with the cost negated.
            ev.AddParam("Count", -PlayState.mainPlayer.ChangeWJEnergyConsume(myWuJiang[mChangeIndex], newWJ));
            ev.AddParam("WJGuid", myWuJiang[mChangeIndex].GuidFromServer);
            Singleton<EventManager>.GetSingleton().PostEvent(ev);

            PlayState.mainPlayer.AddUseChangeWJCount();
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_QIEHUAN_SUCCESS));//通知指引 

            // The finish event, carrying incoming as "up" and outgoing as "down", is posted only
            // when the swap was applied locally.
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                Event evenet = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ChangeWJ_Finish);
                evenet.AddParam("up", myWuJiang[mChangeIndex]);
                evenet.AddParam("down", newWJ);
                Singleton<EventManager>.GetSingleton().PostEvent(evenet);
            }
        }

        public void ChangeMatchPioneer(MsgChangeWJNew wjData)
        {
            // Unlike the own side, the backup guid is not required to match slot 3 up front; the
            // block below tries to line it up.
            if (wjData.commander == null || wjData.backup == null)
            {
                return;
            }

            WuJiang newWJ = null;
            WuJiang lastWJ = null;

            //部分情况下，替补可能不在当前位置，先做检查并交换
            if (matchWuJiang[3] != null)
            {
                // If the incoming guid sits in slot 4 instead, slots 3 and 4 are exchanged so slot
                // 3 holds it, with newWJ borrowed as a temporary and reset. If the guid matches
                // neither slot, slot 3 is used as it stands.
                if (wjData.backup.wj.fighter_guid != matchWuJiang[3].GuidFromServer)
                {
                    if (matchWuJiang[4] != null && wjData.backup.wj.fighter_guid == matchWuJiang[4].GuidFromServer)
                    {
                        newWJ = matchWuJiang[3];
                        matchWuJiang[3] = matchWuJiang[4];
                        matchWuJiang[4] = newWJ;

                        newWJ = null;
                    }

                }
            }


            int changeIndex = 0;
            // If the commander is not found, changeIndex stays 3 and nothing changes.
            for (; changeIndex < 3; changeIndex++)
            {
                if (matchWuJiang[changeIndex] != null && matchWuJiang[changeIndex].GuidFromServer == wjData.commander.wj.fighter_guid)
                {
                    break;
                }
            }

            if (changeIndex == 3)
            {
                return;
            }

            lastWJ = null;
            for (int i = 0; i < 3; ++i)
            {
                if (matchWuJiang[i] != null && !matchWuJiang[i].IsInDead)
                {
                    lastWJ = matchWuJiang[i];
                }
            }

            if (lastWJ == null)
            {
                lastWJ = myWuJiang[0];
            }

            // Same rotation as ChangeMyPioneer. The field slot takes slot 3, and the outgoing unit
            // goes to slot 4 if slot 4 holds a live unit, otherwise to slot 3.
            newWJ = matchWuJiang[changeIndex];

            matchWuJiang[changeIndex] = matchWuJiang[3];

            if (matchWuJiang[4] != null && !matchWuJiang[4].IsInDead)
            {
                matchWuJiang[3] = matchWuJiang[4];
                matchWuJiang[4] = newWJ;
                matchWuJiang[4].setFormationJobOnBattle(4);//替补
                matchWuJiang[4].CloseObstacleAndAgent();
                matchWuJiang[4].SetActive(false);
            }
            else
            {
                matchWuJiang[3] = newWJ;
                matchWuJiang[3].setFormationJobOnBattle(3);//替补
                matchWuJiang[3].CloseObstacleAndAgent();
                matchWuJiang[3].SetActive(false);
            }


            if (matchWuJiang[changeIndex] != null && !matchWuJiang[changeIndex].IsInDead)
            {
                // Here the incoming unit's formation job is simply its slot index. No AI
                // reassignment or health bar styling is done for this side.
                matchWuJiang[changeIndex].setFormationJobOnBattle(changeIndex);
                matchWuJiang[changeIndex].ResetToIdle();
                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(matchWuJiang[changeIndex], true);
                (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.InvalidDynamicWall(matchWuJiang[changeIndex].GetDynamicModel().GetGameObject().GetComponent<Collider>());

                matchWuJiang[changeIndex].SetPosition(matchChangePos);
                matchWuJiang[changeIndex].SetRotation(matchChangeRotation);
                matchWuJiang[changeIndex].PlayChangeWJCome(true);
                if (matchWuJiang[changeIndex].RealPVPsyncComponent != null)
                {
                    matchWuJiang[changeIndex].RealPVPsyncComponent.SyncImmdiately();
                }
            }

            // The outgoing unit is also reset to idle before it is hidden.
            if (newWJ != null && !newWJ.IsInDead)
            {
                mController.PlayWuJiangLostEffect(newWJ, 1);
                newWJ.ResetToIdle();
                newWJ.SetActive(false);
                newWJ.PlayChangeWJCome(false);
            }

            //跑专属ai
            if (mController.GetComponent<PVPBattleAI>() != null)
            {
                // The opposing side's AI receives the incoming and outgoing units directly, along
                // with the message.
                mController.GetComponent<PVPBattleAI>().DoChangeWJ(wjData, matchWuJiang[changeIndex], newWJ);
            }
            // The change counter is keyed by the outgoing unit's player guid.
            Singleton<MatchPlayerManager>.GetSingleton().AddChangeWJCount(newWJ.ParentPlayerGUID);

            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                Event evenet = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ChangeWJ_Finish);
                evenet.AddParam("up", matchWuJiang[changeIndex]);
                evenet.AddParam("down", newWJ);
                Singleton<EventManager>.GetSingleton().PostEvent(evenet);
            }

        }
    }
}
