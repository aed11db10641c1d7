/*
 * Holds one quality tier and its guaranteed-pick count for a card pool.
 */
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    //单排抽卡保底数据
    public class CallCardSupItem
    {
        public int HeroPinZhi;
        public int SupTims;
    }
}
