
/*
 * Plain data holder pairing a player's headImg string with headImgAltas.
 */
namespace PridaTec
{
    public class PlayerHeadImg
    {
        
        public string headImgAltas { get; set; }

        public string headImg { get; set; }
    }
}
