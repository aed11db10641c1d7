/*
 * Reads a skill XML file from the resource system into an FxSkillLevels object, one level at a
 * time. DeserializeXML walks the skill list and passes each node to ParseFxSkill. ParseFxSkill
 * passes each phase node to ParseSkillPhase, which builds the phase's action, effect and sound
 * elements with their events and, for effects, an optional skill builder. The lower methods catch
 * nothing, so any parse error rises to DeserializeXML, which logs it, sets the caller's object to
 * null and returns false. An optional SkillPropertyCfg is passed down the chain so that an effect
 * naming a follow-up skill can record this skill as that skill's parent in the shared
 * SkillPropertyCfgMgr singleton.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class FxSkillSerializer
    {
        private string curSkillName;
        public bool SerializeBinary(string xmlFile, ref FxSkillLevels skillLevel)
        {
            return true;
        }
        //反序列化编辑器中需要
        public bool DeserializeBinary(string xmlFile, ref FxSkillLevels skillLevel)
        {
            return true;
        }

        public bool SerializeXML(string xmlFile, ref FxSkillLevels skillLevel)
        {
            return true;
        }
        //反序列化编辑器中需要
        public bool DeserializeXML(string xmlFile, ref FxSkillLevels skillLevel,SkillPropertyCfg cfg = null)
        {
            // When the resource is missing, the method returns false before touching anything, so
            // skillLevel keeps whatever the caller passed in; only the catch below clears it.
            if (!ResourceManager.Exist(xmlFile))
            {
                return false;
            }

            // Everything that can throw, including the nested ParseFxSkill and ParseSkillPhase
            // calls, runs inside this try. A missing required attribute or child, or an unparsable
            // number, boolean or enum name anywhere in the file, therefore fails the whole load
            // rather than skipping one node.
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, external DTDs or entities that the file references are not
                // fetched while loading.
                xmldoc.XmlResolver = null;
                Stream stream = ResourceManager.Open(xmlFile);
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);

                xmldoc.Load(sr);
                // The root must be FxSkillLevels with skillName, skillNum and skillList children.
                // SelectSingleNode returns null for a missing one, and the next member access on
                // it throws into the catch.
                XmlNode skillLevelsElem = xmldoc.SelectSingleNode("FxSkillLevels");
                XmlNode skillNameElem = skillLevelsElem.SelectSingleNode("skillName");
                XmlNode skillNumElem = skillLevelsElem.SelectSingleNode("skillNum");

                //并没有必要组技能等级这个类
                skillLevel.skillName = skillNameElem.InnerText;
                // XmlConvert parses in XML's culture-independent format, so "3" works but "3.0" or
                // an empty string throws.
                skillLevel.skillNum = XmlConvert.ToInt32(skillNumElem.InnerText);

                XmlNode skillListElem = skillLevelsElem.SelectSingleNode("skillList");
                int skillCount = skillListElem.ChildNodes.Count;
                // The list is replaced before any skill is added, so entries already on the
                // passed-in object are dropped rather than merged.
                skillLevel.skillList = new List<FxSkill>();
                // Each child of skillList goes to ParseFxSkill. Children it rejects are dropped
                // silently, for example a comment node, whose Name is "#comment". The rest are
                // added in document order.
                for (int i = 0; i < skillCount; i++)
                {
                    FxSkill skill = new FxSkill();
                    XmlNode skillNode = skillListElem.ChildNodes[i];
                    // cfg is passed down only so that effects with a follow-up skill id can
                    // register this skill as the follow-up's parent.
                    if (ParseFxSkill(skillNode, ref skill, xmlFile,cfg))
                    {
                        skillLevel.AddSkill(skill);
                    }
                }
                skillLevel.skillName = skillNameElem.InnerText;
                skillLevel.skillNum = XmlConvert.ToInt32(skillNumElem.InnerText);

                sr.Close();
                sr.Dispose();
                stream.Close();
                stream.Dispose();
            }
            catch (Exception exception)
            {
                Debug.LogError(xmlFile + " error:");

                // skillLevel is passed by ref, so on failure the caller's variable itself becomes
                // null, along with any skills already added. Callers must check the return value
                // before using it.
                skillLevel = null;

                return false;
            }
            return true;
        }

        public bool ParseFxSkill(XmlNode skillNode, ref FxSkill skill, string xmlFile, SkillPropertyCfg cfg)
        {
            // This name check is the only way the method returns false; any other problem in the
            // node throws instead.
            if (skillNode.Name != "FxSkill")
                return false;

            // The level attribute is required; if it is missing, the indexer returns null and
            // .Value throws up to DeserializeXML.
            skill.level = XmlConvert.ToInt32(skillNode.Attributes["level"].Value);

            // skillPhaseList must exist. ParseSkillPhase returns true on every path that does not
            // throw, so every phase that parses is added. An empty list still returns true and
            // gives a skill with no phases.
            XmlNode skillphaseListElem = skillNode.SelectSingleNode("skillPhaseList");
            int phaseCount = skillphaseListElem.ChildNodes.Count;
            for (int i = 0; i < phaseCount; i++)
            {

                XmlNode phaseNode = skillphaseListElem.ChildNodes[i];
                FxSkillPhase skillPhase = new FxSkillPhase();
                if (ParseSkillPhase(phaseNode, ref skillPhase, xmlFile, cfg))
                {
                    skill.AddSkillPhase(skillPhase);
                }
            }

            return true;
        }

        public bool ParseSkillPhase(XmlNode phaseNode, ref FxSkillPhase skillPhase, string xmlFile,SkillPropertyCfg cfg = null)
        {
            // Enum.Parse here is case-sensitive and throws on a name that SkillPhaseType lacks.
            // lifeTime and breakTime are required, and they are read with XmlConvert, so they need
            // '.' as the decimal separator whatever the machine culture.
            skillPhase.name = (SkillPhaseType)(Enum.Parse(typeof(SkillPhaseType), phaseNode.Attributes["name"].Value));
            skillPhase.lifeTime = XmlConvert.ToSingle(phaseNode.Attributes["lifeTime"].Value);
            skillPhase.breakTime = XmlConvert.ToSingle(phaseNode.Attributes["breakTime"].Value);

            //节点解析
            XmlNodeList actionListElem = phaseNode.SelectSingleNode("actionElemList").ChildNodes;
            int actionCount = actionListElem.Count;
            for (int i = 0; i < actionCount; i++)
            {
                XmlNode actionNode = actionListElem[i];
                FxSkillActionElement skillAction = new FxSkillActionElement();
                if (actionNode.Attributes["type"] != null)
                    skillAction.type = actionNode.Attributes["type"].Value;

                if (actionNode.Attributes["name"] != null)
                    skillAction.name = actionNode.Attributes["name"].Value;

                // XmlConvert.ToBoolean accepts only "true", "false", "1" and "0"; a value like
                // "True" throws.
                if (actionNode.Attributes["loop"] != null)
                    skillAction.loop = XmlConvert.ToBoolean(actionNode.Attributes["loop"].Value);
                if (actionNode.Attributes["beblocked"] != null)
                    skillAction.beblocked = XmlConvert.ToBoolean(actionNode.Attributes["beblocked"].Value);

                //事件节点
                XmlNodeList actionEventListElem = actionNode.SelectSingleNode("eventList").ChildNodes;
                int actionEventCount = actionEventListElem.Count;
                for (int j = 0; j < actionEventCount; j++)
                {
                    FxSkillEvent actionEvent = new FxSkillEvent();
                    XmlNode eventNode = actionEventListElem[j];

                    if (eventNode.Attributes["name"] != null)
                        actionEvent.name = eventNode.Attributes["name"].Value;

                    if (eventNode.Attributes["triggerTime"] != null)
                        actionEvent.triggerTime = XmlConvert.ToSingle(eventNode.Attributes["triggerTime"].Value);

                    if (eventNode.Attributes["param"] != null)
                        actionEvent.param = eventNode.Attributes["param"].Value;

                    // Action events stay in document order, unlike effect events, which are sorted
                    // below. Each event gets a back-reference to its owning action.
                    skillAction.eventList.Add(actionEvent);
                    actionEvent.parent = skillAction;
                }

                skillPhase.AddActionElement(skillAction);
            }

            //特效节点解析
            int generateId = 1;
            XmlNodeList effectListElem = phaseNode.SelectSingleNode("effectElemList").ChildNodes;
            int effectCount = effectListElem.Count;
            for (int i = 0; i < effectCount; i++)
            {
                XmlNode effectNode = effectListElem[i];
                FxSkillEffectElement skillEffect = new FxSkillEffectElement();
                // Unlike action attributes, type, name, beginTime, hasPhysics, inheritRotate,
                // attachType, offPos, offRot, offScale and boneName are all required here. Only
                // resetEffect and the two alarm flags may be left out.
                skillEffect.type = effectNode.Attributes["type"].Value;
                skillEffect.name = effectNode.Attributes["name"].Value;
                skillEffect.beginTime = XmlConvert.ToSingle(effectNode.Attributes["beginTime"].Value);
                skillEffect.hasPhysics = XmlConvert.ToBoolean(effectNode.Attributes["hasPhysics"].Value);

                if (effectNode.Attributes["resetEffect"] != null)
                    skillEffect.resetEffect = XmlConvert.ToBoolean(effectNode.Attributes["resetEffect"].Value);

                if (effectNode.Attributes["alarmEffectSelf"] != null)
                    skillEffect.alarmEffectSelf = XmlConvert.ToBoolean(effectNode.Attributes["alarmEffectSelf"].Value);

                if (effectNode.Attributes["alarmEffectEnemy"] != null)
                    skillEffect.alarmEffectEnemy = XmlConvert.ToBoolean(effectNode.Attributes["alarmEffectEnemy"].Value);
                skillEffect.inheritRotate = XmlConvert.ToBoolean(effectNode.Attributes["inheritRotate"].Value);

                int attachData = 0;
                // attachType may be written as a number or as an enum member name. "2" passes
                // TryParse and is cast straight to EffectAttachType. A non-numeric value goes
                // through Enum.Parse, which throws if no member has that name.
                if (Int32.TryParse(effectNode.Attributes["attachType"].Value, out attachData))
                {
                    skillEffect.attachType = (EffectAttachType)XmlConvert.ToInt32(effectNode.Attributes["attachType"].Value);
                }
                else
                {
                    skillEffect.attachType = (EffectAttachType)(Enum.Parse(typeof(EffectAttachType), effectNode.Attributes["attachType"].Value));
                }

                skillEffect.offPos = effectNode.Attributes["offPos"].Value;
                skillEffect.offRot = effectNode.Attributes["offRot"].Value;
                skillEffect.offScale = effectNode.Attributes["offScale"].Value;
                skillEffect.boneName = effectNode.Attributes["boneName"].Value;
                skillEffect.ConverStr();
                //事件节点
                XmlNodeList effectEventListElem = effectNode.SelectSingleNode("eventList").ChildNodes;
                int effectEventCount = effectEventListElem.Count;
                for (int j = 0; j < effectEventCount; j++)
                {
                    FxSkillEvent effectEvent = new FxSkillEvent();
                    XmlNode eventNode = effectEventListElem[j];
                    // Effect events need name, triggerTime and param all present, whereas action
                    // and sound events treat each one as optional.
                    effectEvent.name = eventNode.Attributes["name"].Value;
                    effectEvent.triggerTime = XmlConvert.ToSingle(eventNode.Attributes["triggerTime"].Value);
                    effectEvent.param = eventNode.Attributes["param"].Value;
                    skillEffect.eventList.Add(effectEvent);
                    // Marks the effect when any of its events is named createSkillBuilder, so
                    // later code can test the flag without scanning the list.
                    if (effectEvent.name == "createSkillBuilder")
                    {
                        skillEffect.mHasCreateSkillBuilderEvent = true;
                    }
                    effectEvent.parent = skillEffect;
                }

                // Sorted with the effect's own comparison, so the stored order can differ from the
                // order in the file.
                if(skillEffect.eventList.Count > 0)
                    skillEffect.eventList.Sort(skillEffect.eventCompare);

                //加载技能builder 所有可能用上的技能builder都要在这里加载
                XmlNode skillBuilderNode = effectNode.SelectSingleNode("SkillBuilder");
                if (skillBuilderNode != null)
                {
                    skillEffect.SkillBuilder = new SkillBuilder();

                    if (skillBuilderNode.Attributes["LifeTime"] != null)
                        skillEffect.SkillBuilder.LifeTime = XmlConvert.ToSingle(skillBuilderNode.Attributes["LifeTime"].Value);
                    if (skillBuilderNode.Attributes["CollideEnvirDead"] != null)
                        skillEffect.SkillBuilder.CollideEnvirDead = XmlConvert.ToBoolean(skillBuilderNode.Attributes["CollideEnvirDead"].Value);
                    if (skillBuilderNode.Attributes["CreateBuff"] != null)
                        skillEffect.SkillBuilder.CreateBuff = XmlConvert.ToBoolean(skillBuilderNode.Attributes["CreateBuff"].Value);
					if (skillBuilderNode.Attributes["DamageProportion"] != null)
						skillEffect.SkillBuilder.DamageProportion = XmlConvert.ToSingle(skillBuilderNode.Attributes["DamageProportion"].Value);
					if (skillBuilderNode.Attributes["DamageProportionReduce"] != null)
						skillEffect.SkillBuilder.DamageProportionReduce = XmlConvert.ToSingle(skillBuilderNode.Attributes["DamageProportionReduce"].Value);

					if (skillBuilderNode.Attributes["FollowUpDamageRange"] != null)
						skillEffect.SkillBuilder.FollowUpDamageRange = XmlConvert.ToSingle(skillBuilderNode.Attributes["FollowUpDamageRange"].Value);
					if (skillBuilderNode.Attributes["DamageProportionFollowUp"] != null)
						skillEffect.SkillBuilder.DamageProportionFollowUp = XmlConvert.ToSingle(skillBuilderNode.Attributes["DamageProportionFollowUp"].Value);

                    // The id is stored even when it is 0. The parent link below is made only when
                    // a config was supplied and the id is non-zero.
                    if (skillBuilderNode.Attributes["FollowUpSkillId"] != null)
                    {
                        skillEffect.SkillBuilder.FollowUpSkillId = XmlConvert.ToInt32(skillBuilderNode.Attributes["FollowUpSkillId"].Value);
                        if (cfg != null && skillEffect.SkillBuilder.FollowUpSkillId != 0)
                        {
                            // The follow-up config is looked up in the shared manager. A missing
                            // one is logged and parsing carries on, so a bad id does not fail the
                            // file.
                            SkillPropertyCfg beFollowCfg =  Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)skillEffect.SkillBuilder.FollowUpSkillId);
                            if (beFollowCfg == null)
                            {
                                Debug.LogError("后续技能没有找到！！！ id: " + skillEffect.SkillBuilder.FollowUpSkillId);
                            }
                            else if (!beFollowCfg.uFollowParentId.Contains(cfg.uId))
                            {
                                beFollowCfg.uFollowParentId.Add(cfg.uId);
                            }
                        }
                    }
                        
                    skillEffect.SkillBuilder.mID = generateId++;

                    XmlNode motionBuilderNode = skillBuilderNode.SelectSingleNode("MotionBuilder");
                    // A motion builder is created only for xsi:type SkillRectlinerMotionBuilder.
                    // Any other type, or no MotionBuilder node, leaves MotionBuilder unassigned
                    // here. The attribute is looked up by its literal qualified name "xsi:type".
                    if (motionBuilderNode != null &&
                        motionBuilderNode.Attributes["xsi:type"] != null &&
                        motionBuilderNode.Attributes["xsi:type"].Value == "SkillRectlinerMotionBuilder")
                    {
                        skillEffect.SkillBuilder.MotionBuilder = new SkillBuilder.SkillRectlinerMotionBuilder();
                        if (motionBuilderNode.Attributes["Speed"] != null)
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).Speed = XmlConvert.ToSingle(motionBuilderNode.Attributes["Speed"].Value);

                        if (motionBuilderNode.Attributes["Acc"] != null)
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).Acc = XmlConvert.ToSingle(motionBuilderNode.Attributes["Acc"].Value);

                        if (motionBuilderNode.Attributes["DirectionToTarget"] != null)
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).DirectionToTarget = XmlConvert.ToBoolean(motionBuilderNode.Attributes["DirectionToTarget"].Value);

                        if (motionBuilderNode.Attributes["Direction"] != null)
                        {
                            // Direction is split on single spaces and its first three tokens are
                            // used: "0 0 1" gives 0, 0, 1. Fewer than three tokens, or a double
                            // space that makes an empty token, throws. Direction is indexed
                            // without being allocated here, so the builder must already hold an
                            // array of length three or more.
                            string[] dirStr = motionBuilderNode.Attributes["Direction"].Value.Split(new char[] { ' ' });
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).Direction[0] = XmlConvert.ToSingle(dirStr[0]);
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).Direction[1] = XmlConvert.ToSingle(dirStr[1]);
                            (skillEffect.SkillBuilder.MotionBuilder as SkillBuilder.SkillRectlinerMotionBuilder).Direction[2] = XmlConvert.ToSingle(dirStr[2]);
                        }
                    } 

                    XmlNode responseBuilderNode = skillBuilderNode.SelectSingleNode("ResponseBuilder");
                    if (responseBuilderNode != null)
                    {
                        // With no xsi:type, CalcByUser and NormalBeatback are written into the
                        // ResponseBuilder the SkillBuilder already holds, since none is created
                        // here. An unrecognized xsi:type matches no branch and leaves that
                        // instance untouched.
                        if (responseBuilderNode.Attributes["xsi:type"] == null)
                        {
                            if (responseBuilderNode.Attributes["CalcByUser"] != null)
                                skillEffect.SkillBuilder.ResponseBuilder.CalcByUser = XmlConvert.ToBoolean(responseBuilderNode.Attributes["CalcByUser"].Value);
                            if (responseBuilderNode.Attributes["NormalBeatback"] != null)
                                skillEffect.SkillBuilder.ResponseBuilder.NormalBeatback = XmlConvert.ToBoolean(responseBuilderNode.Attributes["NormalBeatback"].Value);
                        }
                        else if (responseBuilderNode.Attributes["xsi:type"].Value == "SkillBeatBackResponseBuilder") //反向赋值
                        {
                            // Each known subtype replaces the existing response builder. For
                            // beat-back, CalcByUser, Distance and Time are required and
                            // BeatBackType is optional.
                            skillEffect.SkillBuilder.ResponseBuilder = new SkillBuilder.SkillBeatBackResponseBuilder();
                            skillEffect.SkillBuilder.ResponseBuilder.CalcByUser = XmlConvert.ToBoolean(responseBuilderNode.Attributes["CalcByUser"].Value);
                            (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillBeatBackResponseBuilder).Distance = XmlConvert.ToSingle(responseBuilderNode.Attributes["Distance"].Value);
                            (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillBeatBackResponseBuilder).Time = XmlConvert.ToSingle(responseBuilderNode.Attributes["Time"].Value);
                            if (responseBuilderNode.Attributes["BeatBackType"] != null)
                            {
                                // BeatBackType is matched against the enum members' names. A value
                                // other than Front, Relative or Vertical is ignored and the
                                // property keeps its default.
                                if (responseBuilderNode.Attributes["BeatBackType"].Value == SkillBuilder.BeatBackTypeEM.Front.ToString())
                                    (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillBeatBackResponseBuilder).BeatBackType = SkillBuilder.BeatBackTypeEM.Front;
                                else if (responseBuilderNode.Attributes["BeatBackType"].Value == SkillBuilder.BeatBackTypeEM.Relative.ToString())
                                    (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillBeatBackResponseBuilder).BeatBackType = SkillBuilder.BeatBackTypeEM.Relative;
                                else if (responseBuilderNode.Attributes["BeatBackType"].Value == SkillBuilder.BeatBackTypeEM.Vertical.ToString())
                                    (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillBeatBackResponseBuilder).BeatBackType = SkillBuilder.BeatBackTypeEM.Vertical;
                            }
                            
                        }
                        else if (responseBuilderNode.Attributes["xsi:type"].Value == "SkillAbnormalResponseBuilder") //反向赋值
                        {
                            skillEffect.SkillBuilder.ResponseBuilder = new SkillBuilder.SkillAbnormalResponseBuilder();
                            skillEffect.SkillBuilder.ResponseBuilder.CalcByUser = XmlConvert.ToBoolean(responseBuilderNode.Attributes["CalcByUser"].Value);
                            (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillAbnormalResponseBuilder).SetAbnormalType(responseBuilderNode.Attributes["AbnormalType"].Value);
                            if(responseBuilderNode.Attributes["AvoidMianYi"] != null)
                                (skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillAbnormalResponseBuilder).AvoidMianYi = XmlConvert.ToBoolean(responseBuilderNode.Attributes["AvoidMianYi"].Value);

                        }
                        else if (responseBuilderNode.Attributes["xsi:type"].Value == "SkillDragToFrontResponseBuilder") //反向赋值
                        {
                            // The two drag subtypes require Time, treat AvoidMianYi as optional
                            // and do not read CalcByUser.
                            skillEffect.SkillBuilder.ResponseBuilder = new SkillBuilder.SkillDragToFrontResponseBuilder();
							(skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillDragToFrontResponseBuilder).Time = XmlConvert.ToSingle(responseBuilderNode.Attributes["Time"].Value);
							if (responseBuilderNode.Attributes["AvoidMianYi"] != null)
								(skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillDragToFrontResponseBuilder).AvoidMianYi = XmlConvert.ToBoolean(responseBuilderNode.Attributes["AvoidMianYi"].Value);
                        }
						else if (responseBuilderNode.Attributes["xsi:type"].Value == "SkillDragToColliderFrontResponseBuilder") //反向赋值
						{
							skillEffect.SkillBuilder.ResponseBuilder = new SkillBuilder.SkillDragToColliderFrontResponseBuilder();
							(skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillDragToColliderFrontResponseBuilder).Time = XmlConvert.ToSingle(responseBuilderNode.Attributes["Time"].Value);
							if (responseBuilderNode.Attributes["AvoidMianYi"] != null)
								(skillEffect.SkillBuilder.ResponseBuilder as SkillBuilder.SkillDragToColliderFrontResponseBuilder).AvoidMianYi = XmlConvert.ToBoolean(responseBuilderNode.Attributes["AvoidMianYi"].Value);
						}
                    }

                    XmlNode strikeBuilderNode = skillBuilderNode.SelectSingleNode("StrikeBuilder");
                    // Period and HitDeadCnt are written into the StrikeBuilder the SkillBuilder
                    // already holds; none is created here.
                    if (strikeBuilderNode != null)
                    {
                        if (strikeBuilderNode.Attributes["Period"] != null)
                            skillEffect.SkillBuilder.StrikeBuilder.Period = XmlConvert.ToSingle(strikeBuilderNode.Attributes["Period"].Value);
						if (strikeBuilderNode.Attributes["HitDeadCnt"] != null)
							skillEffect.SkillBuilder.StrikeBuilder.HitDeadCnt = XmlConvert.ToInt32(strikeBuilderNode.Attributes["HitDeadCnt"].Value);
                    }
                }

                skillPhase.AddEffectElement(skillEffect);
            }

            //声音节点解析
            XmlNodeList soundtListElem = phaseNode.SelectSingleNode("soundElemList").ChildNodes;
            int soundCount = soundtListElem.Count;
            for (int i = 0; i < soundCount; i++)
            {
                XmlNode soundNode = soundtListElem[i];
                FxSkillSoundElement skillSound = new FxSkillSoundElement();
                if (soundNode.Attributes["type"] != null)
                    skillSound.type = soundNode.Attributes["type"].Value;

                if (soundNode.Attributes["name"] != null)
                    skillSound.name = soundNode.Attributes["name"].Value;

                if (soundNode.Attributes["volume"] != null)
                    skillSound.volume = XmlConvert.ToSingle(soundNode.Attributes["volume"].Value);

                if (soundNode.Attributes["loop"] != null)
                    skillSound.loop = XmlConvert.ToBoolean(soundNode.Attributes["loop"].Value);

                //事件节点
                XmlNodeList soundEventListElem = soundNode.SelectSingleNode("eventList").ChildNodes;
                int soundEventCount = soundEventListElem.Count;
                for (int j = 0; j < soundEventCount; j++)
                {
                    XmlNode eventNode = soundEventListElem[j];
                    if (eventNode != null)
                    {
                        FxSkillEvent soundEvent = new FxSkillEvent();
                        if (eventNode.Attributes["name"] != null)
                            soundEvent.name = eventNode.Attributes["name"].Value;

                        if (eventNode.Attributes["triggerTime"] != null)
                            soundEvent.triggerTime = XmlConvert.ToSingle(eventNode.Attributes["triggerTime"].Value);

                        if (eventNode.Attributes["param"] != null)
                            soundEvent.param = eventNode.Attributes["param"].Value;

                        // Sound events keep document order and, like the other events, point back
                        // to their owning element.
                        soundEvent.parent = skillSound;
                        skillSound.eventList.Add(soundEvent);
                    }
                }
                skillPhase.AddSoundElement(skillSound);
            }

            //add beblocked to phasenode
            if(phaseNode.SelectSingleNode("beblocked") != null)
                skillPhase.beblocked = XmlConvert.ToBoolean(phaseNode.SelectSingleNode("beblocked").InnerText);

            return true;
        }

    }
}
