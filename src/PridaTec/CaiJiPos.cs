/*
 * Pairs a scene GameObject with its SceneGoods entry and a name string.
 */
namespace PridaTec
{
    public class CaiJiPos
    {
        public UnityEngine.GameObject mGameObject;
        public SceneGoods goods;
        public string GameName;
    }
}
