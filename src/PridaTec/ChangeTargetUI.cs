/*
 * Switches the lead hero's attack target, wjs[0], to the nearest other live enemy within
 * normalSkillAutoDistance. A bound button click posts EN_CHANGE_TARGET with a MoShi mode, and this
 * instance's own OnEvent handles it. Hero mode scans WUJIANG_TEAM_1 units with ResId below 1000;
 * any other mode scans MONSTER_TEAM_1. Chosen guids are kept in oldTargetlist so repeated presses
 * step through nearby units. The list is dropped after more than a second without a press, or once
 * every nearby unit has been visited, which restarts the cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace PridaTec
{
	public class ChangeTargetUI : SubBaseUI
	{
		public enum TargetModel
		{
			Handle, //手动
			Auto//自动
		}

		EventReceiver mEventReceiver = null;
		/// <summary>
		/// Only wjs[0] is read, so the array needs at least one element; a null first element turns
		/// every switch into a no-op.
		/// </summary>
		public WuJiang[] wjs;
		public ChangeTargetUI(BaseUI baseUI, GameObject root, WuJiang[] wujiangs) : base(baseUI, root)
		{
			mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_TARGET);
			wjs = wujiangs;
			// The UI object's name decides which button is bound: ZhanCalvaLinttle binds only the
			// hero button, PVEBattle binds only the monster button, and any other screen binds
			// both.
			if (baseUI.mUI2DBase.GameObject.name == "ZhanCalvaLinttle")
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild("QieHuanYingXiong").gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ChangeOnclick) });
			}
			else if (baseUI.mUI2DBase.GameObject.name == "PVEBattle")
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild("QieHuanGuaiWu").gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ChangeOnclick) });
			}
			else
			{
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild("QieHuanGuaiWu").gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ChangeOnclick) });
				Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild("QieHuanYingXiong").gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(ChangeOnclick) });
			}
		}
		public override void Destory()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_TARGET);
			mEventReceiver = null;
			base.Destory();
		}

		//切换数值
		float oldchangetargettime = 0;
		/// <summary>
		/// Guids chosen in the current cycle and excluded from later scans; oldchangetargettime
		/// above holds the real time of the last handled switch.
		/// </summary>
		List<int> oldTargetlist = new List<int>();

		private void ChangeOnclick(GameObject go)
		{
			Event cameraTweenEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_TARGET);
			// The mode comes from the button's name: QieHuanYingXiong contains YingXiong and
			// selects heroes, while QieHuanGuaiWu or any other name selects monsters.
			if (go.name.Contains("YingXiong"))
			{
				cameraTweenEvent.AddParam("MoShi", eChangeTargetModle.YINGXIOG);
			}
			else
			{
				cameraTweenEvent.AddParam("MoShi", eChangeTargetModle.GUAIWU);
			}
			Singleton<EventManager>.GetSingleton().PostEvent(cameraTweenEvent);
		}
		bool OnEvent(Event evt)
		{
			EEventName eventName = evt.GetName();
			switch (eventName)
			{
				case EEventName.EN_CHANGE_TARGET:
					// Presses more than one second apart start a new cycle: presses at 10.0 s and
					// 10.8 s share history, and a press at 12.0 s clears it. The timestamp is
					// refreshed on every event, so steady presses keep one cycle alive.
					float nowt = Time.realtimeSinceStartup;
					if (nowt - oldchangetargettime > 1f)
					{
						oldTargetlist.Clear();
					}
					oldchangetargettime = Time.realtimeSinceStartup;
					// MoShi must be boxed as eChangeTargetModle or the cast throws.
					eChangeTargetModle model = (eChangeTargetModle)evt.GetParam("MoShi");
					Unit newTarget = null;
					List<Unit> nearTargetList = new List<Unit>();
					float nowDistance = -1f;
					Dictionary<int, Unit> allUnits = Singleton<UnitManager>.GetSingleton().GetAllUnits();
					if (model == eChangeTargetModle.YINGXIOG)
					{
						foreach (var v in allUnits)
						{
							if (v.Value != null && v.Value.mTeam == UNIT_TEAM.WUJIANG_TEAM_1)
							{
								if (!v.Value.IsDie)
								{
									if (wjs[0] != null)
									{
										// The current target is excluded, so when it is the only
										// unit in range a press leaves the target unchanged.
										if (wjs[0].Target != v.Value)
										{
											if (v.Value.ResId < 1000)
											{
												if (!oldTargetlist.Contains(v.Value.GuidFromServer))
												{
													if (v.Value.Transform != null && wjs[0].Transform != null)
													{
														Vector3 p = v.Value.GetPosition();
														Vector3 p2 = wjs[0].GetPosition();
														if (Vector3.Distance(p, p2) <= Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
														{
															nearTargetList.Add(v.Value);
														}
													}
												}
											}
										}
									}
								}

							}
						}
					}
					else
					{
						foreach (var v in allUnits)
						{
							if (v.Value != null && v.Value.mTeam == UNIT_TEAM.MONSTER_TEAM_1)
							{
								if (!v.Value.IsDie)
								{
									if (wjs[0] != null)
									{
										if (wjs[0].Target != v.Value)
										{
											if (!oldTargetlist.Contains(v.Value.GuidFromServer))
											{
												if (v.Value.Transform != null && wjs[0].Transform != null)
												{
													Vector3 p = v.Value.GetPosition();
													Vector3 p2 = wjs[0].GetPosition();
													if (Vector3.Distance(p, p2) <= Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
													{
														nearTargetList.Add(v.Value);
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// When every unit in range was already visited, the history is cleared and the
					// same scan runs again, restarting the cycle; if still nothing qualifies, the
					// target stays as it was.
					if (nearTargetList.Count <= 0)
					{
						oldTargetlist.Clear();

						if (model == eChangeTargetModle.YINGXIOG)
						{
							foreach (var v in allUnits)
							{
								if (v.Value != null && v.Value.mTeam == UNIT_TEAM.WUJIANG_TEAM_1)
								{
									if (!v.Value.IsDie)
									{
										if (wjs[0] != null)
										{
											if (wjs[0].Target != v.Value)
											{
												if (v.Value.ResId < 1000)
												{
													if (!oldTargetlist.Contains(v.Value.GuidFromServer))
													{
														if (v.Value.Transform != null && wjs[0].Transform != null)
														{
															Vector3 p = v.Value.GetPosition();
															Vector3 p2 = wjs[0].GetPosition();
															if (Vector3.Distance(p, p2) <= Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
															{
																nearTargetList.Add(v.Value);
															}
														}
													}
												}
											}
										}
									}

								}
							}
						}
						else
						{
							foreach (var v in allUnits)
							{
								if (v.Value != null && v.Value.mTeam == UNIT_TEAM.MONSTER_TEAM_1)
								{
									if (!v.Value.IsDie)
									{
										if (wjs[0] != null)
										{
											if (wjs[0].Target != v.Value)
											{
												if (!oldTargetlist.Contains(v.Value.GuidFromServer))
												{
													if (v.Value.Transform != null && wjs[0].Transform != null)
													{
														Vector3 p = v.Value.GetPosition();
														Vector3 p2 = wjs[0].GetPosition();
														if (Vector3.Distance(p, p2) <= Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
														{
															nearTargetList.Add(v.Value);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// The nearest candidate wins, with ties going to the later one: the first
					// candidate seeds nowDistance, and each one at or below it replaces the
					// choice. With candidates at 5, 3 and 4 the pick goes 5, then 3, and 4 is
					// refused.
					foreach (var v in nearTargetList)
					{

						if (v != null && wjs[0] != null)
						{
							if (v.Transform != null && wjs[0].Transform != null)
							{
								Vector3 v1 = v.GetPosition();
								Vector3 v2 = wjs[0].GetPosition();
								float f = Vector3.Distance(v1, v2);
								if (nowDistance == -1)
								{
									nowDistance = f;
								}
								if (f <= nowDistance)
								{
									if (!v.IsDie)
									{
										if (wjs[0].Target == null || wjs[0].Target.GuidFromServer != v.GuidFromServer)
										{
											if (f <= Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
											{
												nowDistance = f;
												newTarget = v;
											}
										}
									}
								}

							}
						}
					}
					if (newTarget != null && wjs[0] != null)
					{


						// A candidate without a dynamic model is neither applied nor recorded, so
						// the next press may choose it again.
						if (newTarget.GetDynamicModel() != null)
						{
							wjs[0].Target = newTarget;
							// Recording the guid keeps this unit out of the next scan while the
							// cycle lasts.
							oldTargetlist.Add(newTarget.GuidFromServer);
							FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
							FxEffectManager.Instance().BattlefieldAttachPickedEffect(newTarget.GetDynamicModel().mGameObject);
						}

					}
					break;


			}
			return true;
		}
	}
}
