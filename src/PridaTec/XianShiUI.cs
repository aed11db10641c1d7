/*
 * Plain data holders for a scene object and an effect object, each with a name and a default local
 * rotation of -90 degrees about X.
 */
using UnityEngine;
using NetProto;
using PridaTec;

namespace PridaTec
{
	public class SceneNodeType
{
	public GameObject mScene_TF_XingZuo;
	public string mName = "";
	public Vector3 mLocalPosition = new Vector3(0, 0, 0);
	public Quaternion mLocalRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
}

public class EffNodeProp
{
	public GameObject mEff_TF_XingZuo;
	public string mEffName = "";
	public Quaternion mLocalRotation = Quaternion.Euler(new Vector3(-90, -180, 0));
}
}
