/*
 * Lists the fighter states for protobuf-net as fifteen members numbered 0 to 14 with no gaps, from
 * E_FS_Born to E_FS_Use. Each state travels as the number in its ProtoEnum Value, so a new state
 * takes the next unused number, 15.
 */
namespace NetProto
{
    [global::ProtoBuf.ProtoContract(Name = @"E_FIGHTER_STATE")]
	public enum E_FIGHTER_STATE
	{
		
		/// <summary>
		/// E_FS_Born at 0 is also default(E_FIGHTER_STATE), so a state that was never set reads as
		/// born.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_FS_Born", Value = 0)]
		E_FS_Born = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_FS_Idle", Value = 1)]
		E_FS_Idle = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_FS_Move", Value = 2)]
		E_FS_Move = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Attack", Value = 3)]
		E_FS_Attack = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_BeHit", Value = 4)]
		E_FS_BeHit = 4,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_MingJiang", Value = 5)]
		E_FS_MingJiang = 5,
		
        /// <summary>
        /// E_FS_Abnormal at 6 and E_FS_Abnormal_Vertigo at 13 are separate values, so a check for
        /// one does not match the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Abnormal", Value = 6)]
		E_FS_Abnormal = 6,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Navigation", Value = 7)]
		E_FS_Navigation = 7,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Dead", Value = 8)]
		E_FS_Dead = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_FS_Victory", Value = 9)]
		E_FS_Victory = 9,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_SpeedTo", Value = 10)]
		E_FS_SpeedTo = 10,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_BingDong", Value = 11)]
		E_FS_BingDong = 11,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Fear", Value = 12)]
		E_FS_Fear = 12,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Abnormal_Vertigo", Value = 13)]
		E_FS_Abnormal_Vertigo = 13,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_FS_Use", Value = 14)]
		E_FS_Use = 14
	}
	
}
