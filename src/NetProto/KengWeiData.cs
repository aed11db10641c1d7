/*
 * Declares protobuf-net contracts for KengWei data and requests. MsgGetKengWeiInfo wraps a list of
 * MsgKengWeiInfo, and each of those nests MsgEquipmentInfo entries and CMsgFuWenAttr entries, the
 * latter declared beside MsgFuWenAttr. MsgKengWeiJinJie, MsgAddKengWeiExp and MsgKengWeiUnlock
 * each pick an entry through a required eFormationJob kw_index, and the last two also carry an
 * error_type. MsgKengWeiAttriUpdate pairs a type code with both an int slot and a string slot, and
 * MsgCommonRet pairs a ret code with a guid. Every class keeps undeclared fields in its extension
 * object, so they are written back on re-serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [ProtoContract(Name = @"MsgKengWeiInfo")]
    [Serializable]
    public class MsgKengWeiInfo : IExtensible
    {
        public MsgKengWeiInfo() { }

        private eFormationJob _kw_type;
        /// <summary>
        /// The enum is written as the varint of its number. A value equal to EFJ_NONE is skipped on
        /// write. When tag 1 is absent, _kw_type keeps the enum member numbered 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"kw_type", DataFormat = DataFormat.TwosComplement), DefaultValue(eFormationJob.EFJ_NONE)]
        public eFormationJob kw_type
        {
            get { return _kw_type; }
            set { _kw_type = value; }
        }

        /// <summary>
        /// The explicit 0 matches DefaultValue, so 0 is never sent and a missing tag 2 reads back
        /// as 0. The other int fields below follow the same rule.
        /// </summary>
        private int _kw_level = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"kw_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int kw_level
        {
            get { return _kw_level; }
            set { _kw_level = value; }
        }

        private int _kw_exp = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"kw_exp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int kw_exp
        {
            get { return _kw_exp; }
            set { _kw_exp = value; }
        }

        private int _kw_jin_jie_level = default(int);
        [ProtoMember(4, IsRequired = false, Name = @"kw_jin_jie_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int kw_jin_jie_level
        {
            get { return _kw_jin_jie_level; }
            set { _kw_jin_jie_level = value; }
        }

        /// <summary>
        /// The unlock positions are sent unpacked, one tag-5 varint per item. Reading appends them
        /// in wire order, and duplicates are not removed.
        /// </summary>
        private readonly List<int> _kw_unlock_pos = new List<int>();
        [ProtoMember(5, Name = @"kw_unlock_pos", DataFormat = DataFormat.TwosComplement)]
        public List<int> kw_unlock_pos
        {
            get { return _kw_unlock_pos; }
        }

        /// <summary>
        /// Each MsgEquipmentInfo is embedded as a length-prefixed message under tag 6.
        /// </summary>
        private readonly List<MsgEquipmentInfo> _kw_equipment_list = new List<MsgEquipmentInfo>();
        [ProtoMember(6, Name = @"kw_equipment_list", DataFormat = DataFormat.Default)]
        public List<MsgEquipmentInfo> kw_equipment_list
        {
            get { return _kw_equipment_list; }
        }

        /// <summary>
        /// Each CMsgFuWenAttr carries its own eFormationType and a repeated list of int ids, so one
        /// MsgKengWeiInfo can hold several such groups.
        /// </summary>
        private readonly List<CMsgFuWenAttr> _fuwenattr = new List<CMsgFuWenAttr>();
        [ProtoMember(7, Name = @"fuwenattr", DataFormat = DataFormat.Default)]
        public List<CMsgFuWenAttr> fuwenattr
        {
            get { return _fuwenattr; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [ProtoContract(Name = @"MsgEquipmentInfo")]
    [Serializable]
    public class MsgEquipmentInfo : IExtensible
    {

        public MsgEquipmentInfo() { }
        /// <summary>
        /// Uses the same eFormationJob enum as MsgKengWeiInfo.kw_type. It is omitted when equal to
        /// EFJ_NONE, and reads back as the zero member when absent.
        /// </summary>
        private eFormationJob _kw_index;
        [ProtoMember(1, IsRequired = false, Name = @"kw_index", DataFormat = DataFormat.TwosComplement), DefaultValue(eFormationJob.EFJ_NONE)]
        public eFormationJob kw_index
        {
            get { return _kw_index; }
            set { _kw_index = value; }
        }

        private EEquipmentType _equipment_type;
        [ProtoMember(2, IsRequired = false, Name = @"equipment_type", DataFormat = DataFormat.TwosComplement), DefaultValue(EEquipmentType.E_ET_NONE)]
        public EEquipmentType equipment_type
        {
            get { return _equipment_type; }
            set { _equipment_type = value; }
        }

        /// <summary>
        /// An empty ori_name is not written, and a missing tag 3 leaves it as "".
        /// </summary>
        private string _ori_name = "";
        [ProtoMember(3, IsRequired = false, Name = @"ori_name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string ori_name
        {
            get { return _ori_name; }
            set { _ori_name = value; }
        }

        private int _level = default(int);
        [ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _reinforce_level = default(int);
        [ProtoMember(5, IsRequired = false, Name = @"reinforce_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int reinforce_level
        {
            get { return _reinforce_level; }
            set { _reinforce_level = value; }
        }

        private PinZhi _pin_zhi;
        /// <summary>
        /// A pin_zhi equal to PinZhi.None is skipped. An absent tag 6 leaves the enum's zero value.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"pin_zhi", DataFormat = DataFormat.TwosComplement), DefaultValue(PinZhi.None)]
        public PinZhi pin_zhi
        {
            get { return _pin_zhi; }
            set { _pin_zhi = value; }
        }

        private int _jin_jie_level = default(int);
        [ProtoMember(7, IsRequired = false, Name = @"jin_jie_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int jin_jie_level
        {
            get { return _jin_jie_level; }
            set { _jin_jie_level = value; }
        }

        private int _star_level = default(int);
        [ProtoMember(8, IsRequired = false, Name = @"star_level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int star_level
        {
            get { return _star_level; }
            set { _star_level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }



    [Serializable, ProtoContract(Name = @"MsgGetKengWeiInfo")]
    public class MsgGetKengWeiInfo : ProtoBuf.IExtensible
    {
        public MsgGetKengWeiInfo()
        { }

        /// <summary>
        /// The only field in this message. An empty list produces no tag-1 entries, so the message
        /// can serialize to zero bytes apart from any extension data.
        /// </summary>
        private readonly List<MsgKengWeiInfo> _kw_info = new List<MsgKengWeiInfo>();
        [ProtoMember(1, Name = @"kw_info", DataFormat = DataFormat.Default)]
        public List<MsgKengWeiInfo> kw_info
        {
            get { return _kw_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"MsgKengWeiAttriUpdate")]
    [Serializable]
    public class MsgKengWeiAttriUpdate : IExtensible
    {
        public MsgKengWeiAttriUpdate() { }

        private eFormationJob _index;
        [ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(eFormationJob.EFJ_NONE)]
        public eFormationJob index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// The initializer matches DefaultValue, so an E_KWAT_LEVEL update omits tag 2 and still
        /// reads back as E_KWAT_LEVEL. Changing only one of the two would make an absent field read
        /// as a different type.
        /// </summary>
        private EKengWeiAttriType _type = EKengWeiAttriType.E_KWAT_LEVEL;
        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(EKengWeiAttriType.E_KWAT_LEVEL)]
        public EKengWeiAttriType type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// i_value and str_value are both optional. Only a non-zero int or a non-empty string is
        /// actually sent.
        /// </summary>
        private int _i_value = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"i_value", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int i_value
        {
            get { return _i_value; }
            set { _i_value = value; }
        }

        private string _str_value = "";
        [ProtoMember(4, IsRequired = false, Name = @"str_value", DataFormat = DataFormat.Default), DefaultValue("")]
        public string str_value
        {
            get { return _str_value; }
            set { _str_value = value; }
        }

        private int _mo_wen_pos = default(int);
        /// <summary>
        /// Unlike tags 1 to 4, tags 5 and 6 use ZigZag, so the peer must declare them as sint32.
        /// For example, -1 becomes one byte holding 1 instead of ten bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"mo_wen_pos", DataFormat = DataFormat.ZigZag), DefaultValue(default(int))]
        public int mo_wen_pos
        {
            get { return _mo_wen_pos; }
            set { _mo_wen_pos = value; }
        }

        private int _mw_page_idx = default(int);
        [ProtoMember(6, IsRequired = false, Name = @"mw_page_idx", DataFormat = DataFormat.ZigZag), DefaultValue(default(int))]
        public int mw_page_idx
        {
            get { return _mw_page_idx; }
            set { _mw_page_idx = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"CCMsgWuJiangAllInfoAndJob")]
    [Serializable]
    public class CCMsgWuJiangAllInfoAndJob : IExtensible
    {

        public CCMsgWuJiangAllInfoAndJob() { }
        private eFormationJob _job;
        [ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = DataFormat.TwosComplement), DefaultValue(eFormationJob.EFJ_NONE)]
        public eFormationJob job
        {
            get { return _job; }
            set { _job = value; }
        }

        private int _index = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _stars = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"stars", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int stars
        {
            get { return _stars; }
            set { _stars = value; }
        }

        /// <summary>
        /// Declared before fighter_guid but numbered 5. protobuf-net writes fields in tag order, so
        /// fighter_guid (tag 4) goes out first. Reordering these declarations does not change the
        /// encoding; renumbering does.
        /// </summary>
        private readonly List<int> _skills = new List<int>();
        [ProtoMember(5, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<int> skills
        {
            get { return _skills; }
        }

        private int _fighter_guid = default(int);
        /// <summary>
        /// The guid is carried as a 32-bit int with a plain varint. A value of 0 is omitted.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"fighter_guid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int fighter_guid
        {
            get { return _fighter_guid; }
            set { _fighter_guid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [ProtoContract(Name = @"MsgKengWeiJinJie")]
    [Serializable]
    public class MsgKengWeiJinJie : IExtensible
    {

        public MsgKengWeiJinJie() { }
        private eFormationJob _kw_index;
        /// <summary>
        /// IsRequired true with no DefaultValue means kw_index is always written, even when it is
        /// the zero member. The peer always sees which entry is meant.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"kw_index", DataFormat = DataFormat.TwosComplement)]
        public eFormationJob kw_index
        {
            get { return _kw_index; }
            set { _kw_index = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"MsgAddKengWeiExp")]
    [Serializable]
    public class MsgAddKengWeiExp : IExtensible
    {

        public MsgAddKengWeiExp() { }
        private eFormationJob _kw_index;
        [ProtoMember(1, IsRequired = true, Name = @"kw_index", DataFormat = DataFormat.TwosComplement)]
        public eFormationJob kw_index
        {
            get { return _kw_index; }
            set { _kw_index = value; }
        }

        private readonly List<CMsgGoods> _use_goods_list = new List<CMsgGoods>();
        /// <summary>
        /// Each CMsgGoods is appended as an embedded message under tag 2. An empty list sends
        /// nothing for this tag.
        /// </summary>
        [ProtoMember(2, Name = @"use_goods_list", DataFormat = DataFormat.Default)]
        public List<CMsgGoods> use_goods_list
        {
            get { return _use_goods_list; }
        }

        private EKengWeiErrorType _error_type;
        /// <summary>
        /// An E_KWET_SUCCESS value is omitted on write. Because _error_type has no initializer, a
        /// missing tag 3 reads as the enum member numbered 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"error_type", DataFormat = DataFormat.TwosComplement), DefaultValue(EKengWeiErrorType.E_KWET_SUCCESS)]
        public EKengWeiErrorType error_type
        {
            get { return _error_type; }
            set { _error_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"MsgKengWeiUnlock")]
    [Serializable]
    public class MsgKengWeiUnlock : IExtensible
    {

        public MsgKengWeiUnlock() { }
        private eFormationJob _kw_index;
        [ProtoMember(1, IsRequired = true, Name = @"kw_index", DataFormat = DataFormat.TwosComplement)]
        public eFormationJob kw_index
        {
            get { return _kw_index; }
            set { _kw_index = value; }
        }

        private int _unlock_pos = default(int);
        /// <summary>
        /// Required, so unlike the optional int fields here, an unlock_pos of 0 is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"unlock_pos", DataFormat = DataFormat.TwosComplement)]
        public int unlock_pos
        {
            get { return _unlock_pos; }
            set { _unlock_pos = value; }
        }

        private EKengWeiErrorType _error_type;
        /// <summary>
        /// Same default handling as MsgAddKengWeiExp.error_type: a success value is not sent, and
        /// an absent field reads as the zero member.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"error_type", DataFormat = DataFormat.TwosComplement), DefaultValue(EKengWeiErrorType.E_KWET_SUCCESS)]
        public EKengWeiErrorType error_type
        {
            get { return _error_type; }
            set { _error_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = @"MsgCommonRet")]
    [Serializable]
    public class MsgCommonRet : IExtensible
    {

        public MsgCommonRet() { }
        private int _ret = default(int);
        /// <summary>
        /// A ret of 0 is omitted, so a reply with ret 0 and guid 0 serializes to no bytes apart
        /// from extension data.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ret", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        private ulong _guid = default(ulong);
        /// <summary>
        /// TwosComplement on a ulong writes the raw unsigned 64-bit varint. Values up to 127 take
        /// one byte, and values with the top bit set take ten.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"guid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
