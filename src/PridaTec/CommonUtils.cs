/*
 * Collects static client helpers for a Unity game built on NGUI. They cover parsing and formatting
 * of vectors, numbers, times and color-tagged text, and assigning atlases, sprites and textures
 * through name-keyed caches. They also pick random ground points checked by raycasts and NavMesh
 * paths, and look things up in the player state and config singletons. Several helpers share
 * static state: mAllAtlas and mAllUITexture fill lazily and empty in the UnLoadAll calls, the
 * dirty-word and loading-tip lists load once, TimeNow depends on the offset stored by
 * SyncServerTime, and SBAddString pairs with SBGetString on one shared StringBuilder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProto;
using System.Text;
using ProtoBuf.Meta;
using ProtoBuf;
using System.Xml.Serialization;
using ResourceControl;
using System.Security.Cryptography;

namespace PridaTec
{
    public static class CommonUtils
    {
        // Button feedback flags (UIButtonDelayMgr.ButtonType) by the role of the button.
        public static class eButtonID
        {
            public const int eBID_None = (int)UIButtonDelayMgr.ButtonType.None;
            /// <summary>
            /// Close and Confirm both map to the Color feedback type, so code reading either
            /// constant gets the same value.
            /// </summary>
            public const int eBID_Close = (int)UIButtonDelayMgr.ButtonType.Color;
            public const int eBID_Confirm = (int)UIButtonDelayMgr.ButtonType.Color;
        }

        /// <summary>
        /// Item keys that have no goods-table entry and are resolved by hand in
        /// GetGoodsInfoCareHuoBi. The comparisons there use string.Equals, an exact, case-sensitive
        /// ordinal match.
        /// </summary>
        public static string JinBiName = "Code_JinBi";
        public static string ZuanShiName = "Code_ZuanShi";
        public static string JJCHuoBiName = "Code_JJCHuoBi";
        public static string YingPoName = "Code_YingPo";
        public static string WNSPName = "Code_WNSP";
        public static string TiLiName = "Code_TiLi";

        /// <summary>
        /// Seed for RandInt, drawn once when the class is first used. Unity's int Random.Range
        /// excludes its upper bound, so the seed lies in 1..9998. Each RandInt call overwrites it
        /// with its own result, so the next call continues from the last value returned.
        /// </summary>
        public static int sRand0 = UnityEngine.Random.Range(1, 9999);
        public static int C = 262147;
        /// <summary>
        /// Multiplies the previous result by C in 64-bit arithmetic so the product cannot overflow
        /// int, takes it modulo the span Up - Low + 1, then adds Low. While the stored value and
        /// Low are non-negative, the result lies in Low..Up inclusive. Example: sRand0 = 5, Low =
        /// 1, Up = 10 gives 5 * 262147 = 1310735, then 1310735 % 10 = 5, so the result is 6, which
        /// also becomes the next seed.
        /// </summary>
        public static int RandInt(int Low, int Up)
        {
            sRand0 = (int)(((long)sRand0 * C) % (Up - Low + 1)) + Low;
            return sRand0;
        }

        /// <summary>
        /// Reads fileName through ResourceManager as UTF-8 and replaces xmlobj with the
        /// deserialized object. The serializer is built from xmlobj's runtime type, so the caller
        /// must pass a non-null instance of the exact type to read. Any exception thrown inside the
        /// try, including the one from GetType on a null reference, is caught and only logged, and
        /// xmlobj then keeps the value it had.
        /// </summary>
        public static void DeserializeXML<T>(string fileName, ref T xmlobj)
        {
            try
            {
                System.IO.Stream stream = ResourceManager.Open(fileName);
                System.IO.StreamReader reader = new System.IO.StreamReader(stream, Encoding.UTF8);
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(xmlobj.GetType());

                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // A null resolver stops the XmlReader from fetching external DTDs or entities that
                // the document refers to.
                settings.XmlResolver = null;
                System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(reader, settings);
                xmlobj = (T)ser.Deserialize(xmlReader);
                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// Writes xmlobj to a path on disk, not through ResourceManager. FileMode.Create truncates
        /// an existing file. Unlike DeserializeXML, exceptions are not caught, so I/O and
        /// serializer errors reach the caller; the using block still disposes the stream.
        /// </summary>
        public static void SerializeXML<T>(string fileName, ref T xmlobj)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(xmlobj.GetType());
                ser.Serialize(fs, xmlobj);
            }
        }

        /// <summary>
        /// Expects "x,y,z", the form Vector3ToString writes. Parts after the third are ignored,
        /// fewer than three throw IndexOutOfRangeException, and float.Parse follows the current
        /// culture and throws FormatException on text it cannot read.
        /// </summary>
        public static Vector3 StringToVector3(string str)
        {
            string[] result = str.Split(new char[] {','});
            float x = float.Parse(result[0]);
            float y = float.Parse(result[1]);
            float z = float.Parse(result[2]);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Same contract as StringToVector3, with two comma-separated parts.
        /// </summary>
        public static Vector2 StringToVector2(string str)
        {
            string[] result = str.Split(new char[] { ',' });
            float x = float.Parse(result[0]);
            float y = float.Parse(result[1]);
            return new Vector2(x, y);
        }

        /// <summary>
        /// Reads four parts in x,y,z,w order, the order QuaternionToString writes, and builds the
        /// quaternion from them without normalizing it.
        /// </summary>
        public static Quaternion StringToQuaternion(string str)
        {
            string[] result = str.Split(new char[] {','});
            float x = float.Parse(result[0]);
            float y = float.Parse(result[1]);
            float z = float.Parse(result[2]);
            float w = float.Parse(result[3]);
            return new Quaternion(x, y, z, w);
        }

        /// <summary>
        /// Lenient parse: both null and any text that float.TryParse rejects yield 0, so a real "0"
        /// and a bad value look the same to the caller.
        /// </summary>
        public static float StrToFloat(string FloatString)
        {
            if (FloatString != null)
            {
                float value;
                if (float.TryParse(FloatString.ToString(), out value))
                {
                    return value;
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Produces the comma-joined form that StringToVector3 reads back; each component uses the
        /// default float ToString of the current culture.
        /// </summary>
        public static string Vector3ToString(Vector3 v)
        {
            return v.x.ToString() + "," + v.y.ToString() + "," + v.z.ToString();
        }

        public static string QuaternionToString(Quaternion q)
        {
            return q.x.ToString() + "," + q.y.ToString() + "," + q.z.ToString() + "," + q.w.ToString();
        }

        /// <summary>
        /// Treats leftTop as the corner with the smaller x and y and rightBottom as the one with
        /// the larger values. The comparisons are strict, so points on an edge are outside.
        /// Example: leftTop (0,0), rightBottom (10,5): (3,2) gives true, (10,2) gives false.
        /// Passing the corners the other way round leaves no point that passes all four tests.
        /// </summary>
        public static bool IsPointInRect(Vector2 pt, Vector2 leftTop, Vector2 rightBottom)
        {
            if (pt.x > leftTop.x && pt.y > leftTop.y && pt.x < rightBottom.x && pt.y < rightBottom.y)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks for a reachable ground point at a random distance between radiusInner and
        /// radiusOut around toPos, and stores it in ran. Each attempt picks a point and snaps it to
        /// the ground with a downward raycast. It rejects the point if a DynamicWall collider lies
        /// between toPos and it, or unless NavMesh builds a complete path from oriPos ending within
        /// about 0.71 units of it. Returns true with the accepted point, or false with ran set to
        /// toPos once the attempts run out.
        /// </summary>
        public static bool GetAroundRandomPos(Vector3 oriPos, Vector3 toPos, ref Vector3 ran, float radiusInner, float radiusOut, float bodyRadius = 0, Vector3 forward = new Vector3(), float angle = 180)
        {
            bodyRadius = 0;
            bool HitItem = false;
            int index = 0;
            // The loop stops only when index exceeds this value, so up to 21 attempts run (index 0
            // through 20). With both radii zero every attempt has distance 0, so the limit drops
            // to 1, which allows two attempts.
            int maxRaySampleCount = 20;
            if (radiusInner == 0 && radiusOut == 0)
                maxRaySampleCount = 1;

            // A zero forward vector means no facing was given, so each sample may fall in any
            // direction around toPos.
            bool useForward = true;
            if (forward == Vector3.zero)
                useForward = false;
            while (!HitItem)
            {
                // Reached only after every attempt failed: ran is reset to toPos and HitItem is
                // still false, so the caller receives false.
                if (index > maxRaySampleCount)
                {
                    ran = toPos;
                    break;
                }

                // The float overload of Random.Range includes both ends, so the distance can equal
                // radiusOut.
                float distance = UnityEngine.Random.Range(radiusInner, radiusOut);
                if (useForward)
                {
                    float yaw = 0;
                    // A non-negative angle samples within ±angle of forward. A negative angle
                    // samples within |angle| of the opposite direction. Example: angle = -30 gives
                    // yaw in 150..210 degrees, a 60-degree cone pointing behind forward.
                    if (angle >= 0)
                    {
                        yaw = UnityEngine.Random.Range(-angle, angle);
                    }
                    else
                    {
                        yaw = UnityEngine.Random.Range(180 + angle, 180 - angle);
                    }

                    // forward is overwritten with the rotated vector, so each later attempt
                    // rotates from the previous attempt's direction, not from the caller's facing.
                    // The candidate keeps toPos's height plus any vertical part of forward; the
                    // branch below lifts it 2 units instead.
                    forward = Quaternion.AngleAxis(yaw, Vector3.up) * forward;
                    forward.Normalize();
                    ran = toPos + forward * distance;
                }
                else
                {
                    // The int overload of Random.Range excludes its upper bound, so yaw is 0..359.
                    float yaw = UnityEngine.Random.Range(0, 360);
                    ran.x = toPos.x + (float)Math.Cos(yaw) * distance;
                    ran.z = toPos.z + (float)Math.Sin(yaw) * distance;
                    // Starting 2 units above toPos, plus the 1-unit lift in the raycast below, the
                    // ground probe begins 3 units above toPos's height and reaches 2 units below
                    // it.
                    ran.y = toPos.y + 2;
                }

                // Assume success. Each test below can only clear the flag, so a point is accepted
                // only when it passes every test within the same attempt.
                HitItem = true;

                RaycastHit info;
                // Casts down 5 units from 1 unit above the candidate against the layers in
                // GetAroundRandomRayMask. On a hit the point moves onto the surface and 0.2 units
                // above it; with no ground in reach the attempt fails.
                if (Physics.Raycast(ran + new Vector3(0f, 1f, 0f), Vector3.down, out info, 5, GetAroundRandomRayMask))
                {
                    ran = info.point;
                    ran.y += 0.2f;
                }
                else
                {
                    HitItem = false;
                }

                // Rejects the point if any DynamicWall collider crosses the straight segment from
                // toPos to it. A zero offset skips this test.
                Vector3 dir = ran - toPos;
                if (dir != Vector3.zero)
                {
                    if (Physics.Raycast(toPos, dir, dir.magnitude, LayerMask.GetMask("DynamicWall")))
                    {
                        HitItem = false;
                    }
                }

                dir = (ran - toPos).normalized;

                if (bodyRadius != 0)
                {
                    if (NavMesh.CalculatePath(oriPos, ran + Vector3.forward * bodyRadius, -1, GetAroundRandomNavPath))
                    {
                        if (GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete && NavMesh.CalculatePath(oriPos, ran + Vector3.back * bodyRadius, -1, GetAroundRandomNavPath) &&
                            GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete && NavMesh.CalculatePath(oriPos, ran + Vector3.left * bodyRadius, -1, GetAroundRandomNavPath) &&
                            GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete && NavMesh.CalculatePath(oriPos, ran + Vector3.right * bodyRadius, -1, GetAroundRandomNavPath) &&
                            GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete && NavMesh.CalculatePath(oriPos, ran, -1, GetAroundRandomNavPath) &&
                            GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete)
                        {
                            if (GetAroundRandomNavPath.corners.Length > 0)
                            {
                                if ((ran - GetAroundRandomNavPath.corners[GetAroundRandomNavPath.corners.Length - 1]).sqrMagnitude > 0.5f)
                                {
                                    HitItem = false;
                                }
                            }
                        }
                        else
                        {
                            HitItem = false;
                        }
                    }
                    else
                    {
                        HitItem = false;
                    }
                }
                else
                {
                    // CalculatePath returning true only means a path was produced. Its status must
                    // also be PathComplete, and the last corner must lie within sqrt(0.5), about
                    // 0.71 units, of the candidate; otherwise the path stops short and the point
                    // counts as unreachable. The area mask -1 allows every NavMesh area.
                    if (NavMesh.CalculatePath(oriPos, ran, -1, GetAroundRandomNavPath))
                    {
                        if (GetAroundRandomNavPath.status == NavMeshPathStatus.PathComplete)
                        {
                            // An empty corner list leaves the flag unchanged, so a complete path
                            // with no corners still counts as success.
                            if (GetAroundRandomNavPath.corners.Length > 0)
                            {
                                if ((ran - GetAroundRandomNavPath.corners[GetAroundRandomNavPath.corners.Length - 1]).sqrMagnitude > 0.5f)
                                {
                                    HitItem = false;
                                }
                            }
                        }
                        else
                        {
                            HitItem = false;
                        }
                    }
                    else
                    {
                        HitItem = false;
                    }
                }
                index++;
            }

            return HitItem;
        }

        /// <summary>
        /// Returns true when Pos is farther than radio from every point in ListPos. It returns
        /// false when any point lies within radio, and a distance equal to radio counts as within.
        /// An empty list gives true. Squared distances avoid a square root. Example: radio 2 with
        /// points at distances 3 and 1.5 gives false.
        /// </summary>
        public static bool IsInListPos(Vector3 Pos, List<Vector3> ListPos, float radio)
        {
            bool IsIn = true;
            for (int i = 0; i < ListPos.Count; ++i)
            {
                if ((Pos - ListPos[i]).sqrMagnitude <= radio * radio)
                {
                    IsIn = false;
                }
            }

            return IsIn;
        }

        /// <summary>
        /// One path object reused by every GetAroundRandomPos attempt so none is allocated per
        /// sample; its contents are meaningful only right after a CalculatePath call.
        /// </summary>
        static NavMeshPath GetAroundRandomNavPath = new NavMeshPath();
        /// <summary>
        /// -5 equals ~4, so the mask starts as every layer except layer 2. It then drops the Role,
        /// UnCollideRoleAndRole, Skill and EnviromentTrigger layers, and the ground probe hits only
        /// the layers that remain. The mask is computed once, when the class is initialized.
        /// </summary>
        static int GetAroundRandomRayMask = -5 & ~LayerMask.GetMask("Role") & ~LayerMask.GetMask("UnCollideRoleAndRole") & ~LayerMask.GetMask("Skill") & ~LayerMask.GetMask("EnviromentTrigger");

        /// <summary>
        /// Atlas cache keyed by the name passed to the loaders, shared by LoadAtlas,
        /// GetTheAtlasAllSprite and SetIcon and emptied by UnLoadAllAtlas. Entries are added only
        /// after a ContainsKey miss, so each name loads once until the cache is cleared.
        /// </summary>
        public static Dictionary<string, UIAtlas> mAllAtlas = new Dictionary<string, UIAtlas>();

        /// <summary>
        /// Returns the cached atlas, or loads it synchronously on a miss. mLoadFromUnityOriginal
        /// decides how the asset is read: directly as a UIAtlas, or as a GameObject whose UIAtlas
        /// component is taken. The result is stored under atlasName before it is returned.
        /// </summary>
        public static UIAtlas LoadAtlas(string atlasName)
        {
            UIAtlas result = null;
            if (mAllAtlas.ContainsKey(atlasName))
            {
                result = mAllAtlas[atlasName];
            }
            else
            {
                ResourceUnit atlasAsset = ResourceManager.loadImmediate(atlasName, typeof(UIAtlas), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                if (atlasAsset.mLoadFromUnityOriginal)
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as UIAtlas));
                    result = atlasAsset.Asset as UIAtlas;
                }
                else
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>());
                    result = (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>();
                }
            }

            return result;
        }

        /// <summary>
        /// 返回图片集的名称
        /// </summary>
        /// <param name="atlasName"></param>
        /// <returns></returns>
        public static List<string> GetTheAtlasAllSprite(string atlasName)
        {
            //debug..检查参数atlasName中可能错误的使用，因为灰 除了此接口外，其他接口已经自己处理这个问题，
            //外部不需要在传入Grey
            string fakeName = "";
            // Returns the names of all sprites in the named atlas, in the atlas's list order. On a
            // miss it loads and caches the atlas the same way LoadAtlas does. Any name containing
            // "grey" in any letter case returns null before anything loads, so callers must pass
            // the base atlas name.
            List<string> sRet = new List<string>();
            if (atlasName.ToLower().Contains("grey"))
            {
                return null;
            }
            if (atlasName.ToLower().Contains("greygrey"))
            {
                UnityEngine.Debug.LogException(new Exception("双Grey哦，参数 : " + atlasName));
                return null;
            }

            UIAtlas atlas = null;
            // When isIOSFake is set, the atlas name may be rewritten to the name GetFakeName
            // returns or have the fake keyword removed before the cache lookup. The cache key is
            // then the rewritten name.
            if (GameManager.GetSingleton().isIOSFake)
            {
                if (Singleton<IOSFakeManager>.GetSingleton().HasName(fakeName))
                {
                    fakeName = Singleton<IOSFakeManager>.GetSingleton().GetFakeName(fakeName);
                }

                if (fakeName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                {
                    if (!atlasName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                    {
                        atlasName = Singleton<IOSFakeManager>.GetSingleton().GetFakeName(atlasName);
                    }
                }
                else
                {
                    if (atlasName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                    {
                        atlasName = atlasName.Replace(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord(), "");
                    }
                }
            }

            if (mAllAtlas.ContainsKey(atlasName))
            {
                atlas = mAllAtlas[atlasName];
            }
            else
            {
                ResourceUnit atlasAsset = ResourceManager.loadImmediate(atlasName, typeof(UIAtlas), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                if (atlasAsset.mLoadFromUnityOriginal)
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as UIAtlas));
                    atlas = atlasAsset.Asset as UIAtlas;
                }
                else
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>());
                    atlas = (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>();
                }
            }

            if (null == atlas)
            {
                UnityEngine.Debug.LogException(new Exception("can not find : " + atlasName + " Atlas"));
            }
            for (int i = 0; i < atlas.spriteList.Count; i++)
            {
                sRet.Add(atlas.spriteList[i].name);
            }

            return sRet;
        }

        /// <summary>
        /// Assigns an atlas and sprite to an NGUI sprite, loading and caching the atlas by name.
        /// When isIOSFake is set, the sprite name may first be swapped for the one GetFakeName
        /// returns. The atlas name is then matched to it: switched to its fake name when the sprite
        /// name carries the keyword, or stripped of the keyword when it does not. If the atlas
        /// reached that way lacks the sprite, both names revert to the caller's originals and that
        /// atlas is used.
        /// </summary>
        public static void SetIcon(UISprite sprite, string atlasName, string spriteName)
        {
            UIAtlas atlas = null;
            // The caller's names are kept so the isIOSFake rewriting can be undone when the
            // rewritten atlas does not contain the rewritten sprite.
            string oriAtlas = atlasName;
            string oriSprite = spriteName;

            if (GameManager.GetSingleton().isIOSFake)
            {
                if (Singleton<IOSFakeManager>.GetSingleton().HasName(spriteName))//全局替换spritename
                {
                    spriteName = Singleton<IOSFakeManager>.GetSingleton().GetFakeName(spriteName);
                }

                if (spriteName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                {
                    if (!atlasName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                    {
                        atlasName = Singleton<IOSFakeManager>.GetSingleton().GetFakeName(atlasName);
                    }
                }
                else
                {
                    if (atlasName.Contains(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord()))
                    {
                        atlasName = atlasName.Replace(Singleton<IOSFakeManager>.GetSingleton().GetFakeKeyWord(), "");
                    }
                }
            }

            // Same load-or-cache step as LoadAtlas. The key is the possibly rewritten name, so an
            // original atlas and its fake-named counterpart get separate entries.
            if (mAllAtlas.ContainsKey(atlasName))
            {
                atlas = mAllAtlas[atlasName];
            }
            else
            {
                ResourceUnit atlasAsset = ResourceManager.loadImmediate(atlasName, typeof(UIAtlas), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                if (atlasAsset.mLoadFromUnityOriginal)
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as UIAtlas));
                    atlas = atlasAsset.Asset as UIAtlas;
                }
                else
                {
                    mAllAtlas.Add(atlasName, (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>());
                    atlas = (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>();
                }
            }

            if (null == atlas)
            {
                UnityEngine.Debug.LogException(new Exception("can not find : " + atlasName + " Atlas"));
            }

            if (GameManager.GetSingleton().isIOSFake)
            {
                if (atlas.GetSprite(spriteName) == null)
                {
                    atlasName = oriAtlas;
                    spriteName = oriSprite;

                    if (mAllAtlas.ContainsKey(atlasName))
                    {
                        atlas = mAllAtlas[atlasName];
                    }
                    else
                    {
                        ResourceUnit atlasAsset = ResourceManager.loadImmediate(atlasName, typeof(UIAtlas), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                        if (atlasAsset.mLoadFromUnityOriginal)
                        {
                            mAllAtlas.Add(atlasName, (atlasAsset.Asset as UIAtlas));
                            atlas = atlasAsset.Asset as UIAtlas;
                        }
                        else
                        {
                            mAllAtlas.Add(atlasName, (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>());
                            atlas = (atlasAsset.Asset as GameObject).GetComponent<UIAtlas>();
                        }
                    }
                }
            }

            // The atlas is assigned only when it differs from the current one, while the sprite
            // name is always written. Repeated calls with the same atlas therefore change only the
            // sprite.
            if (sprite.atlas != atlas)
            {
                sprite.atlas = atlas;
            }
            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Asks ResourceManager to unload each cached atlas by its key, then empties the cache. The
        /// next SetIcon, LoadAtlas or GetTheAtlasAllSprite call for any name loads it again.
        /// Sprites already holding an atlas reference are not touched here.
        /// </summary>
        public static void UnLoadAllAtlas()
        {
            foreach (var kv in mAllAtlas)
            {
                ResourceManager.unLoadImmediate(kv.Key, typeof(UIAtlas), "Resources");
            }

            mAllAtlas.Clear();
        }

        /// <summary>
        /// Changes only the sprite name within the sprite's current atlas. Under isIOSFake it goes
        /// through the full overload with the current atlas name so the same rewriting and fallback
        /// apply; in that case the sprite must already have an atlas, because its name is read.
        /// </summary>
        public static void SetIcon(UISprite sprite, string spriteName)
        {
            if (GameManager.GetSingleton().isIOSFake)
            {
                SetIcon(sprite, sprite.atlas.name, spriteName);
                return;
            }

            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Texture cache keyed by name, filled by LoadUITexture and emptied by UnLoadAllUITexture.
        /// </summary>
        public static Dictionary<string, Texture2D> mAllUITexture = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Loads a Texture2D synchronously on a cache miss and stores the result. If the asset is
        /// not a Texture2D, the stored result is null, and later calls for that name return the
        /// stored value without loading again.
        /// </summary>
        public static Texture2D LoadUITexture(string texName)
        {
            Texture2D result = null;
            if (mAllUITexture.ContainsKey(texName))
            {
                result = mAllUITexture[texName];
            }
            else
            {
                result = ResourceManager.loadImmediate(texName, typeof(Texture2D), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1).Asset as Texture2D;
                mAllUITexture.Add(texName, result);
            }
            return result;
        }

        /// <summary>
        /// Unloads every cached texture by its key and clears the cache. UITextures that still
        /// reference a texture are left as they are.
        /// </summary>
        public static void UnLoadAllUITexture()
        {
            foreach (var kv in mAllUITexture)
            {
                ResourceManager.unLoadImmediate(kv.Key, typeof(Texture2D), "Resources");
            }

            mAllUITexture.Clear();
        }

        /// <summary>
        /// Goes through LoadUITexture, so the texture stays cached under texName until
        /// UnLoadAllUITexture releases it.
        /// </summary>
        public static void SetUIMainTexture(UITexture uiTexture, string texName)
        {
            Texture2D tex = LoadUITexture(texName);

            uiTexture.mainTexture = tex;
        }

        public static void SetUIAlphaTexture(UITexture uiTexture, string texName)
        {

        }

        /// <summary>
        /// Reparents child under parent, then resets local position to the origin and local scale
        /// to one, leaving local rotation as it was. Assigning transform.parent keeps the world
        /// position, which is why the local values are reset afterwards.
        /// </summary>
        public static void AddChild(GameObject parent, GameObject child)
        {
            child.transform.parent = parent.gameObject.transform;
            child.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            child.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        /// <summary>
        /// Spells 1..99 with string-table words. chine[1]..chine[9] hold the digit words, and
        /// chine[10] uses the same id (100073) as the tens word appended below. The tens digit is
        /// written as its digit word followed by the tens word, with the digit word dropped when
        /// the digit is 1; the units word follows when the units digit is non-zero. Examples: 10
        /// gives the tens word alone; 13 gives tens word + chine[3]; 25 gives chine[2] + tens word
        /// + chine[5]. Values outside 1..99 return as plain digits.
        /// </summary>
        public static string GetChineseNumber(int value)
        {
            if (value > 0 && value < 100)
            {
                string[] chine = {"",
        StrTable.getStr(100037, "Code.txt"),
        StrTable.getStr(100038, "Code.txt"),
        StrTable.getStr(100039, "Code.txt"),
        StrTable.getStr(100040, "Code.txt"),
        StrTable.getStr(100041, "Code.txt"),
        StrTable.getStr(100042, "Code.txt"),
        StrTable.getStr(100070, "Code.txt"),
        StrTable.getStr(100071, "Code.txt"),
        StrTable.getStr(100072, "Code.txt"),
        StrTable.getStr(100073, "Code.txt")}; ;
                // high is the tens digit; value is then reduced to the units digit.
                int high = value / 10;
                value -= high * 10;
                string result = "";
                if (high > 0 && high < 10)
                {
                    result += ((high == 1) ? "" : chine[high]) + StrTable.getStr(100073, "Code.txt");
                }
                if (value > 0 && value < 10)
                {
                    result += chine[value];
                }
                return result;
            }
            return value.ToString();
        }

        /// <summary>
        /// Maps 0..6 to string-table words. 0 uses id 100074, and 1..6 reuse the same ids as digits
        /// 1..6 in GetChineseNumber. Anything outside 0..6 returns as plain digits.
        /// </summary>
        public static string GetChineseWeekday(int value)
        {
            if (value >= 0 && value <= 6)
            {
                string[] chine = { StrTable.getStr(100074, "Code.txt"),
        StrTable.getStr(100037, "Code.txt"),
        StrTable.getStr(100038, "Code.txt"),
        StrTable.getStr(100039, "Code.txt"),
        StrTable.getStr(100040, "Code.txt"),
        StrTable.getStr(100041, "Code.txt"),
        StrTable.getStr(100042, "Code.txt")}; ;
                return chine[value];
            }
            return value.ToString();
        }

        /// <summary>
        /// Greedy Roman-numeral conversion over 13 values from 1000 down to 1, including the
        /// subtractive pairs CM, CD, XC, XL, IX and IV. Each value is subtracted as often as it
        /// fits before moving to the next. Example: 1994 → M (994 left) → CM (94) → XC (4) → IV,
        /// giving "MCMXCIV". Zero or negative input gives an empty string; large values repeat M.
        /// </summary>
        public static string GetLoumaNumber(int n)
        {
            int[] values = new int[13];
            string[] RomaNumber = new string[13];
            int i = 0;
            string roman = "";
            values[0] = 1000;
            values[1] = 900;
            values[2] = 500;
            values[3] = 400;
            values[4] = 100;
            values[5] = 90;
            values[6] = 50;
            values[7] = 40;
            values[8] = 10;
            values[9] = 9;
            values[10] = 5;
            values[11] = 4;
            values[12] = 1;
            RomaNumber[0] = "M";
            RomaNumber[1] = "CM";
            RomaNumber[2] = "D";
            RomaNumber[3] = "CD";
            RomaNumber[4] = "C";
            RomaNumber[5] = "XC";
            RomaNumber[6] = "L";
            RomaNumber[7] = "XL";
            RomaNumber[8] = "X";
            RomaNumber[9] = "IX";
            RomaNumber[10] = "V";
            RomaNumber[11] = "IV";
            RomaNumber[12] = "I";

            // i cannot run past the table: once n is below every larger value, the last entry, 1,
            // drains what is left and n reaches 0.
            while (n > 0)
            {
                while (n >= values[i])
                {
                    n -= values[i];
                    roman += RomaNumber[i];
                }
                i++;
            }
            return roman;
        }

        /// <summary>
        /// Reads a numeral in any letter case. An underscore before V, X, L, C, D or M marks a
        /// thousand times that letter, and each such pair is first replaced by one placeholder
        /// letter (S, R, Q, P, O, N) that InnerLoumaNumberConvertData maps to the multiplied value.
        /// The letters are then read right to left and each letter's value is added to the total;
        /// unmapped characters add 0. Example: "_VI" becomes "SI", giving 1 + 5000 = 5001.
        /// </summary>
        public static int LoumaNumberConvertData(string roman)
        {
            roman = roman.ToUpper();
            roman = roman.Replace("_V", "S");
            roman = roman.Replace("_X", "R");
            roman = roman.Replace("_L", "Q");
            roman = roman.Replace("_C", "P");
            roman = roman.Replace("_D", "O");
            roman = roman.Replace("_M", "N");

            int result = 0, now = 0;
            int index = roman.Length - 1;
            char[] letters = roman.ToCharArray();
            while (index >= 0)
            {
                int next = 0;
                now = index;
                result += InnerLoumaNumberConvertData(letters[now]);
                index--;
            }
            return result;
        }

        /// <summary>
        /// Values of 1000 and above become thousands with one decimal and a "k" suffix; smaller
        /// values, zero and negatives return as plain digits. Examples: 1234 gives "1.2k", 999
        /// gives "999", and -1500 gives "-1500" because -1500 / 1000 is -1.
        /// </summary>
        public static string NumberChangeKilo(int num)
        {
            if (num / 1000 > 0)
            {
                return string.Format("{0:F1}k", num / 1000.0f);
            }
            else
            {
                return num.ToString();
            }
        }

        /// <summary>
        /// Values per letter. The placeholders S through N stand for _V through _M at a thousand
        /// times the plain letter, and any other character counts as 0.
        /// </summary>
        static int InnerLoumaNumberConvertData(char c)
        {
            switch (c)
            {
                case 'I':
                    {
                        return 1;
                    }
                case 'V':
                    {
                        return 5;
                    }
                case 'X':
                    {
                        return 10;
                    }
                case 'L':
                    {
                        return 50;
                    }
                case 'C':
                    {
                        return 100;
                    }
                case 'D':
                    {
                        return 500;
                    }
                case 'M':
                    {
                        return 1000;
                    }
                case 'S':
                    {
                        return 5000;
                    }
                case 'R':
                    {
                        return 10000;
                    }
                case 'Q':
                    {
                        return 50000;
                    }
                case 'P':
                    {
                        return 100000;
                    }
                case 'O':
                    {
                        return 500000;
                    }
                case 'N':
                    {
                        return 1000000;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Counts the decimal digits of |value| by dividing by growing powers of ten until the
        /// quotient floors to 0; 0 counts as one digit. Trace for 345: 345/10 = 34.5 → 34, 345/100
        /// = 3.45 → 3, 345/1000 = 0.345 → 0, so the loop ends with i = 4 and returns 3. For 7, the
        /// first quotient 0.7 floors to 0, returning 1.
        /// </summary>
        public static int Getdigit(int value)
        {
            value = Mathf.Abs(value);
            int i = 1;
            do
            {
                i++;
            } while (Mathf.FloorToInt(value / Mathf.Pow(10, i - 1)) > 0);
            return i - 1;
        }

        /// <summary>
        /// Every GetGoodsInfo overload looks oriName up in GoodsPropertyCfgMgr and copies the
        /// requested fields into the ref arguments only when a config exists. On a miss each ref
        /// argument keeps the value the caller passed in, so callers should preset defaults.
        /// </summary>
        public static void GetGoodsInfo(string oriName, ref uint quality, ref string disName)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                quality = itemProperty.mQuality;
                disName = itemProperty.mDisplayName;
            }
        }

        public static void GetGoodsInfo(string oriName, ref uint quality)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                quality = itemProperty.mQuality;
            }
        }

        public static void GetGoodsInfo(string oriName, ref string atlasName, ref string spriteName)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                atlasName = itemProperty.mIconAtlasName;
                spriteName = itemProperty.mIconSpriteName;
            }
        }

        /// <summary>
        /// Same lookup, returning true only when the config was found and all four outputs were
        /// written.
        /// </summary>
        public static bool GetGoodsInfo(string oriName, ref string iconAltasName, ref string iconSpriteName, ref uint qulity, ref string displayName)
        {
            bool result = false;
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                displayName = itemProperty.mDisplayName;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Also fills the quality frame. GetPingJieIconName(quality) returns an array whose element
        /// 0 is used as the atlas name and element 1 as the sprite name; the lookup runs once per
        /// element.
        /// </summary>
        public static bool GetGoodsInfo(string oriName, ref string iconAltasName, ref string iconSpriteName,
            ref string kuangAtlasName, ref string kuangSpriteName, ref uint qulity, ref string displayName)
        {
            bool result = false;

            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                displayName = itemProperty.mDisplayName;

                kuangAtlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(qulity)[0];
                kuangSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(qulity)[1];
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Works like GetGoodsInfo, but also handles the currency keys JinBiName, ZuanShiName,
        /// JJCHuoBiName, YingPoName and WNSPName, which have no goods-table entry. They get quality
        /// 4 and an icon pair from PublicIconPropertyCfg; for ZuanShiName the icon outputs are left
        /// untouched. The return value is true only for a goods-table hit, so it stays false for
        /// currencies even when their icon was filled. highQuality is set false on both paths, and
        /// any other unknown name changes only highQuality.
        /// </summary>
        public static bool GetGoodsInfoCareHuoBi(string oriName, ref string iconAltasName, ref string iconSpriteName, ref uint qulity, ref bool highQuality)
        {
            bool result = false;
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                highQuality = false;
                result = true;
            }
            if (itemProperty == null)
            {
                if (oriName.Equals(JinBiName) || oriName.Equals(ZuanShiName) || oriName.Equals(JJCHuoBiName) || oriName.Equals(YingPoName)
                    || oriName.Equals(WNSPName))
                {
                    qulity = 4;
                }

                if (oriName.Equals(JinBiName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1];
                }
                else if (oriName.Equals(ZuanShiName))
                {

                }
                else if (oriName.Equals(JJCHuoBiName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mJJCHuoBi[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mJJCHuoBi[1];
                }
                else if (oriName.Equals(YingPoName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1];
                }
                else if (oriName.Equals(WNSPName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWNSP[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWNSP[1];
                }
                highQuality = false;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same as the five-argument version, plus viewName from the config's display name; the
        /// currency path leaves viewName unchanged.
        /// </summary>
        public static bool GetGoodsInfoCareHuoBi(string oriName, ref string iconAltasName, ref string iconSpriteName, ref uint qulity, ref bool highQuality, ref string viewName)
        {
            bool result = false;
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                highQuality = false;
                result = true;
                viewName = itemProperty.mDisplayName;
            }
            if (itemProperty == null)
            {
                if (oriName.Equals(JinBiName) || oriName.Equals(ZuanShiName) || oriName.Equals(JJCHuoBiName) || oriName.Equals(YingPoName)
                    || oriName.Equals(WNSPName))
                {
                    qulity = 4;
                }

                if (oriName.Equals(JinBiName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1];
                }
                else if (oriName.Equals(ZuanShiName))
                {

                }
                else if (oriName.Equals(JJCHuoBiName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mJJCHuoBi[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mJJCHuoBi[1];
                }
                else if (oriName.Equals(YingPoName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1];
                }
                else if (oriName.Equals(WNSPName))
                {
                    iconAltasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWNSP[0];
                    iconSpriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWNSP[1];
                }
                highQuality = false;
                result = false;
            }
            return result;
        }

        public static void GetGoodsInfo(string oriName, ref string iconAltasName, ref string iconSpriteName, ref uint qulity, ref string displayName, ref string describe)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                displayName = itemProperty.mDisplayName;
                describe = itemProperty.mDescribe;
            }
        }

        /// <summary>
        /// Adds holdCount, the player's current count of oriName from mainPlayer's goods list, or 0
        /// when none is held. Like the other fields, it is written only when the config exists.
        /// </summary>
        public static void GetGoodsInfo(string oriName, ref string iconAltasName, ref string iconSpriteName, ref uint qulity, ref string displayName, ref string describe, ref int holdCount)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                iconAltasName = itemProperty.mIconAtlasName;
                iconSpriteName = itemProperty.mIconSpriteName;
                qulity = itemProperty.mQuality;
                displayName = itemProperty.mDisplayName;
                describe = itemProperty.mDescribe;

                MainPlayerGoodsInfo info = null;
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(oriName, out info);
                if (info != null)
                {
                    holdCount = info.mCount;
                }
                else
                    holdCount = 0;
            }
        }

        /// <summary>
        /// Posts EN_SHORTPROMPT_SHOW_MSG with the text under the "MSG" key. ReachCondition posts
        /// the same event for its failure messages.
        /// </summary>
        public static void SortMessageTips(string shotMsg)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", shotMsg);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Color choices for the NGUI color-tag helpers. RED and GREEN are aliases sharing the
        /// values of red and green, so switch cases on the lowercase names also match them.
        /// </summary>
        public enum Color
        {
            white,
            black,
            grey,
            red,
            yellow,
            green,
            bule,
            purple,
            golden,

            RED = red,
            GREEN = green,
        }

        /// <summary>
        /// Wraps text in an NGUI color tag: "[rrggbb]" before the text and "[-]" after it, which
        /// pops back to the previous color. Example: ColorText("Sword", Color.green) gives
        /// "[7dff01]Sword[-]". A value outside the enum returns an empty string, so the text is
        /// dropped.
        /// </summary>
        public static string ColorText(string text, Color cor)
        {
            switch (cor)
            {
                case Color.white:
                    return "[" + "ffffff" + "]" + text + "[-]";
                case Color.black:
                    return "[" + "000000" + "]" + text + "[-]";
                case Color.grey:
                    return "[" + "808080" + "]" + text + "[-]";
                case Color.red:
                    return "[" + "ff0000" + "]" + text + "[-]";
                case Color.yellow:
                    return "[" + "ffff00" + "]" + text + "[-]";
                case Color.green:
                    return "[" + "7dff01" + "]" + text + "[-]";
                case Color.bule:
                    return "[" + "1eb5fc" + "]" + text + "[-]";
                case Color.purple:
                    return "[" + "bf2aff" + "]" + text + "[-]";
                case Color.golden:
                    return "[" + "ffd700" + "]" + text + "[-]";
            }
            return "";
        }

        /// <summary>
        /// Picks a dark tag color for a shadow label. green, bule and purple get their own shades;
        /// every other value, including golden and black, falls back to 000000.
        /// </summary>
        public static string ColorTextShadow(string text, Color cor)
        {
            switch (cor)
            {
                case Color.green:
                    return "[" + "0c2600" + "]" + text + "[-]";
                case Color.bule:
                    return "[" + "091932" + "]" + text + "[-]";
                case Color.purple:
                    return "[" + "1f0060" + "]" + text + "[-]";
            }
            return "[" + "000000" + "]" + text + "[-]";
        }

        /// <summary>
        /// Colors the goods display name by its config quality: 1 plain, 2 green, 3 bule, 4 purple,
        /// 5 golden. An unknown name or any other quality gives an empty string.
        /// </summary>
        public static string GoodsOrEquipColorText(string oriName)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                switch (itemProperty.mQuality)
                {
                    case 1:
                        return itemProperty.mDisplayName;
                    case 2:
                        return ColorText(itemProperty.mDisplayName, Color.green);
                    case 3:
                        return ColorText(itemProperty.mDisplayName, Color.bule);
                    case 4:
                        return ColorText(itemProperty.mDisplayName, Color.purple);
                    case 5:
                        return ColorText(itemProperty.mDisplayName, Color.golden);

                }
            }
            return "";
        }
        /// <summary>
        /// Same mapping on the monster's PinJiel grade, except that unlisted grades return the
        /// plain ShowName. Only a missing monster config gives an empty string.
        /// </summary>
        public static string MonsterColorText(string oriName)
        {
            MonsterPropertyCfg itemProperty = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(oriName, true);
            if (itemProperty != null)
            {
                switch (itemProperty.PinJiel)
                {
                    case 1:
                        return itemProperty.ShowName;
                    case 2:
                        return ColorText(itemProperty.ShowName, Color.green);
                    case 3:
                        return ColorText(itemProperty.ShowName, Color.bule);
                    case 4:
                        return ColorText(itemProperty.ShowName, Color.purple);
                    case 5:
                        return ColorText(itemProperty.ShowName, Color.golden);

                    default:
                        return itemProperty.ShowName;

                }
            }
            return "";

        }

        /// <summary>
        /// Shadow counterpart of GoodsOrEquipColorText: quality 1 stays untagged, and golden falls
        /// to ColorTextShadow's 000000 default.
        /// </summary>
        public static string GoodsOrEquipColorTextShadow(string oriName)
        {
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (itemProperty != null)
            {
                switch (itemProperty.mQuality)
                {
                    case 1:
                        return itemProperty.mDisplayName;
                    case 2:
                        return ColorTextShadow(itemProperty.mDisplayName, Color.green);
                    case 3:
                        return ColorTextShadow(itemProperty.mDisplayName, Color.bule);
                    case 4:
                        return ColorTextShadow(itemProperty.mDisplayName, Color.purple);
                    case 5:
                        return ColorTextShadow(itemProperty.mDisplayName, Color.golden);

                }
            }
            return "";
        }

        /// <summary>
        /// Each fixed-label helper below colors one string-table entry purple; the Get*ColorText
        /// methods further down pair these labels with a count.
        /// </summary>
        public static string JinYanColorText()
        {
            return ColorText(StrTable.getStr(100075, "Code.txt"), Color.purple);
        }

        public static string JinBiColorText()
        {
            return ColorText(StrTable.getStr(100048, "Code.txt"), Color.purple);
        }

        public static string RMBColorText()
        {
            return ColorText(StrTable.getStr(100076, "Code.txt"), Color.purple);
        }
        public static string WNSPColorText()
        {
            return ColorText(StrTable.getStr(100077, "Code.txt"), Color.purple);
        }

        public static string JJCJFColorText()
        {
            return ColorText(StrTable.getStr(100050, "Code.txt"), Color.purple);
        }

        public static string TiLiFColorText()
        {
            return ColorText(StrTable.getStr(100049, "Code.txt"), Color.purple);
        }

        public static string YinPoColorText()
        {
            return ColorText(StrTable.getStr(100078, "Code.txt"), Color.purple);
        }

        public static string UnionXDBFColorText()
        {
            return ColorText(StrTable.getStr(100079, "Code.txt"), Color.purple);
        }

        public static string UnionYQBColorText()
        {
            return ColorText(StrTable.getStr(100080, "Code.txt"), Color.purple);
        }
        /// <summary>
        /// Tags "x" plus the count in a fixed light color. Example: 5 gives "[fef6d1]x5[-]"; the
        /// char 'x' is concatenated as text.
        /// </summary>
        public static string CountColorText(int count)
        {
            return "[" + "fef6d1" + "]" + 'x' + count.ToString() + "[-]";
        }
        
        /// <summary>
        /// Builds an item-and-count line from template 100081, where {0} receives the colored name
        /// and {1} the colored count. The other Get*ColorText methods use the same template with a
        /// fixed label.
        /// </summary>
        public static string GetGoodsOrEquipColorText(string oriName, int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), GoodsOrEquipColorText(oriName), CountColorText(count));
        }

        public static string GetJinYanColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), JinYanColorText(), CountColorText(count));
        }

        public static string GetJinBiColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), JinBiColorText(), CountColorText(count));
        }

        public static string GetRMBColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), RMBColorText(), CountColorText(count));
        }

        public static string GetWNSPColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), WNSPColorText(), CountColorText(count));
        }
        public static string GetJJCJFColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), JJCJFColorText(), CountColorText(count));
        }

        public static string GetTiLiColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), TiLiFColorText(), CountColorText(count));
        }

        public static string GetYinPoColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), YinPoColorText(), CountColorText(count));
        }

        public static string GetUnionXDBColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), UnionXDBFColorText(), CountColorText(count));
        }

        public static string GetUnionYQBColorText(int count)
        {
            return string.Format(StrTable.getStr(100081, "Code.txt"), UnionYQBColorText(), CountColorText(count));
        }

        /// <summary>
        /// Uses template 100082 instead of 100081, with the hero's configured name always in white.
        /// </summary>
        public static string GetWuJiangColorText(WuJiangInfo wujiang, int count)
        {
            Color nameColor = Color.white;
            return string.Format(StrTable.getStr(100082, "Code.txt"), ColorText(wujiang.WuJiangCfg.strName, nameColor), CountColorText(count));
        }

        public static string WuJiangColoredNameText(WuJiangInfo wujiang)
        {
            Color nameColor = Color.white;
            return ColorText(wujiang.WuJiangCfg.strName, nameColor);
        }

        public static string WuJiangNameColor(string name)
        {
            Color nameColor = Color.white;
            return ColorText(name, nameColor);
        }

        /// <summary>
        /// Maps PinZhi White, Green, Blue, Purple and Golden to the matching tag color; any other
        /// value falls back to white.
        /// </summary>
        public static string QualityTextColor(string text, PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi)
                return ColorText(text, Color.white);
            else if (PinZhi.Green == pinzhi)
                return ColorText(text, Color.green);
            else if (PinZhi.Blue == pinzhi)
                return ColorText(text, Color.bule);
            else if (PinZhi.Purple == pinzhi)
                return ColorText(text, Color.purple);
            else if (PinZhi.Golden == pinzhi)
                return ColorText(text, Color.golden);
            else
                return ColorText(text, Color.white);
        }
        /// <summary>
        /// Colors by star count 1..6, with 6 in red; 0 or anything above 6 returns the text
        /// untagged.
        /// </summary>
        public static string TianFuTextColor(string text, uint star)
        {
            if (1 == star)
                return ColorText(text, Color.white);
            else if (2 == star)
                return ColorText(text, Color.green);
            else if (3 == star)
                return ColorText(text, Color.bule);
            else if (4 == star)
                return ColorText(text, Color.purple);
            else if (5 == star)
                return ColorText(text, Color.golden);
            else if (6 == star)
                return ColorText(text, Color.red);
            else
                return text;
        }

        /// <summary>
        /// Like TianFuTextColor, but appends a parenthesised string-table label for stars 1..5.
        /// Star 6 and every other value return the plain text, with neither label nor color.
        /// </summary>
        public static string TianFuTextColorWithDesc(string text, uint star)
        {
            if (1 == star)
                return ColorText(text + "(" + StrTable.getStr(100083, "Code.txt") + ")", Color.white);
            else if (2 == star)
                return ColorText(text + "(" + StrTable.getStr(100084, "Code.txt") + ")", Color.green);
            else if (3 == star)
                return ColorText(text + "(" + StrTable.getStr(100085, "Code.txt") + ")", Color.bule);
            else if (4 == star)
                return ColorText(text + "(" + StrTable.getStr(100086, "Code.txt") + ")", Color.purple);
            else if (5 == star)
                return ColorText(text + "(" + StrTable.getStr(100087, "Code.txt") + ")", Color.golden);
            else
                return text;
        }

        /// <summary>
        /// Sets the label's top and bottom gradient colors by quality, each channel given as a
        /// 0..255 value divided by 255. Values other than the five listed leave the label
        /// unchanged.
        /// </summary>
        public static void LabelColorGradient(UILabel label, PinZhi pinzhi)
        {
            switch (pinzhi)
            {
                case PinZhi.White:
                    label.gradientTop = UnityEngine.Color.white;
                    label.gradientBottom = UnityEngine.Color.grey;
                    break;
                case PinZhi.Green:
                    label.gradientTop = new UnityEngine.Color(161 / 255.0f, 243 / 255.0f, 86 / 255.0f, 255 / 255.0f);
                    label.gradientBottom = new UnityEngine.Color(58 / 255.0f, 187 / 255.0f, 1 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Blue:
                    label.gradientTop = new UnityEngine.Color(92 / 255.0f, 215 / 255.0f, 239 / 255.0f, 255 / 255.0f);
                    label.gradientBottom = new UnityEngine.Color(0 / 255.0f, 123 / 255.0f, 169 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Purple:
                    label.gradientTop = new UnityEngine.Color(227 / 255.0f, 146 / 255.0f, 244 / 255.0f, 255 / 255.0f);
                    label.gradientBottom = new UnityEngine.Color(175 / 255.0f, 58 / 255.0f, 210 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Golden:
                    label.gradientTop = new UnityEngine.Color(227 / 255.0f, 187 / 255.0f, 81 / 255.0f, 255 / 255.0f);
                    label.gradientBottom = new UnityEngine.Color(213 / 255.0f, 122 / 255.0f, 4 / 255.0f, 255 / 255.0f);
                    break;
            }
        }

        /// <summary>
        /// Sets both the text color and the effect color (the color of the label's outline or
        /// shadow effect) by quality; unlisted values leave the label unchanged.
        /// </summary>
        public static void LabelColorOutLine(UILabel label, PinZhi pinzhi)
        {
            switch (pinzhi)
            {
                case PinZhi.White:
                    label.effectColor = UnityEngine.Color.black;
                    label.color = UnityEngine.Color.white;
                    break;
                case PinZhi.Green:
                    label.effectColor = new UnityEngine.Color(2 / 255.0f, 30 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                    label.color = new UnityEngine.Color(79 / 255.0f, 252 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Blue:
                    label.effectColor = new UnityEngine.Color(0 / 255.0f, 23 / 255.0f, 52 / 255.0f, 255 / 255.0f);
                    label.color = new UnityEngine.Color(1 / 255.0f, 143 / 255.0f, 241 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Purple:
                    label.effectColor = new UnityEngine.Color(29 / 255.0f, 1 / 255.0f, 44 / 255.0f, 255 / 255.0f);
                    label.color = new UnityEngine.Color(191 / 255.0f, 36 / 255.0f, 247 / 255.0f, 255 / 255.0f);
                    break;
                case PinZhi.Golden:
                    label.effectColor = new UnityEngine.Color(43 / 255.0f, 10 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                    label.color = new UnityEngine.Color(227 / 255.0f, 150 / 255.0f, 0 / 255.0f, 255 / 255.0f);
                    break;
            }
        }

        /// <summary>
        /// Shows number with one sprite per digit, up to four digits. It starts from the highest
        /// non-zero digit among thousands, hundreds and tens: 1234 gives [1,2,3,4], 507 gives
        /// [5,0,7], 40 gives [4,0] and 0 gives [0]. Only the last four digits count, so 12345 shows
        /// 2345. All four objects are hidden first; then bit shows the last digit and ten the one
        /// before it, and so on, each only if that object was supplied.
        /// </summary>
        public static void SetTextureNumber(int number, GameObject bit, GameObject ten = null, GameObject hundred = null, GameObject thousand = null)
        {
            List<int> numList = new List<int>();
            if (number % 10000 / 1000 != 0)
            {
                numList.Add(number % 10000 / 1000);
                numList.Add(number % 1000 / 100);
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else if (number % 1000 / 100 != 0)
            {
                numList.Add(number % 1000 / 100);
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else if (number % 100 / 10 != 0)
            {
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else
                numList.Add(number % 10);

            bit.SetActive(false);
            if (ten != null)
                ten.SetActive(false);
            if (hundred != null)
                hundred.SetActive(false);
            if (thousand != null)
                thousand.SetActive(false);
            if (numList.Count >= 1)
            {
                bit.SetActive(true);
                // GetJJCNumberName(digit) returns the atlas name at index 0 and the sprite name at
                // index 1; SetIcon loads and caches that atlas.
                string[] bitPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 1]);
                SetIcon(bit.GetComponent<UISprite>(), bitPZN[0], bitPZN[1]);
            }
            if (numList.Count >= 2 && ten != null)
            {
                ten.SetActive(true);
                string[] tenPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 2]);
                SetIcon(ten.GetComponent<UISprite>(), tenPZN[0], tenPZN[1]);
            }
            if (numList.Count >= 3 && hundred != null)
            {
                hundred.SetActive(true);
                string[] hundredPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 3]);
                SetIcon(hundred.GetComponent<UISprite>(), hundredPZN[0], hundredPZN[1]);
            }
            if (numList.Count >= 4 && thousand != null)
            {
                thousand.SetActive(true);
                string[] thousandPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 4]);
                SetIcon(thousand.GetComponent<UISprite>(), thousandPZN[0], thousandPZN[1]);
            }
        }
        /// <summary>
        /// Prefixes key with the main player's guid, so stored preferences stay separate per
        /// character; PlayState.mainPlayer must exist when this runs.
        /// </summary>
        public static string PlayerPrefsKey(string key)
        {
            return PlayState.mainPlayer.Attribute.mGuid + key;
        }
        /// <param name="number"></param>
        /// <param name="bit"> ge </param>
        /// <param name="ten"> shi </param>
        /// <param name="hundred"> bai </param>
        /// <param name="thousand"> qian </param>
        public static void SetTextureNumberNew(BaseUI baseUI, int number, GameObject bit, GameObject ten = null, GameObject hundred = null, GameObject thousand = null)
        {
            // Same digit split and show/hide logic as SetTextureNumber, but each sprite is handed
            // to UIAssetDelayCommandMgr.SetDelayIcon with baseUI rather than assigned here,
            // leaving the icon assignment to that manager.
            List<int> numList = new List<int>();
            if (number % 10000 / 1000 != 0)
            {
                numList.Add(number % 10000 / 1000);
                numList.Add(number % 1000 / 100);
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else if (number % 1000 / 100 != 0)
            {
                numList.Add(number % 1000 / 100);
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else if (number % 100 / 10 != 0)
            {
                numList.Add(number % 100 / 10);
                numList.Add(number % 10);
            }
            else
                numList.Add(number % 10);

            bit.SetActive(false);
            if (ten != null)
                ten.SetActive(false);
            if (hundred != null)
                hundred.SetActive(false);
            if (thousand != null)
                thousand.SetActive(false);

            if (numList.Count >= 1)
            {
                bit.SetActive(true);
                string[] bitPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 1]);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(baseUI, bit.GetComponent<UISprite>(), bitPZN[0], bitPZN[1], 2, null);
            }
            if (numList.Count >= 2 && ten != null)
            {
                ten.SetActive(true);
                string[] tenPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 2]);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(baseUI, ten.GetComponent<UISprite>(), tenPZN[0], tenPZN[1], 2, null);
            }
            if (numList.Count >= 3 && hundred != null)
            {
                hundred.SetActive(true);
                string[] hundredPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 3]);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(baseUI, hundred.GetComponent<UISprite>(), hundredPZN[0], hundredPZN[1], 2, null);
            }
            if (numList.Count >= 4 && thousand != null)
            {
                thousand.SetActive(true);
                string[] thousandPZN = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(numList[numList.Count - 4]);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(baseUI, thousand.GetComponent<UISprite>(), thousandPZN[0], thousandPZN[1], 2, null);
            }
        }
        /// <summary>
        /// Writes the same text to the label at path and to its child shadowName, found by the path
        /// "path/shadowName". Both objects must exist and carry a UILabel; a missing one throws
        /// NullReferenceException.
        /// </summary>
        public static void SetLabelWithShadow(GameObject parent, string path, string shadowName, string text)
        {
            (parent.transform.FindChild(path)).GetComponent<UILabel>().text = text;
            (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// path is relative to parent and must resolve to an object with a UILabel.
        /// </summary>
        public static void SetLabel(GameObject parent, string path, string text)
        {
            (parent.transform.FindChild(path)).GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// Colors the main label with ColorText and its shadow with ColorTextShadow, choosing by
        /// jieduan 1..5. For jieduan 1 the shadow asks for black, which ColorTextShadow renders as
        /// 000000, as it does for golden. Values outside 1..5 leave both labels untouched.
        /// </summary>
        public static void SetLabelWithShadow(GameObject parent, string path, string shadowName, string text, int jieduan)
        {
            switch (jieduan)
            {
                case 1:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.white);
                        (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorTextShadow(text, Color.black);
                        break;
                    }
                case 2:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.green);
                        (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorTextShadow(text, Color.green);
                        break;
                    }
                case 3:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.bule);
                        (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorTextShadow(text, Color.bule);
                        break;
                    }
                case 4:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.purple);
                        (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorTextShadow(text, Color.purple);
                        break;
                    }
                case 5:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.golden);
                        (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorTextShadow(text, Color.golden);
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies the same jieduan-to-color mapping to the single label at path only; values
        /// outside 1..5 change nothing.
        /// </summary>
        public static void SetLabelWithShadow(GameObject parent, string path, string text, int jieduan)
        {
            switch (jieduan)
            {
                case 1:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.white);
                        break;
                    }
                case 2:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.green);
                        break;
                    }
                case 3:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.bule);
                        break;
                    }
                case 4:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.purple);
                        break;
                    }
                case 5:
                    {
                        (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, Color.golden);
                        break;
                    }
            }
        }

        /// <summary>
        /// Both labels go through ColorText here, so the shadow uses the bright color table, not
        /// ColorTextShadow's dark shades.
        /// </summary>
        public static void SetLabelWithShadow(GameObject parent, string path, string shadowName, string text, Color selfColor, Color shadowColor)
        {
            (parent.transform.FindChild(path)).GetComponent<UILabel>().text = ColorText(text, selfColor);
            (parent.transform.FindChild(path + "/" + shadowName)).GetComponent<UILabel>().text = ColorText(text, shadowColor);
        }

        /// <summary>
        /// Filtered words, one per non-empty line of GameData/DirtyWords.txt, loaded on first use
        /// and kept for the rest of the session; null means not yet loaded.
        /// </summary>
        private static string[] dirtyWordList = null;
        private static void EnsureDirtyWordLoaded()
        {
            if (dirtyWordList == null)
            {
                System.IO.Stream stream = ResourceManager.Open("GameData/DirtyWords.txt");
                System.IO.StreamReader reader = new System.IO.StreamReader(stream, Encoding.UTF8);
                string buff = reader.ReadToEnd();
                // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF and LF
                // files alike and drops blank lines. No empty pattern therefore reaches
                // string.Replace, which throws ArgumentException for an empty old value.
                char[] devider = { '\r', '\n' };
                dirtyWordList = buff.Split(devider, StringSplitOptions.RemoveEmptyEntries);

                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
            }
        }

        /// <summary>
        /// Replaces every occurrence of each listed word with one "※", word by word, so a later
        /// word is matched against text already changed by earlier ones. Matching is ordinal and
        /// case-sensitive. Example: with the list [ab, b], "abb" becomes "※b" and then "※※".
        /// </summary>
        public static string WordFilter(string word)
        {
            EnsureDirtyWordLoaded();
            for (int i = 0; i < dirtyWordList.Length; ++i)
            {
                word = word.Replace(dirtyWordList[i], "※");
            }

            return word;
        }

        /// <summary>
        /// Returns true at the first listed word found as a substring, using the same ordinal,
        /// case-sensitive matching as WordFilter.
        /// </summary>
        public static bool ContainsDirtyWord(string word)
        {
            EnsureDirtyWordLoaded();
            for (int i = 0; i < dirtyWordList.Length; ++i)
            {
                if (word.Contains(dirtyWordList[i]))
                {
                    return true;
                }
            }

            return false;
        }


        private static string[] loadingTips = null;
        /// <summary>
        /// Loads GameData/LoadingTips.txt once. Each non-empty line is split on spaces and tabs and
        /// replaced by its first token. While the application is playing, a line with more than one
        /// token has its last token read as a string-table id, and a non-zero id replaces the tip
        /// with that LoadingTips.txt string. Outside play mode the first token is kept as it is.
        /// </summary>
        private static void EnsureLoadingTipsLoaded()
        {
            if (loadingTips == null)
            {
                System.IO.Stream stream = ResourceManager.Open("GameData/LoadingTips.txt");
                System.IO.StreamReader reader = new System.IO.StreamReader(stream, Encoding.UTF8);
                string buff = reader.ReadToEnd();
                char[] devider = { '\r', '\n' };
                loadingTips = buff.Split(devider, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < loadingTips.Length; i++)
                {
                    char[] devider2 = { ' ', '\t' };
                    string[] fields = loadingTips[i].Split(devider2, StringSplitOptions.RemoveEmptyEntries);
                    if (Application.isPlaying)
                    {
                        if (fields.Length > 1)
                        {
                            uint id = 0;
                            // The last token must be an unsigned integer, or Convert.ToUInt32
                            // throws FormatException.
                            id = Convert.ToUInt32(fields[fields.Length - 1]);
                            if (id != 0)
                            {
                                fields[0] = StrTable.getStr(id, "LoadingTips.txt");
                            }
                        }
                    }
                    loadingTips[i] = fields[0];
                }

                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
            }
        }
        /// <summary>
        /// Picks a tip with Unity's int Random.Range, whose upper bound is exclusive, so index runs
        /// 0..Length-1. With no tips loaded, Range(0, 0) returns 0, the bound check fails and an
        /// empty string is returned.
        /// </summary>
        public static string GetALoadingTips()
        {
            EnsureLoadingTipsLoaded();
            int index = UnityEngine.Random.Range(0, loadingTips.Length);
            if (index < loadingTips.Length)
                return loadingTips[index];
            else
                return "";
        }

        /// <summary>
        /// Resizes the widget to its main texture's aspect ratio. A non-zero width wins and the
        /// height follows; otherwise a non-zero height sets the width; with both zero the texture's
        /// pixel size is used. Example: a 200×100 texture with width 50 gives height (int)(0.5 ×
        /// 50) = 25. Results are truncated, not rounded, and the widget must have a main texture.
        /// </summary>
        public static void AdjustSizeByResoruce(UITexture texture, int width = 0, int height = 0)
        {
            if (width != 0)
            {
                float heightPerWidth = (float)texture.mainTexture.height / (float)texture.mainTexture.width;
                texture.height = (int)(heightPerWidth * width);
                texture.width = width;
            }
            else if (height != 0)
            {
                float widthPerHeight = (float)texture.mainTexture.width / (float)texture.mainTexture.height;
                texture.height = height;
                texture.width = (int)(widthPerHeight * height);
            }
            else
            {
                texture.height = texture.mainTexture.height;
                texture.width = texture.mainTexture.width;
            }
        }

        /// <summary>
        /// Sprite counterpart: finds the sprite's entry in its atlas by name and applies the same
        /// width-first rule to that entry's size. If the name is not in the atlas, the sprite is
        /// left unchanged.
        /// </summary>
        public static void AdjustSizeByResoruce(UISprite sprite, int width = 0, int height = 0)
        {
            for (int i = 0; i < sprite.atlas.spriteList.Count; i++)
            {
                UISpriteData picSpriteData = sprite.atlas.spriteList[i];
                if (picSpriteData.name.Equals(sprite.spriteName))
                {
                    if (width != 0)
                    {
                        float heightPerWidth = (float)picSpriteData.height / (float)picSpriteData.width;
                        sprite.height = (int)(heightPerWidth * width);
                        sprite.width = width;
                    }
                    else if (height != 0)
                    {
                        float widthPerHeight = (float)picSpriteData.width / (float)picSpriteData.height;
                        sprite.height = height;
                        sprite.width = (int)(widthPerHeight * height);
                    }
                    else
                    {
                        sprite.width = picSpriteData.width;
                        sprite.height = picSpriteData.height;
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Describes a duration by its two largest units: days and hours, else hours and minutes,
        /// else minutes and seconds, else seconds alone. The second unit is dropped when it is
        /// zero, and anything smaller is never shown. Example: 3700 s is 1 h 1 min 40 s, so
        /// template 100066 gets 1 and 1 and the 40 s disappear. 90000 s is 1 day 1 h, giving
        /// template 100088; 0 s gives template 100068 with 0.
        /// </summary>
        public static string TimeStrFromSeconds(int second)
        {
            string time;
            TimeSpan timeSpan = TimeSpan.FromSeconds(second);
            if (timeSpan.Days > 0)
            {
                if (timeSpan.Hours > 0)
                {
                    time = String.Format(StrTable.getStr(100088, "Code.txt"), timeSpan.Days.ToString(), timeSpan.Hours.ToString());
                }
                else
                {
                    time = String.Format(StrTable.getStr(100089, "Code.txt"), timeSpan.Days.ToString());
                }
            }
            else if (timeSpan.Hours > 0)
            {
                if (timeSpan.Minutes > 0)
                {
                    time = String.Format(StrTable.getStr(100066, "Code.txt"), timeSpan.Hours.ToString(), timeSpan.Minutes.ToString());
                }
                else
                {
                    time = String.Format(StrTable.getStr(100090, "Code.txt"), timeSpan.Hours.ToString());
                }
            }
            else if (timeSpan.Minutes > 0)
            {
                if (timeSpan.Seconds > 0)
                {
                    time = String.Format(StrTable.getStr(100091, "Code.txt"), timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString());
                }
                else
                {
                    time = String.Format(StrTable.getStr(100067, "Code.txt"), timeSpan.Minutes.ToString());
                }
            }
            else
            {
                time = String.Format(StrTable.getStr(100068, "Code.txt"), timeSpan.Seconds.ToString());
            }

            return time;
        }

        /// <summary>
        /// Builds a TimeSpan from milliseconds and formats it at level 5 ascending, so every
        /// non-zero unit from days to milliseconds appears.
        /// </summary>
        public static string GetMillisecondTimeFormat(int milliseconds)
        {
            return GetSecondTimeFormat(new TimeSpan(0, 0, 0, 0, milliseconds), 5, true);
        }

        /// <summary>
        /// new TimeSpan(0, 0, second) takes hours, minutes and seconds, so second may exceed 59 and
        /// rolls over into larger units.
        /// </summary>
        public static string GetSecondTimeFormat(int second)
        {
            return GetSecondTimeFormat(new TimeSpan(0, 0, second), 5, true);
        }

        /// <summary>
        /// Appends one string-table piece per non-zero unit, from days down to milliseconds; zero
        /// units are skipped, so an all-zero span gives an empty string. level limits which units
        /// may appear. Ascending, days need level ≥ 5, hours ≥ 4, minutes ≥ 3, seconds ≥ 2 and
        /// milliseconds ≥ 1; with asce false the thresholds reverse. Example: 3725 s at level 3
        /// ascending shows 2 minutes and 5 seconds, and the 1 hour is left out.
        /// </summary>
        public static string GetSecondTimeFormat(TimeSpan timeSpan, int level = 5, bool asce = true)
        {
            string result = "";
            if (timeSpan.Days > 0)
            {
                if (asce ? level >= 5 : level >= 1)
                {
                    result += String.Format(StrTable.getStr(100089, "Code.txt"), timeSpan.Days);
                }

            }
            if (timeSpan.Hours > 0)
            {
                if (asce ? level >= 4 : level >= 2)
                {
                    result += String.Format(StrTable.getStr(100092, "Code.txt"), timeSpan.Hours);
                }
            }
            if (timeSpan.Minutes > 0)
            {
                if (asce ? level >= 3 : level >= 3)
                {
                    result += String.Format(StrTable.getStr(100067, "Code.txt"), timeSpan.Minutes);
                }
            }
            if (timeSpan.Seconds > 0)
            {
                if (asce ? level >= 2 : level >= 4)
                {
                    result += String.Format(StrTable.getStr(100068, "Code.txt"), timeSpan.Seconds);
                }
            }
            if (timeSpan.Milliseconds > 0)
            {
                if (asce ? level >= 1 : level >= 5)
                {
                    result += String.Format(StrTable.getStr(100093, "Code.txt"), timeSpan.Milliseconds);
                }
            }

            return result;
        }
        /// <summary>
        /// Local clock corrected by the offset from SyncServerTime. Before the first sync the
        /// offset is zero, so this equals ClientTimeNow.
        /// </summary>
        public static DateTime TimeNow
        {
            get
            {
                return DateTime.Now + mClientServerTimeSpan;
            }
        }

        public static DateTime ClientTimeNow
        {
            get
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Server time minus local time at the moment of the last sync; a positive value means the
        /// server clock is ahead.
        /// </summary>
        public static TimeSpan mClientServerTimeSpan = new TimeSpan();
        //同步服务器时间
        public static void SyncServerTime(string strTime)
        {
            // Expects exactly "yyyy-MM-dd HH:mm:ss" and throws FormatException otherwise. Example:
            // a server string 5 seconds ahead of DateTime.Now stores +5 s, which TimeNow adds to
            // every later reading. EN_SERVERTIME_SYNCED is sent only after the offset is stored,
            // so listeners already see the corrected TimeNow.
            mClientServerTimeSpan = DateTime.ParseExact(strTime, "yyyy-MM-dd HH:mm:ss", null) - DateTime.Now;
            Singleton<EventManager>.GetSingleton().SendEvent(
                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SERVERTIME_SYNCED));
        }

        /// <summary>
        /// Treats time as seconds since the Unix epoch. The epoch value has Kind Unspecified, which
        /// ToLocalTime treats as UTC, so the result is that instant in the device's time zone.
        /// </summary>
        public static DateTime GetTime1970(long time)
        {
            DateTime dt = new DateTime(1970, 1, 1);
            dt = dt.AddSeconds(time);
            return dt.ToLocalTime(); //将格林尼治标准时间转化成本地时间
        }

        /// <summary>
        /// Clears a toggle even when its group normally forbids having none selected, by raising
        /// optionCanBeNone only around the value change. It is left false afterwards, whatever it
        /// was before. A null toggle is ignored.
        /// </summary>
        public static void ForceCancelToggle(UIToggle toggle)
        {
            if (null == toggle)
            {
                return;
            }

            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }
        /// <summary>
        /// 销毁某GO下所有子GO
        /// </summary>
        /// <param name="parent"></param>
        public static void DestoryAllChildGameObject(GameObject parent)
        {
            if (parent != null)
            {
                // Children are gathered before any is destroyed, because DestroyImmediate removes
                // a child at once; destroying while indexing the transform would shift the indices
                // and shrink childCount.
                int childNum = parent.transform.childCount;
                List<Transform> destoryChild = new List<Transform>();
                for (int i = 0; i < childNum; i++)
                {
                    destoryChild.Add(parent.transform.GetChild(i));
                }
                for (int i = 0; i < childNum; i++)
                {
                    UnityEngine.GameObject.DestroyImmediate(destoryChild[i].gameObject);
                }
            }
        }

        /// <summary>
        /// 根据道具表属性和碎片属性来判断该道具是否是碎片.如果是,则取消道具旋转操作.也就是让道具显示出来
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="iconObj"></param>
        /// <returns></returns>
        public static bool UpdateSuiPianIcon(GoodsPropertyCfg goods, GameObject iconObj, bool isGrey = false)
        {
            // Only goods whose mAttribute is EPT_WUJIANG_SUIPIAN or
            // EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN qualify. Their sprite is brightened, or
            // greyed when isGrey is set, and the icon is shown through VisableByRot. Any other
            // type has its icon hidden by rotation and returns false. A null input or a missing
            // UISprite returns false and touches nothing.
            if (goods == null || null == iconObj)
            {
                return false;
            }

            UISprite sprite = iconObj.GetComponent<UISprite>();
            if (null == sprite)
            {
                return false;
            }
            if (goods.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN || goods.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
            {
                BrightGreyIcon(sprite, !isGrey);
                CommonUtils.VisableByRot(iconObj, true);
                return true;
            }
            else
            {
                CommonUtils.VisableByRot(iconObj, false);
                return false;
            }
        }

        /// <summary>
        /// 根据道具表属性和碎片属性来判断该道具是否是碎片.如果是,则取消道具旋转操作.也就是让道具显示出来
        /// </summary>
        /// <param name="oriName"></param>
        /// <param name="iconObj"></param>
        /// <returns></returns>
        public static bool UpdateSuiPianIcon(string oriName, GameObject iconObj, bool isGrey = false)
        {
            // String overload: looks up the config first; when oriName has none, it returns false
            // and leaves the icon untouched.
            GoodsPropertyCfg goods = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (goods != null)
            {
                return UpdateSuiPianIcon(goods, iconObj, isGrey);
            }
            return false;
        }

        /// <summary>
        /// 更新武将将甲值(梅林等级)标识
        /// </summary>
        /// <param name="headObj"></param>
        /// <param name="jieduan"></param>
        /// <param name="jiazhi"></param>
        /// <param name="isGrey"></param>
        /// <returns></returns>
        public static bool UpdateJiangJiaZhiIcon(GameObject headObj, int jieduan, int jiazhi, bool isGrey)
        {
            // Adds or replaces a badge child on a head icon. An old badge is found by the name
            // "JiaZhiIcon(Clone)", which Instantiate gives a copy of the JiaZhiIcon prefab, and is
            // destroyed before a new one is made, so each head carries at most one badge. Returns
            // false only for a null headObj, or for a headObj without UISprite when a badge is
            // needed.
            if (null == headObj)
            {
                return false;
            }

            UISprite parentIcon;
            string spriteName, atlasName;

            //去除该物体下已有的将甲值标识图标
            if (jiazhi < 1 || jieduan < 1)
            {
                var tmpIconObj = headObj.transform.FindChild("JiaZhiIcon(Clone)");
                if (null != tmpIconObj)
                {
                    UnityEngine.GameObject.DestroyImmediate(tmpIconObj.gameObject);
                }
                return true;
            }

            parentIcon = headObj.GetComponent<UISprite>();
            if (null == parentIcon)
            {
                return false;
            }

            // The badge table is zero-based while jiazhi and jieduan start at 1, so both are
            // shifted down; values beyond the table's size throw IndexOutOfRangeException. The
            // last index selects the atlas name (0) or the sprite name (1).
            atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWuJiangJiaZhiIconName[jiazhi - 1, jieduan - 1, 0];
            spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWuJiangJiaZhiIconName[jiazhi - 1, jieduan - 1, 1];

            if (isGrey)
            {
                // A greyed badge uses the atlas of the same name with "Grey" appended, the same
                // naming used by GreyIcon and SetPlayerSmallHeadSprite.
                atlasName = atlasName + "Grey";
            }
            // The badge layout is defined for a head 126 pixels wide, so sizes and offsets scale
            // with the actual width. Example: a head 63 pixels wide gives radia 0.5, which halves
            // the badge and places it at (19.6, -24.37).
            float radia = parentIcon.width / 126f;
            //把原先的标识图标删除
            var oldIcon = headObj.transform.FindChild("JiaZhiIcon(Clone)");
            if (null != oldIcon)
            {
                UnityEngine.GameObject.DestroyImmediate(oldIcon.gameObject);
            }

            oldIcon = null;
            GameObject iconObj = UnityEngine.GameObject.Instantiate<GameObject>(ResourceManager.LoadPrefabCareLocal("JiaZhiIcon"));
            UISprite jiazhiIcon = iconObj.GetComponent<UISprite>();
            // One depth above the head, so the badge draws on top of it.
            jiazhiIcon.depth = parentIcon.depth + 1;
            jiazhiIcon.width = (int)(jiazhiIcon.width * radia);
            jiazhiIcon.height = (int)(jiazhiIcon.height * radia);
            SetIcon(jiazhiIcon, atlasName, spriteName);
            // AddChild resets local position and scale, so the scaled offset must be applied after
            // it.
            AddChild(headObj, iconObj);
            iconObj.transform.localPosition = new Vector3(39.2f * radia, -48.74f * radia, 0);
            return true;
        }

        /// <summary>
        /// 更新物品图标
        /// </summary>
        /// <param name="oriName"></param>
        /// <param name="iconSprite"></param>
        public static void UpdateIcon(string oriName, UISprite iconSprite)
        {
            // A goods config supplies the icon when one exists. Otherwise oriName is compared with
            // localized names from the string table, each mapped to an icon pair in
            // PublicIconPropertyCfg. The 100076 entry sets nothing, and a name matching nothing
            // leaves atlasName empty, so the sprite is not touched.
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);

            string atlasName = "";
            string spriteName = "";
            if (itemProperty != null)
            {
                atlasName = itemProperty.mIconAtlasName;
                spriteName = itemProperty.mIconSpriteName;
            }
            else if (oriName.Equals(StrTable.getStr(100077, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[1];
            }
            else if (oriName.Equals(StrTable.getStr(100078, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1];
            }
            else if (oriName.Equals(StrTable.getStr(100048, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1];
            }
            else if (oriName.Equals(StrTable.getStr(100076, "Code.txt")))
            {
            }
            else if (oriName.Equals(StrTable.getStr(100049, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mVPIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mVPIconName[1];
            }
            else if (oriName.Equals(StrTable.getStr(100075, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mEXPIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mEXPIconName[1];
            }
            if (atlasName != "")
            {
                SetIcon(iconSprite, atlasName, spriteName);
            }
        }

        /// <summary>
        /// 更新品阶框图标
        /// </summary>
        /// <param name="oriName"></param>
        /// <param name="kuangSprite"></param>
        public static void UpdatePinJieKuang(string oriName, UISprite kuangSprite)
        {
            // The frame comes from the goods quality when a config exists. The 100077 name gets a
            // fixed blue frame, and the other listed localized names get a fixed purple frame.
            GoodsPropertyCfg itemProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);

            string atlasName = "";
            string spriteName = "";
            if (itemProperty != null)
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(itemProperty.mQuality)[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(itemProperty.mQuality)[1];

            }
            else if (oriName.Equals(StrTable.getStr(100077, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName[1];
            }
            else if (oriName.Equals(StrTable.getStr(100078, "Code.txt")) ||
                oriName.Equals(StrTable.getStr(100048, "Code.txt")) ||
                oriName.Equals(StrTable.getStr(100076, "Code.txt")) ||
                oriName.Equals(StrTable.getStr(100049, "Code.txt")) ||
                oriName.Equals(StrTable.getStr(100075, "Code.txt")))
            {
                atlasName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName[0];
                spriteName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName[1];
            }


            SetIcon(kuangSprite, atlasName, spriteName);
        }

        /// <summary>
        /// Scratch colors reused to avoid allocations. Each setter copies the target's alpha into
        /// them first, so only RGB is forced (white for bright, black for grey) and the target
        /// keeps its transparency.
        /// </summary>
        private static UnityEngine.Color BrightColorTemp = new UnityEngine.Color(1, 1, 1, 1);
        private static UnityEngine.Color GreyColorTemp = new UnityEngine.Color(0, 0, 0, 1);
        public static void BrightTexture(UITexture tex)
        {
            BrightColorTemp.a = tex.color.a;
            tex.color = BrightColorTemp;
        }
        public static void GreyTexture(UITexture tex)
        {
            GreyColorTemp.a = tex.color.a;
            tex.color = GreyColorTemp;
        }

        /// <summary>
        /// Switches the sprite to the atlas named without "Grey" and keeps the sprite name.
        /// GreyIcon strips "Grey" before appending it, so repeated calls never produce "GreyGrey".
        /// Both go through SetIcon and its cache, so the grey atlas must exist under that name.
        /// </summary>
        public static void BrightIcon(UISprite sprite)
        {
            SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
        }

        public static void GreyIcon(UISprite sprite)
        {
            SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
        }

        /// <summary>
        /// The New* variants tint instead of swapping atlases: bright sets RGB to white and grey
        /// sets RGB to black, both keeping the current alpha.
        /// </summary>
        public static void NewBrightIcon(UISprite sprite)
        {
            BrightColorTemp.a = sprite.color.a;
            sprite.color = BrightColorTemp;
        }

        public static void NewBrightTexture(UITexture texture)
        {
            BrightColorTemp.a = texture.color.a;
            texture.color = BrightColorTemp;
        }

        public static void NewGreyIcon(UISprite sprite)
        {
            GreyColorTemp.a = sprite.color.a;
            sprite.color = GreyColorTemp;
        }

        public static void NewGreyTexture(UITexture texture)
        {
            GreyColorTemp.a = texture.color.a;
            texture.color = GreyColorTemp;
        }

        public static void NewGreyText(UILabel texture)
        {
            GreyColorTemp.a = texture.color.a;
            texture.color = GreyColorTemp;
        }

        public static void NewBrightText(UILabel texture)
        {
            BrightColorTemp.a = texture.color.a;
            texture.color = BrightColorTemp;
        }

        /// <summary>
        /// Chooses between NewBrightIcon and NewGreyIcon; UpdateSuiPianIcon and
        /// SetWuJiangStarWhitGrey go through it.
        /// </summary>
        public static void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
            {
                NewBrightIcon(sprite);
            }
            else
            {
                NewGreyIcon(sprite);
            }
        }

        public static void BrightGreyTexture(UITexture texture, bool bright)
        {
            if (bright)
            {
                NewBrightTexture(texture);
            }
            else
            {
                NewGreyTexture(texture);
            }
        }

        /// <summary>
        /// Labels dim to a fixed light grey of 0.66 rather than the black of NewGreyText, and both
        /// states reset alpha to 1.
        /// </summary>
        public static void BrightGreyLabel(UILabel label, bool bright)
        {
            if (bright)
            {
                label.color = new UnityEngine.Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            else
            {
                label.color = new UnityEngine.Color(0.66f, 0.66f, 0.66f, 1.0f);
            }
        }

        /// <summary>
        /// Only alpha changes, so the widget stays active and keeps its layout while
        /// near-invisible; the hidden alpha is small but not 0.
        /// </summary>
        public static void VisableIconByAlpha(UIWidget widget, bool visable)
        {
            if (visable)
                widget.alpha = 1;
            else
                widget.alpha = 0.0034f;
        }
        // 由于使用activeSelf控制某物体显示导致界面显著卡顿，尝试用tween旋转控制物体的显示和隐藏
        static Quaternion HideRot = Quaternion.Euler(new Vector3(0, 90, 0));
        /// <summary>
        /// Shows or hides by local rotation alone, identity for visible and 90 degrees about Y for
        /// hidden, and leaves activeSelf as it is.
        /// </summary>
        public static void VisableByRot(GameObject obj, bool visable)
        {
            if (visable)
                obj.transform.localRotation = Quaternion.identity;
            else
                obj.transform.localRotation = HideRot;
        }

        // 判断GO是否是隐藏的
        public static bool IsVisableByRot(GameObject obj)
        {
            // Returns true when the object is hidden, meaning its rotation matches HideRot.
            // Unity's Quaternion == compares approximately, so tiny drift still counts as hidden,
            // and any rotation other than HideRot reads as not hidden.
            return obj.transform.localRotation == HideRot;
        }

        // --- 虚假的SetActive接口：
        // --- 没有使用UnityEngine实现的SetActive的原因是：性能问题,SetActive调用的函数一个会"拎起"大量脚本，造成巨大开销
        private class FakeActiveGO
        {
            public FakeActiveGO(Vector3 pos, bool active) { position = pos; fakeActive = active; }
            /// <summary>
            /// Local position recorded when the object was first registered;
            /// SetGameObjectFakeActive restores it on enable.
            /// </summary>
            public Vector3 position;
            public bool fakeActive = true;
        }
        /// <summary>
        /// Registry of objects hidden by moving them away. Entries are added on the first
        /// SetGameObjectFakeActive call for each object and kept until ClearFakeActiveGameObjects,
        /// including entries for objects destroyed meanwhile.
        /// </summary>
        private static Dictionary<GameObject, FakeActiveGO> mFakeActiveGOs = new Dictionary<GameObject, FakeActiveGO>();
        /// <summary>
        /// Forgets every record without moving anything, so objects hidden at that moment stay at
        /// their far-away position.
        /// </summary>
        public static void ClearFakeActiveGameObjects()
        {
            mFakeActiveGOs.Clear();
        }
        /// <summary>
        /// Hides or shows obj without toggling activeSelf. The object is forced active and its
        /// local position is remembered on first use. Hiding moves it to y = 100000 at the same x
        /// and z; showing restores the remembered position. That position is set only once, so
        /// moves made while registered are overwritten on the next call.
        /// </summary>
        public static void SetGameObjectFakeActive(GameObject obj, bool enable)
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }

            FakeActiveGO fakeGO = null;
            if (!mFakeActiveGOs.TryGetValue(obj, out fakeGO))
            {
                fakeGO = new FakeActiveGO(obj.transform.localPosition, enable);
                mFakeActiveGOs.Add(obj, fakeGO);
            }

            fakeGO.fakeActive = enable;
            if (enable)
            {
                obj.transform.localPosition = fakeGO.position;
            }
            else
            {
                Vector3 pos = fakeGO.position;
                // Only y moves; x and z stay, so showing again needs nothing but the stored
                // position.
                pos.y = 100000;
                obj.transform.localPosition = pos;
            }
        }
        /// <summary>
        /// Reports the recorded state for registered objects, and the real activeSelf for all
        /// others.
        /// </summary>
        public static bool GetGameObjectFakeActive(GameObject obj)
        {
            FakeActiveGO fakeGO = null;
            if (mFakeActiveGOs.TryGetValue(obj, out fakeGO))
            {
                return fakeGO.fakeActive;
            }
            else
            {
                return obj.activeSelf;
            }
        }

        /// <summary>
        /// The three overloads resolve a name to a config, the config to a quality, and the quality
        /// to a frame from GetPingJieIconName (element 0 is the atlas, element 1 the sprite). A
        /// missing config or a null sprite ends the chain silently.
        /// </summary>
        public static void SetGoodsQualityIcon(UISprite sprite, string oriName)
        {
            GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (goodsCfg != null)
            {
                SetGoodsQualityIcon(sprite, goodsCfg);
            }
        }
        public static void SetGoodsQualityIcon(UISprite sprite, GoodsPropertyCfg cfg)
        {
            if (cfg == null)
            {
                return;
            }

            SetGoodsQualityIcon(sprite, cfg.mQuality);
        }
        public static void SetGoodsQualityIcon(UISprite sprite, uint quality)
        {
            if (null == sprite)
            {
                return;
            }

            string[] sstr = Singleton<PublicIconPropertyCfg>.GetSingleton().GetPingJieIconName(quality);
            SetIcon(sprite, sstr[0], sstr[1]);
        }

        /// <summary>
        /// Moves both times back by the configured daily reset hour (dailyRestTimeNotZero) before
        /// comparing, so a game day runs from reset hour to reset hour. Example with a reset hour
        /// of 5: 04:00 counts toward the previous calendar day and matches 23:00 of that day, while
        /// 05:00 starts a new one. Only DayOfYear of the shifted times is compared.
        /// </summary>
        public static bool IsSameDay(DateTime time1, DateTime time2)
        {
            DateTime shiftedTime1 = time1.AddHours(-(int)Singleton<GlobalSetup>.GetSingleton().dailyRestTimeNotZero);
            DateTime shiftedTime2 = time2.AddHours(-(int)Singleton<GlobalSetup>.GetSingleton().dailyRestTimeNotZero);
            return shiftedTime1.DayOfYear == shiftedTime2.DayOfYear;
        }

        /// <summary>
        /// Two-button prompt for missing JinBi. The body shows jinbiCnt, and the second line shows
        /// the remaining and maximum daily purchases, computed from VipManager and mBuyJinBiToday.
        /// One callback opens DianJinShouUI before hiding the box; the others only hide it.
        /// </summary>
        public static void JinBiLackMsg(int jinbiCnt, UI2DBase.DepthLevel depth = UI2DBase.DepthLevel.Level_1920)
        {
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100094, "Code.txt"), jinbiCnt.ToString()), 
                string.Format(StrTable.getStr(100095, "Code.txt"), (Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday), Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday), 
                StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100097, "Code.txt"), 
                (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                (UI2DBase self) => { Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DianJinShouUI>().Open(); Singleton<MsgBox>.GetSingleton().Hide(self); },
                (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }, null, false, depth, NGUIText.Alignment.Left, "");
        }

        /// <summary>
        /// Same layout for RMB: one callback sends EN_OPEN_VIP_UI with "type" = VIPUIType.PAY
        /// through SendEvent before hiding the box; the others only hide it.
        /// </summary>
        public static void RMBLackMsg(int rmbCnt, UI2DBase.DepthLevel depth = UI2DBase.DepthLevel.Level_1900)
        {
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100098, "Code.txt"), rmbCnt.ToString()),
                "", StrTable.getStr(100028, "Code.txt"), StrTable.getStr(100099, "Code.txt"),
                (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                (UI2DBase self) => { Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                     e.AddParam("type", VIPUIType.PAY); Singleton<EventManager>.GetSingleton().SendEvent(e);
                                     Singleton<MsgBox>.GetSingleton().Hide(self); },
                (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }, null, false, depth, NGUIText.Alignment.Left, "");
        }

        /// <summary>
        /// Set after the first disk-full prompt so later calls show nothing more; nothing in this
        /// class resets it.
        /// </summary>
        private static bool mDiskFullOperHandle = false;
        public static void DiskFullOper() 
        {
            if (mDiskFullOperHandle)
            { 
                return; 
            }
            // Shown at depth Level_5000. One callback quits the application through
            // DiskFullMsgOnClick; the other only hides the box.
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034, "Code.txt"), StrTable.getStr(100100, "Code.txt"), "",
                StrTable.getStr(100028, "Code.txt"),
                (UI2DBase self) => { DiskFullMsgOnClick(); Singleton<MsgBox>.GetSingleton().Hide(self); },
                (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            mDiskFullOperHandle = true;
        }
        private static void DiskFullMsgOnClick() 
        {
            Application.Quit();
        }

        /// <summary>
        /// One builder shared by AppendString, SBAddString and SBGetString. AppendString clears it
        /// first, so calling it between SBAddString and SBGetString discards the pieces added so
        /// far.
        /// </summary>
        private static StringBuilder StrB = new StringBuilder();

        /// <summary>
        /// Concatenates strs in order and returns the result; the text stays in the builder until
        /// the next clear.
        /// </summary>
        public static string AppendString(params string[] strs)
        {
            StrB.Remove(0, StrB.Length);
            for (int i = 0; i < strs.Length; i++)
            {
                StrB.Append(strs[i]);
            }
            return StrB.ToString();
        }

        public static void SBAddString(string str)
        {
            StrB.Append(str);
        }

        /// <summary>
        /// Returns everything appended since the last clear and then clears the builder, completing
        /// a run of SBAddString calls.
        /// </summary>
        public static string SBGetString()
        {
            string result = StrB.ToString();
            StrB.Remove(0, StrB.Length);
            return result;
        }

        /// <summary>
        /// The LanguageSet text asset holds "supported1,supported2,...|default"; this returns the
        /// part after the first '|'. Example: "A,B|A" gives "A". Text without '|' throws
        /// IndexOutOfRangeException, and the asset is loaded again on every call.
        /// </summary>
        public static string GetDefaultLanguageStr()
        {
            string languageStar = (Resources.Load("LanguageSet") as TextAsset).text;
            return languageStar.Split('|')[1];
        }

        /// <summary>
        /// Parses the default name into STRINGTABLE_LANGUAGE with case-sensitive matching
        /// (ignoreCase false); an unknown name throws ArgumentException.
        /// </summary>
        public static STRINGTABLE_LANGUAGE GetDefaultLanguageType()
        {
            string languageStar = (Resources.Load("LanguageSet") as TextAsset).text;
            return (STRINGTABLE_LANGUAGE)Enum.Parse(typeof(STRINGTABLE_LANGUAGE), languageStar.Split('|')[1], false);
        }

        /// <summary>
        /// Splits the part before '|' on commas, so "A,B|A" gives [A, B]; spaces around names are
        /// kept.
        /// </summary>
        public static string[] GetCurSupportLanguageStr()
        {
            string languageSupport = (Resources.Load("LanguageSet") as TextAsset).text;
            return languageSupport.Split('|')[0].Split(',');
        }

        public static STRINGTABLE_LANGUAGE[] GetCurSupportLanguageType()
        {
            string[] supportLag = GetCurSupportLanguageStr();
            STRINGTABLE_LANGUAGE[] suportLa = new STRINGTABLE_LANGUAGE[supportLag.Length];
            for (int i = 0; i < supportLag.Length; i++)
            {
                suportLa[i] = (STRINGTABLE_LANGUAGE)Enum.Parse(typeof(STRINGTABLE_LANGUAGE), supportLag[i], false);
            }

            return suportLa;
        }

        /// <summary>
        /// Lists STRINGTABLE_LANGUAGE names absent from the supported list, compared as exact
        /// strings. The loop stops one short of the end, so the last value in Enum.GetValues order,
        /// which is sorted by value, is never listed.
        /// </summary>
        public static string[] GetCurNotSupportLanguageStr()
        {
            List<string> allLa = new List<string>();
            Array allLag = Enum.GetValues(typeof(STRINGTABLE_LANGUAGE));
            for (int i = 0; i < allLag.Length - 1; i++)
            {
                var tLag = (STRINGTABLE_LANGUAGE)allLag.GetValue(i);
                allLa.Add(tLag.ToString());
            }

            string[] allSelectedLa = GetCurSupportLanguageStr();
            List<string> result = allLa.FindAll(delegate(string x)
            {
                return -1 == Array.IndexOf(allSelectedLa, x);
            }
                );

            return result.ToArray();
        }

        public static STRINGTABLE_LANGUAGE[] GetCurNotSupportLanguageType()
        {
            string[] notSupportLag = GetCurNotSupportLanguageStr();
            STRINGTABLE_LANGUAGE[] notSupportLa = new STRINGTABLE_LANGUAGE[notSupportLag.Length];
            for (int i = 0; i < notSupportLag.Length; i++)
            {
                notSupportLa[i] = (STRINGTABLE_LANGUAGE)Enum.Parse(typeof(STRINGTABLE_LANGUAGE), notSupportLag[i], false);
            }

            return notSupportLa;
        }

        /// <summary>
        /// Path lookups relative to a UI root or GameObject. FindChild accepts slash-separated
        /// paths and returns null when nothing matches.
        /// </summary>
        public static Transform GetTransform(UI2DBase uiBase, string path)
        {
            return uiBase.GameObject.transform.FindChild(path);
        }

        public static Transform GetTransform(this GameObject gameObject, string path)
        {
            return gameObject.transform.FindChild(path);
        }

        /// <summary>
        /// Returns null instead of throwing when path does not resolve.
        /// </summary>
        public static GameObject GetGameObject(UI2DBase uiBase, string path)
        {
            Transform trans = uiBase.GameObject.transform.FindChild(path);
            if (null != trans)
            {
                return trans.gameObject;
            }
            return null;
        }

        public static GameObject GetGameObject(GameObject gameObject, string path)
        {
            Transform trans = gameObject.transform.FindChild(path);
            if (null != trans)
            {
                return trans.gameObject;
            }
            return null;
        }

        /// <summary>
        /// With a path, the child must exist, because its gameObject is read without a null check;
        /// without a path, the component comes from the object itself. On GameObject and Transform
        /// these are extension methods, but a call without arguments binds to Unity's own instance
        /// GetComponent&lt;T&gt;() instead.
        /// </summary>
        public static T GetComponent<T>(UI2DBase uiBase, string path = null) where T : UnityEngine.Component
        {
            if (path != null)
            {
                return uiBase.GameObject.transform.FindChild(path).gameObject.GetComponent<T>();
            }
            return uiBase.GameObject.GetComponent<T>();
        }

        public static T GetComponent<T>(this GameObject gameObject, string path = null) where T : UnityEngine.Component
        {
            if (path != null)
            {
                return gameObject.transform.FindChild(path).gameObject.GetComponent<T>();
            }
            return gameObject.GetComponent<T>();
        }

        public static T GetComponent<T>(this Transform transform, string path = null) where T : UnityEngine.Component
        {
            if (path != null)
            {
                return transform.FindChild(path).gameObject.GetComponent<T>();
            }
            return transform.GetComponent<T>();
        }

        /// <summary>
        /// Wraps List.Contains, which compares with T's default equality comparer.
        /// </summary>
        public static bool Contains<T>(List<T> list, T item)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Takes the big-head atlas and sprite from the hero config for resID; nothing changes when
        /// resID has no config.
        /// </summary>
        public static void SetPlayerBigHeadSprite(UISprite sprite, uint resID)
        {
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resID);
            if (propertyCfg != null)
            {
                SetIcon(sprite, propertyCfg.uBigHeadAtalsName, propertyCfg.uBigHeadSpriteName);
            }
        }

        /// <summary>
        /// Small head sprites come from the big-head atlas (uBigHeadAtalsName), with "Grey"
        /// appended for the greyed version.
        /// </summary>
        public static void SetPlayerSmallHeadSprite(UISprite sprite, uint resID, bool grey = false)
        {
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resID);
            if (propertyCfg != null)
            {
                SetIcon(sprite, propertyCfg.uBigHeadAtalsName + (grey ? "Grey" : ""), propertyCfg.uSmallHeadSpriteName);
            }
        }

        /// <summary>
        /// Destroys obj at once and clears the caller's variable through ref, so the destroyed
        /// reference cannot be used afterwards; null is ignored.
        /// </summary>
        public static void DestoryGameObjectImmediate(ref GameObject obj) 
        {
            if (null != obj)
            {
                UnityEngine.GameObject.DestroyImmediate(obj);
                obj = null;
            }
        }

        /// <summary>
        /// Treats the label's current text as the format string and fills in objs. The result
        /// replaces the template, so a second call formats text that is already filled.
        /// </summary>
        public static void SetUILableTextBySelfStringFormat(GameObject obj,string path,object[] objs) 
        {
            UILabel uiLabel=GetComponent<UILabel>(obj, path);
            if(null!=uiLabel)
            {
                uiLabel.text = string.Format(uiLabel.text, objs);
            }
        }

        /// <summary>
        /// Returns the ServerId of ServerInfo.CurChoiceServerInfo, or 0 when no server is chosen.
        /// </summary>
        public static int GetSelfServerID()
        {
            var curServInfo = ServerInfo.CurChoiceServerInfo;
            if (curServInfo != null)
            {
                return curServInfo.ServerId;
            }

            return 0;
        }

        /// <summary>
        /// Finds the first LoginSystem.ServerInfoList entry with the current server id; an empty
        /// string when none matches.
        /// </summary>
        public static string GetSelfServerName()
        {
            var servInfo = LoginSystem.ServerInfoList.Find(x=>x.ServerId==GetSelfServerID());
            if (servInfo != null)
            {
                return servInfo.strServerName;
            }

            return "";
        }

        /// <summary>
        /// With no active touches, reports whether the mouse hovers over go. Otherwise it takes the
        /// touch pressing go (the last such touch if several) and re-raycasts it so its current
        /// object is fresh. It then reports whether that touch is still over go, and returns false
        /// when no touch is pressing go.
        /// </summary>
        public static bool IsPressedOvered(GameObject go)
        {
            if (UICamera.activeTouches.Count == 0)
                return UICamera.hoveredObject == go;
            else
            {
                UICamera.MouseOrTouch mot = null;

                for (int i = 0, imax = UICamera.activeTouches.Count; i < imax; ++i)
                {
                    UICamera.MouseOrTouch touch = UICamera.activeTouches[i];
                    if (touch.pressed == go)
                        mot = touch;
                }

                if (mot != null)
                {
                    UICamera.Raycast(mot);
                    return mot.current == go;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Lays out up to six star sprites, found by formatting path with the star number 1..6.
        /// Stars above six wrap into rows: row = (starCount - 1) / 6, and the lit count is
        /// starCount - row * 6. Example: starCount 8 gives row 1 with stars 1-2 lit, and starCount
        /// 6 gives row 0 with all six lit. Slots after the lit ones, up to the quality's maximum,
        /// show greyed, and the rest are hidden.
        /// </summary>
        public static void SetWuJiangStarWhitGrey(GameObject root, string path, uint wjResID, int starCount)
        {
            int row = (starCount - 1) / 6;
            for (int i = 1; i <= starCount - row * 6; i++)
            {
                UISprite sprite = GetComponent<UISprite>(root, string.Format(path, i));
                CommonUtils.SetIcon(sprite, "JiChuTuBiao", row == 0 ? "TY_xingxing" : "TY_xingxing");
                CommonUtils.BrightGreyIcon(sprite, true);
                sprite.gameObject.SetActive(true);
            }
            WuJiangPropertyCfg wjCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wjResID);
            // The maximum star count for the hero's PinZhi from HeroStarCfgMgr, capped at 6 slots;
            // wjResID must have a config.
            int maxStar = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wjCfg.mPinZhi) < 6 ? Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wjCfg.mPinZhi) : 6;
            for (int i = starCount - row * 6 + 1; i <= maxStar; i++)
            {
                UISprite sprite = GetComponent<UISprite>(root, string.Format(path, i));
                CommonUtils.BrightGreyIcon(sprite, false);
                sprite.gameObject.SetActive(true);
            }
            //隐藏
            for (int i = (maxStar + 1); i <= 6; i++)
            {
                GameObject go = GetGameObject(root, string.Format(path, i));
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Hint texts from the last failed ReachCondition check, one full and one shorter. They are
        /// overwritten on a failure and not cleared on success, so read them right after a false
        /// result.
        /// </summary>
        public static string mReachConditionTiShiStr = "";
        public static string mJingJianTiShiStr = "";

        /// <summary>
        /// 检查开启条件
        /// </summary>
        /// <param name="oc"></param>
        /// <returns></returns>
        public static bool ReachCondition(OpeningCondition oc, bool tishi = true)
        {
            // Unpacks an OpeningCondition into the detailed overload. With tishi left at true no
            // prompt is posted; only the hint strings are set.
            return ReachCondition(oc.gKCondition, oc.levelCondition, oc.arenaStage, oc.victoryCount, tishi, oc.PaiDianLevelCondition);
        }

        /// <summary>
        /// 检查开启条件
        /// </summary>
        /// <param name="ocId"></param>
        /// <returns></returns>
        public static bool ReachCondition(int ocId, bool tishi = true)
        {
            // An unknown id logs an error and counts as not reached.
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(ocId);
            if (null == oc)
            {
                Debug.LogError("OpeningCondition Id不存在：Id = " + ocId.ToString());
                return false;
            }

            return ReachCondition(oc, tishi);
        }

        /// <summary>
        /// 检查开启条件
        /// </summary>
        /// <param name="guanka"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static bool ReachCondition(int guanka, int level, int duanWei = 0, int victorycount = 0, bool tishi = false, int qiyuanOpenlevel = 0)
        {
            // A non-zero duanWei makes this an arena-only check, passing when mMaxStage + 1
            // reaches duanWei; the other parameters are ignored. Otherwise it checks in order:
            // stage guanka passed, player level, combined normal and fun arena wins, and
            // mBDPoolLevel against qiyuanOpenlevel. It stops at the first failure. Every failure
            // but the last sets both hint strings and, when tishi is false, also posts the full
            // one as a short prompt.
            if (duanWei != 0)
            {
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mMaxStage + 1 < duanWei)
                {
                    mReachConditionTiShiStr = string.Format(StrTable.getStr(100101, "Code.txt"), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(duanWei));
                    mJingJianTiShiStr = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(duanWei) + StrTable.getStr(101407, "Code.txt");
                    if (!tishi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", mReachConditionTiShiStr);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                    return false;
                }
            }
            else
            {
                if (!ChapterGuanKaCommonInfo.GuanKaHasPassed(guanka))
                {
                    // guanka's leading four decimal digits give the region id, and its last digit
                    // picks the template: 1 or anything else. guanka / 10 splits into a / 1000
                    // part and a % 1000 part. Example: 1001023 gives region 1001, last digit 3,
                    // guanka / 10 = 100102, parts 100 and 102.
                    string jieduan = ((guanka % 10 == 1) ? StrTable.getStr(100083, "Code.txt") : StrTable.getStr(100102, "Code.txt"));
                    RegionPropertyCfg region = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(guanka.ToString().Substring(0, 4)));
                    if (region == null)
                    {
                        // A stage without a region config fails without setting the hint strings
                        // or posting anything.
                        return false;
                    }
                    string zhangjie = region.mName;
                    string guanqia = ((guanka % 10 == 1) ? String.Format(StrTable.getStr(100103, "Code.txt"), ((guanka / 10) / 1000), ((guanka / 10) % 1000)) : String.Format(StrTable.getStr(100104, "Code.txt"), ((guanka / 10) / 1000)));
                    mReachConditionTiShiStr = String.Format(StrTable.getStr(100105, "Code.txt"), jieduan, zhangjie, guanqia);
                    mJingJianTiShiStr = guanqia + StrTable.getStr(101407, "Code.txt");
                    if (!tishi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", mReachConditionTiShiStr);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                    return false;
                }
                if (PlayState.mainPlayer.Attribute.mLevel < level)
                {
                    mReachConditionTiShiStr = String.Format(StrTable.getStr(100106, "Code.txt"), level);
                    mJingJianTiShiStr = level + StrTable.getStr(101408, "Code.txt");
                    if (!tishi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", mReachConditionTiShiStr);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                    return false;
                }

                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount + PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCountFun < victorycount)
                {
                    mReachConditionTiShiStr = String.Format(StrTable.getStr(100107, "Code.txt"), victorycount);
                    mJingJianTiShiStr = String.Format(StrTable.getStr(101409, "Code.txt"), victorycount);
                    if (!tishi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", mReachConditionTiShiStr);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                    return false;
                }

                // This check fails without setting hint texts or posting a prompt.
                if (PlayState.mainPlayer.Attribute.mBDPoolLevel < qiyuanOpenlevel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the text for the first unmet requirement, checked in this order: arena wins
        /// (mWinCount only), player level, stage passed. An empty string means all are met. The
        /// stage text always uses the template with both number parts, whatever the last digit.
        /// </summary>
        public static string KengweiOpenTiaojian(int jjcWin, int guanka, int level)
        {
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount < jjcWin)
            {
                return String.Format(StrTable.getStr(100108, "Code.txt"), jjcWin);
            }

            if (PlayState.mainPlayer.Attribute.mLevel < level)
            {
                return String.Format(StrTable.getStr(100109, "Code.txt"), level);
            }

            if (!ChapterGuanKaCommonInfo.GuanKaHasPassed(guanka))
            {
                string jieduan = ((guanka % 10 == 1) ? StrTable.getStr(100083, "Code.txt") : StrTable.getStr(100102, "Code.txt"));
                string zhangjie = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(guanka.ToString().Substring(0, 4))).mName;
                string guanqia = String.Format(StrTable.getStr(100103, "Code.txt"), ((guanka / 10) / 1000), ((guanka / 10) % 1000));
                return String.Format(StrTable.getStr(100105, "Code.txt"), jieduan, zhangjie, guanqia);
            }

            return string.Empty;
        }

        /// <summary>
        /// Collects the configs of held goods whose mAttribute equals type, in the goods
        /// dictionary's enumeration order; held names with no config are skipped.
        /// </summary>
        public static List<GoodsPropertyCfg> GetGoodsTypeList(PublicEnum.EGoodsPropertyType type)
        {
            List<GoodsPropertyCfg> goodsCfgs = new List<GoodsPropertyCfg>();
            foreach (var good in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(good.Key);
                if (cfg != null)
                {
                    if (cfg.mAttribute == type)
                    {
                        goodsCfgs.Add(cfg);
                    }
                }
            }
            return goodsCfgs;
        }

        /// <summary>
        /// Count of goodname in the player's goods list, or 0 when it is not held.
        /// </summary>
        public static int GetGoodsCount(string goodname)
        {
            MainPlayerGoodsInfo good = null;
            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(goodname, out good);
            if (good != null)
            {
                return good.mCount;
            }
            return 0;
        }

        /// <summary>
        /// With isplay true it only clears CreatUnionUI.mCreateUnionOK. Otherwise it finds the
        /// first UpcomingListkMrg.UpdateParam entry, in enumeration order, whose key is at least 10
        /// and whose opening condition is unmet. If the player has no stored variable for that
        /// entry's SysID and has reached its ShowLevel, it posts EN_ZHUJIANMIANRIGHT.
        /// </summary>
        public static void IsPlayFristTween(bool isplay = false)
        {
            if (isplay)
            {
                CreatUnionUI.mCreateUnionOK = false;
            }
            else
            {
                UpcomingList mUnreachList = null;
                foreach (var item in Singleton<UpcomingListkMrg>.GetSingleton().UpdateParam)
                {
                    if (item.Key >= 10)
                    {
                        OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(item.Value.Opnelevel);
                        // Only four condition fields are passed, so qiyuanOpenlevel stays 0 and
                        // that requirement always passes here; tishi true keeps the check silent.
                        if (!ReachCondition(oc.gKCondition, oc.levelCondition, oc.arenaStage, oc.victoryCount, true))
                        {
                            mUnreachList = item.Value;
                            break;
                        }
                    }
                }

                if (mUnreachList != null)
                {
                    if (PlayState.mainPlayer.GetPlayerVaris(mUnreachList.SysID.ToString()) == "" && PlayState.mainPlayer.Attribute.mLevel >= mUnreachList.ShowLevel)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ZHUJIANMIANRIGHT);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                }
                
            }

        }

        /// <summary>
        /// Maps index 1..8 to a string-table name; any other index gives an empty string.
        /// </summary>
        public static string GetTypeByGoods(int index)
        {
            switch (index)
            {
                case 1:
                    return StrTable.getStr(100110, "Code.txt");
                case 2:
                    return StrTable.getStr(100077, "Code.txt");
                case 3:
                    return StrTable.getStr(100111, "Code.txt");
                case 4:
                    return StrTable.getStr(100112, "Code.txt");
                case 5:
                    return StrTable.getStr(100113, "Code.txt");
                case 6:
                    return StrTable.getStr(100114, "Code.txt");
                case 7:
                    return StrTable.getStr(100115, "Code.txt");
                case 8:
                    return StrTable.getStr(100116, "Code.txt");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps level 1..6 to string-table text; any other level gives an empty string.
        /// </summary>
        public static string GetLevelColor(int level)
        {
            switch (level)
            {
                case 1:
                    return StrTable.getStr(100117, "Code.txt");
                case 2:
                    return StrTable.getStr(100118, "Code.txt");
                case 3:
                    return StrTable.getStr(100119, "Code.txt");
                case 4:
                    return StrTable.getStr(100120, "Code.txt");
                case 5:
                    return StrTable.getStr(100121, "Code.txt");
                case 6:
                    return StrTable.getStr(100122, "Code.txt");
                default:
                    return string.Empty;
            }
        }

        public static string GetJobName(PublicEnum.HeroJob job)
        {
            switch (job)
            {
                case PublicEnum.HeroJob.HJ_Gong:
                    return StrTable.getStr(100123, "Code.txt");
                case PublicEnum.HeroJob.HJ_Fang:
                    return StrTable.getStr(100124, "Code.txt");
                case PublicEnum.HeroJob.HJ_FU:
                    return StrTable.getStr(100125, "Code.txt");
                case PublicEnum.HeroJob.HJ_Sang:
                    return StrTable.getStr(100126, "Code.txt");
                default:
                    return "";
            }
        }

        /// <summary>
        /// The first three jobs share description id 100127; HJ_Sang has its own, and other values
        /// give an empty string.
        /// </summary>
        public static string GetJobDes(PublicEnum.HeroJob job)
        {
            switch (job)
            {
                case PublicEnum.HeroJob.HJ_Gong:
                    return StrTable.getStr(100127, "Code.txt");
                case PublicEnum.HeroJob.HJ_Fang:
                    return StrTable.getStr(100127, "Code.txt");
                case PublicEnum.HeroJob.HJ_FU:
                    return StrTable.getStr(100127, "Code.txt");
                case PublicEnum.HeroJob.HJ_Sang:
                    return StrTable.getStr(100128, "Code.txt");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Green and White share the same sprite name; values outside the five listed give an empty
        /// string.
        /// </summary>
        public static string GetSpriteNameForPinZhi(PinZhi job)
        {
            switch (job)
            {
                case PinZhi.Blue:
                    return "KPJB_A";
                case PinZhi.Golden:
                    return "KPJB_SS";
                case PinZhi.Green:
                    return "KPJB_B";
                case PinZhi.Purple:
                    return "KPJB_S";
                case PinZhi.White:
                    return "KPJB_B";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 计算战力时要除以100,因为这个战力显示是乘以100比如:兵法是真实战力除以了100后在服务器端乘以了100,所以客户端在显示时必须除以100才会显示正常
        /// </summary>
        /// <param name="fightPower"></param>
        /// <returns></returns>
        private static double GetRealFightPower(long fightPower)
        {
            // Dividing in double keeps the two decimal places; callers truncate to int afterwards.
            return fightPower / 100.0d;
        }

        /// <summary>
        /// Sums the scaled-down fight power of every entry in the list for type, then truncates
        /// once. Example: 12345 and 67890 become 123.45 + 678.90 = 802.35, giving 802, where
        /// truncating each entry first would give 801. Types not listed give 0.
        /// </summary>
        public static int GetTotalBattleEfftByType(eFormationType type)
        {
            double totalFightPower = 0;
            switch (type)
            {
                case eFormationType.FORMATION_TYPE_NORMAL:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_QIECUO:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_TEAM_FB:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_BATTLE:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_DAZHUANG:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_OUTDOOR:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_PAOKU:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_ZHAOCHA:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_ARENA_1:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_ARENA_2:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_ARENA_3:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_BATTLE_XIAGU:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_SHI_LIAN:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                case eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK:
                    totalFightPower = 0;
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Count; i++)
                    {
                        totalFightPower += GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness[i].fight_power);
                    }
                    return (int)totalFightPower;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the truncated power of the first entry whose idx equals kengwei in the list for
        /// type, or 0 when no entry has that slot or the type is not listed.
        /// </summary>
        public static int GetBattleEfftByTypeAndKengWei(eFormationType type, eFormationJob kengwei)
        {
            switch (type)
            {
                case eFormationType.FORMATION_TYPE_NORMAL:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_NORMALBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_QIECUO:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_QIECUOBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_TEAM_FB:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_TEAM_FBBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_BATTLE:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_BATTLEBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_DAZHUANG:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_DAZHUANGBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_OUTDOOR:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_OUTDOORBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_PAOKU:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_PAOKUBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_ZHAOCHA:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ZHAOCHABattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_ARENA_1:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_1BattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_ARENA_2:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_2BattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_ARENA_3:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ARENA_3BattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_BATTLE_XIAGU:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_XIAGUBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_SHI_LIAN:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_ShiLianBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCFangShouBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                case eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK:
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness.Count; i++)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness[i].idx == kengwei)
                        {
                            return (int)GetRealFightPower(PlayState.mainPlayer.mCompleteMember.mFORMATION_TYPE_LXJJCJinGongBattleEffectiveness[i].fight_power);
                        }
                    }
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds the slash-separated path from parent down to selfObj, excluding parent's own
        /// name, by recursing up the hierarchy. Example: parent P with child A and grandchild B
        /// gives "A/B" for B and "" for P itself. If parent is not an ancestor, the path starts
        /// just below the scene root, without the root's name.
        /// </summary>
        public static string GetPathToParent(GameObject selfObj, GameObject parent)
        {
            if (null != selfObj.transform.parent && selfObj != parent)
            {
                string parentPath = GetPathToParent(selfObj.transform.parent.gameObject, parent);
                return parentPath + (parentPath.Equals("") ? "" : "/") + selfObj.transform.name;
            }
            return "";
        }

        /// <summary>
        /// Adds up localPosition along the same chain as GetPathToParent. Rotation and scale of the
        /// intermediate transforms are not applied, so the sum matches the position in parent space
        /// only when those are identity.
        /// </summary>
        public static Vector3 GetPositionToParent(GameObject selfObj, GameObject parent)
        {
            if (null != selfObj.transform.parent && selfObj != parent)
            {
                Vector3 parentPosition = GetPositionToParent(selfObj.transform.parent.gameObject, parent);
                return parentPosition + selfObj.transform.localPosition;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Checks that the object at btnPath is the one the UI raycast hits at its own screen
        /// position, meaning nothing covers it. btnPath must be findable by GameObject.Find and
        /// equal the hit object's path below UIRoot2D; a missing object or any other hit gives
        /// false.
        /// </summary>
        public static bool ButtonValid(string btnPath)
        {
            GameObject targetBtn = GameObject.Find(btnPath);
            if (null != targetBtn)
            {
                UICamera.Raycast(Singleton<UIManager>.GetSingleton()._2DCamera.WorldToScreenPoint(targetBtn.transform.position));
                if (null != UICamera.mRayHitObject && btnPath.Equals(CommonUtils.GetPathToParent(UICamera.mRayHitObject, Singleton<UIManager>.GetSingleton().UIRoot2D)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes a leading U+FEFF. The text is encoded to UTF-8 and its first bytes are compared
        /// with Encoding.UTF8's preamble; on a match, decoding starts after it. Text shorter than
        /// three bytes is returned after a plain round trip, without the check.
        /// </summary>
        public static string TrimBomHeader(string utf8String)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(utf8String);
            if (bytes.Length < 3)
            {
                return Encoding.UTF8.GetString(bytes);
            }

            bool hasBomHeader = true;
            byte[] bomHeader = Encoding.UTF8.GetPreamble();
            for (int i = 0; i < bomHeader.Length; i++)
            {
                if (bomHeader[i] != bytes[i])
                {
                    hasBomHeader = false;
                    break;
                }
            }

            if (hasBomHeader)
            {
                return Encoding.UTF8.GetString(bytes, bomHeader.Length, bytes.Length - bomHeader.Length);
            }

            return Encoding.UTF8.GetString(bytes);
        }


        /// <summary>
        /// Linear scan; an int-only counterpart of the generic Contains above.
        /// </summary>
        public static bool Contains(List<int> list, int param)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == param)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获取某类物品的持有数量
        /// </summary>
        public static int GetAnyNumByType(RewardLibrary.AnyItemType Type, string name)
        {
            // Returns the held amount for a reward entry. For WuJiang, name is a hero id parsed as
            // int, and its card count is returned. For Goods, the goods count is returned. For
            // DaiBi, name is a MoneyType value parsed as int and mapped to the matching player
            // attribute. MT_NONE, MT_MOJIN, unmapped money types and the other item types give 0,
            // and a non-numeric name throws FormatException.
            switch (Type)
            {
                case RewardLibrary.AnyItemType.WuJiang:
                    WuJiangInfo info = PlayState.mainPlayer.GetWuJiangDataByID(int.Parse(name));
                    if (info != null)
                    {
                        return info.WuJiangCardNum;
                    }
                    return 0;
                case RewardLibrary.AnyItemType.Goods:
                    return GetGoodsCount(name);
                case RewardLibrary.AnyItemType.DaiBi:
                    switch ((PublicEnum.MoneyType)int.Parse(name))
                    {
                        case PublicEnum.MoneyType.MT_NONE:
                            break;
                        case PublicEnum.MoneyType.MT_JinBi:
                            return PlayState.mainPlayer.Attribute.mCurJinBi;
                        case PublicEnum.MoneyType.MT_BlueDiamond:
                            return PlayState.mainPlayer.Attribute.mCurRMB;
                        case PublicEnum.MoneyType.MT_RedDiamond:
                            return PlayState.mainPlayer.Attribute.mCurRealRMB;
                        case PublicEnum.MoneyType.MT_TILI:
                            return PlayState.mainPlayer.Attribute.mCurTiLi;
                        case PublicEnum.MoneyType.MT_MLJC:
                            return PlayState.mainPlayer.Attribute.mMoLiJinCui;
                        case PublicEnum.MoneyType.MT_FWPOW:
                            return PlayState.mainPlayer.Attribute.FuWenPow;
                        case PublicEnum.MoneyType.MT_FWJINGHUA:
                            return PlayState.mainPlayer.Attribute.FuWenJingHua;
                        case PublicEnum.MoneyType.MT_TIANFUDIAN:
                            return PlayState.mainPlayer.Attribute.mXingLingCount;
                        case PublicEnum.MoneyType.MT_XINGCHEN:
                            return PlayState.mainPlayer.Attribute.mXingChenConut;
                        case PublicEnum.MoneyType.MT_UNIONBI:
                            return PlayState.mainPlayer.Attribute.mGongHuiBi;
                        case PublicEnum.MoneyType.MT_MOJIN:
                            return 0;
                        case PublicEnum.MoneyType.MT_JJCBi:
                            return PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney;
                        case PublicEnum.MoneyType.MT_NIERBi:
                            return PlayState.mainPlayer.Attribute.DailyActScore;
                        case PublicEnum.MoneyType.MT_EXP:
                            return PlayState.mainPlayer.Attribute.mCurExp;
                    }
                    break;
                case RewardLibrary.AnyItemType.None:
                    break;
                case RewardLibrary.AnyItemType.JinYan:
                    break;
                case RewardLibrary.AnyItemType.TXKuang:
                    break;
                case RewardLibrary.AnyItemType.Monster:
                    break;
                case RewardLibrary.AnyItemType.NoTips:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Converts each award entry's type, count and name into a PrizeDialog item, casting the
        /// type integer straight to AnyItemType, and opens the dialog with the list. A null
        /// message, null list or empty list opens nothing.
        /// </summary>
        public static void ShowRewardCommon(CCMsgOpenBaoXiang_Ret Award)
        {
            if (Award == null || Award.award_list == null || Award.award_list.Count <= 0)
            {
                return;
            }

            List<PrizeDialog.PrizeItemInfo> tmpSmith = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < Award.award_list.Count; ++i)
            {
                PrizeDialog.PrizeItemInfo prizeItem = new PrizeDialog.PrizeItemInfo();
                prizeItem.mType = (RewardLibrary.AnyItemType)Award.award_list[i].type;
                prizeItem.mNum = Award.award_list[i].count;
                prizeItem.mID = Award.award_list[i].name;
                tmpSmith.Add(prizeItem);
            }
            if (tmpSmith.Count > 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(tmpSmith, null, false, false, "");
            }
        }

        /// <summary>
        /// Same mapping from a reward list; the dialog opens with whatever the list holds, and the
        /// list must not be null.
        /// </summary>
        public static void ShowRewardCommon(List<MsgActGoodsCfg> reward)
        {
            List<PrizeDialog.PrizeItemInfo> tmpSmith = new List<PrizeDialog.PrizeItemInfo>();

            for (int i = 0; i < reward.Count; ++i)
            {
                PrizeDialog.PrizeItemInfo prizeItem = new PrizeDialog.PrizeItemInfo();
                prizeItem.mType = (RewardLibrary.AnyItemType)reward[i].type;
                prizeItem.mID = reward[i].name;
                prizeItem.mNum = reward[i].count;
                tmpSmith.Add(prizeItem);
            }

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(tmpSmith, null, false, false, "");
        }

        /// <summary>
        /// Formats the message and stack trace on two lines; the exception type and inner
        /// exceptions are not included.
        /// </summary>
        public static string GetExceptionFormat(Exception e)
        {
            return string.Format("Message : {0}\nStackTrace : {1}", e.Message, e.StackTrace);
        }
    }
}
