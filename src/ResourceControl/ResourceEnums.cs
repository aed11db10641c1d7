/*
 * Two plain enums numbered from zero in declaration order, without serialization attributes.
 */
using UnityEngine;

namespace ResourceControl
{
    public enum AssetBundleFileExistLevel
    {
        Level1,
        Level2
    }

    public enum ResourceType
    {
        ASSET,
        PREFAB,
        LEVELASSET,
        LEVEL
    }
}
