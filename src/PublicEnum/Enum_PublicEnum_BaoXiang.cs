namespace PublicEnum
{
    /// <summary>
    /// The type of a chest award (CCMsgDrawBaoXiangAwrad.type): a hero or goods.
    /// </summary>
    public enum EBAXType
    {
        mOwnRole = (int)NetProto.CCMsgDrawBaoXiangAwrad.Type.HERO,
        mOwnItem = (int)NetProto.CCMsgDrawBaoXiangAwrad.Type.ITEM,
    }

    /// <summary>
    /// Goods quality as CommonUtils.SetGoodsQualityIcon takes it.
    /// </summary>
    public enum EGOODS_JIEDUAN
    {
        EGJ_BLUE = 3,
        EGJ_PUPLE = 4,
    }
}
