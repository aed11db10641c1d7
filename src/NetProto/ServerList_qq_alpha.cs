namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgSyncEvent")]
	public partial class CCMsgSyncEvent : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// sync_wj is optional and stays null when absent. protobuf-net omits a null member when
		/// writing, so readers must null-check it. Its wire tag is 1, and tags, not declaration
		/// order, identify fields on the wire.
		/// </summary>
		private CCMsgFightWJ _sync_wj = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sync_wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ sync_wj
		{
			get { return _sync_wj; }
			set { _sync_wj = value; }
		}
		private CCMsgFightWJ _sync_source = null;
		/// <summary>
		/// Tag 7 is declared out of numeric order. That is harmless because fields are matched by
		/// tag, but existing tags must not be renumbered or older peers will misread the message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"sync_source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ sync_source
		{
			get { return _sync_source; }
			set { _sync_source = value; }
		}
		private int _event_type;
		/// <summary>
		/// event_type is the only member with IsRequired = true and no DefaultValue, so it is
		/// written on every serialization, even when its value is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"event_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int event_type
		{
			get { return _event_type; }
			set { _event_type = value; }
		}
		private CCMsgSkillInfo _skill_info = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"skill_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgSkillInfo skill_info
		{
			get { return _skill_info; }
			set { _skill_info = value; }
		}
		private int _skill_col_id = default(int);
		/// <summary>
		/// DefaultValue equals the field's initial value, so 0 is left off the wire and reads back
		/// as 0 when absent. TwosComplement uses plain varint encoding, so negative values take ten
		/// bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"skill_col_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skill_col_id
		{
			get { return _skill_col_id; }
			set { _skill_col_id = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue must name the same enum member. If they differed, a
		/// value equal to the attribute would be skipped on write but read back as the initializer.
		/// </summary>
		private NetProto.E_SKILL_ACTION_TYPE _skill_action_type = NetProto.E_SKILL_ACTION_TYPE.E_SAT_Born;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"skill_action_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(NetProto.E_SKILL_ACTION_TYPE.E_SAT_Born)]
		public NetProto.E_SKILL_ACTION_TYPE skill_action_type
		{
			get { return _skill_action_type; }
			set { _skill_action_type = value; }
		}
		private CCMsgRegionTrigger _region_trigger = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"region_trigger", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgRegionTrigger region_trigger
		{
			get { return _region_trigger; }
			set { _region_trigger = value; }
		}
		private bool _RestoreHp = default(bool);
		/// <summary>
		/// false is the default and is not written, so only true appears on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"RestoreHp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool RestoreHp
		{
			get { return _RestoreHp; }
			set { _RestoreHp = value; }
		}
		/// <summary>
		/// extensionObject holds fields this type does not declare. GetExtensionObject creates it
		/// only when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}

namespace gcloud_voice
{
    class GCloudVoice
    {
        /// <summary>
        /// instance is shared by all callers. GetEngine creates it on the first call and returns
        /// the same object afterward.
        /// </summary>
        static IGCloudVoice instance = null;
        public static IGCloudVoice GetEngine()
        {
            if (null == instance)
            {
                instance = new GCloudVoiceEngine();
            }
            return instance;
        }
    };
}
