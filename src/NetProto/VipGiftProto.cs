/*
 * Declares two small protobuf-net contracts: one carries an int buyID and the other a string
 * curBoughtVIPGifts. Each field is at tag 1, and each contract keeps unknown fields in an
 * extension object.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgBuyVIPGift_Ret")]
    public class CCMsgBuyVIPGift_Ret : IExtensible
    {
        private int _buyID;
        private IExtension extensionObject;

        /// <summary>
        /// A buyID of 0 matches the default and is omitted, so a receiver also reads a missing
        /// field as 0.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="buyID", DataFormat=DataFormat.TwosComplement)]
        public int buyID
        {
            get
            {
                return this._buyID;
            }
            set
            {
                this._buyID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgQueryVIPGiftInfo_Ret")]
    public class CCMsgQueryVIPGiftInfo_Ret : IExtensible
    {
        /// <summary>
        /// The contract gives this string no inner format; it is sent as UTF-8 text. The empty
        /// initial value equals the default, so an untouched instance writes no tag 1.
        /// </summary>
        private string _curBoughtVIPGifts = "";
        private IExtension extensionObject;

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="curBoughtVIPGifts", DataFormat=DataFormat.Default)]
        public string curBoughtVIPGifts
        {
            get
            {
                return this._curBoughtVIPGifts;
            }
            set
            {
                this._curBoughtVIPGifts = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
