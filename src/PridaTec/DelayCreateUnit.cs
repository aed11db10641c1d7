/*
 * Plain field record describing a unit: type, resid, Name, position and yaw, kengwei, map unit
 * type, robot flag, playCome (default true), and two ids that default to -1.
 */
using NetProto;

namespace PridaTec
{
    public class DelayCreateUnit
    {
		public int id;  //客户端无用
		public UnitType type;
		public uint resid;
		public string Name;
        public float x;
        public float y;
        public float z;
        public float yaw;
		public eFormationJob kengwei;
        public MapUnitType mMapUnitType;
        public bool mRobot;
		public bool playCome = true;
		public int sycServerID = -1;
        public int fighterGuid = -1;
    }
}
