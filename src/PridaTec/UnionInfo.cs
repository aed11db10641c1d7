/*
 * Plain data types for a union and its members, with no methods. UnionDetailInfo starts with empty
 * strings and an empty MemberInfo list, so counts over it return 0 until the list is filled.
 * Owner_name and the member fields start null or zero.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class UnionMemberInfo
    {
        public int Guid;
        public int Vip;
        public int ResId;
        public int Level;
        public string Name;
        public EUnionJob Job;
        public int Contri;
        public int ContriToDay;
        public bool IsOnline;
        public string OfflineTime;
        public int Fight_power;
        public int JuanXian_Today;
        public int Support_Today;
        public int touxiangkuangid;
    }
    public class UnionDetailInfo
    {
        public uint Guid;
        public string Icon = "";
        public string Name = "";
        public string Notice = "";
        /// <summary>
        /// A field of its own; it is not derived from MemberInfo.Count here.
        /// </summary>
        public int MemberCount;
        public int JoinLevelLimit;
        public EUnionJoinType JoinType;
        public int Level;
        public int JinShi;
        public int GrowValue;
        public List<UnionMemberInfo> MemberInfo = new List<UnionMemberInfo>();
        public int Rank;
        public string Owner_name;
        public int Cur_mail_cnt;
        public long CanGetTime;
    }
}
