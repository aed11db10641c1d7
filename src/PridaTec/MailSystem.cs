/*
 * Runs the in-game mailbox window. It requests the player's mail from the server and merges GM,
 * system and personal mails into one sorted list. The list is shown in a recycling scroll view,
 * with a detail panel for reading mails and claiming their attachments. Open builds the window and
 * sends the request; UpdateMail takes a CPlayerMailsInfo payload, rebuilds DateList through
 * SortList and CreatItem, and UIWrapContent then calls CallBack to fill each visible row through
 * RefreshItem. Clicking a row runs ShowMailDetail, which records mCurShowDetailMail; the claim
 * button and batch claim report mails as handled and show rewards in PrizeDialog, whose callback
 * closes and reopens the window. Whenever the main hall module is open, it receives the count of
 * unhandled mail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;


namespace PridaTec
{
    /// <summary>
    /// Rows and the detail panel read from three parallel lists (GM, system, personal) that share
    /// one integer id space, with personal guids shifted up by 10000. DateList holds the display
    /// order, and MailDic maps each recycled row object to the id it currently shows.
    /// </summary>
    public class MailSystem : BaseUI
    {
        #region 界面节点
        private UI2DBase mMailUI;
        private GameObject mMailBox;
        private Transform mMailBoxTable;
        private GameObject mMailDetail;
        private UILabel mMailTitle;
        /// <summary>
        /// These are two alternative body layouts in the detail panel. The H node is used for mails
        /// with attachments and shows text and sender only. The N node is used for mails without
        /// attachments and also shows the send time.
        /// </summary>
        private GameObject mMialHObj;
        private GameObject mMialNObj;
        private UILabel mMialHObjText;
        private UILabel mMialHObjFrom;
        private UILabel mMailNText;
        private UILabel mMailFrom;
        private UILabel mMailTime;
        private UIGrid mItemGrid;
        private GameObject mCloneItems;
        /// <summary>
        /// Shown instead of the list when there are no mails, and the batch claim button is hidden
        /// at the same time.
        /// </summary>
        private GameObject NotMail;
        /// <summary>
        /// Claim button transform, kept so GreyLingquBtn can tint and disable it for each mail
        /// shown.
        /// </summary>
        private Transform LingquBtn;
        private EventReceiver eventReciver;

        // 系统邮件模板
        public static List<SysMailCfg> mSysMailCfg = null;
        #endregion

        #region 常量字符串

        private static string mailUIPrefab = "MailUI";

        #region MailBox相对UIRoot路径
        private static string mailBox = "MailBox";  // 用来标识主界面上面的邮箱

        private static string bg = "beiJing"; //背景
        private static string closeBtn = "closeBtn";// 关闭邮箱的按钮

        /// <summary>
        /// Node that carries the UIWrapContent rebuilt by CreatItem. Its parent must hold the
        /// UIScrollView that row dragging is linked to.
        /// </summary>
        private static string mailBoxTable = "MailBoxScrollView/MailBoxTable"; //邮箱邮件表单
        #endregion

        #region  MailDetail相对UIRoot路径
        private static string mailDetailBg = "mailDetailBg"; //细节背景

        private static string mailTitle = "mailDetail/mailTitle"; //邮件标题

        private static string mailH = "mailDetail/mailDetailBg/beiJingH";//已阅读邮件背景
        /// <summary>
        /// mailTextH and mailTextN share one node name. They resolve to different labels because
        /// each is looked up under its own parent layout, mailH or mailN.
        /// </summary>
        private static string mailTextH = "mailLabel"; // 阅读邮件的内容正文
        private static string mailFromH = "mailFrom"; // 阅读邮件的署名

        private static string mailN = "mailDetail/mailDetailBg/beiJingN";//未阅读邮件背景
        private static string mailTextN = "mailLabel"; // 未阅读邮件的内容
        private static string mailFromN = "mailFrom"; // 阅读邮件的署名
        private static string mailTiem = "mailFromTime"; // 阅读邮件的时间

        private static string goodsGrid = "mailDetail/mailDetailBg/details/ItemGrid";//物品列表
        /// <summary>
        /// Goods slots are found by this prefix plus an index. The grid must therefore contain
        /// children RewardGoodsItem_0 up to RewardGoodsItem_25 to fill the 26-slot mGoodsItems
        /// array; cloneName is the first of them.
        /// </summary>
        private static string goodsName = "RewardGoodsItem_"; // 克隆时的物品名
        private static string cloneName = "RewardGoodsItem_0";// 初始克隆的模板名

        private static string getall = "GetallBtn";//一键领取按钮

        private static string lingQuBtn = "mailDetail/btnLingqu"; // 领取按钮
        private static string closeDetailBtn = "mailDetail/closeBtn";//关闭当前邮件按钮
        #endregion

        private static string NoMail = "NoMail";
        #region MailBoxItem相对于MailBoxItem根节点
        /// <summary>
        /// 邮箱的邮件
        /// </summary>
        private static string mailBoxItemPrefab = "mailBoxItem";
        /// <summary>
        /// Child nodes toggled as a pair on every row. Exactly one of them is active, chosen by the
        /// mail's handled flag, and its inner Label receives the status text.
        /// </summary>
        private static string mhandle = "isHander";//邮件已处理标识
        private static string mnothandle = "notHander";// 邮件未处理标识
        // 邮件图标
        private string mailIcon = "mailItemIcon";
        // 邮件类型图标
        private  string mailTypeIcon = "type";
        /// <summary>
        /// Count label nested under the row icon. The refresh methods empty it, and SetMailIcon
        /// fills it with the amount of the reward it picks.
        /// </summary>
        private static string godsnum = "mailItemIcon/GoodsNum";
        //邮件寄送人
        private string mailSender = "mailItemName";
        //邮件过期时间
        private string mailTime = "mailItemTime";
        //邮件标题
        private string mailTitleBox = "mailItemTitle";

        #endregion

        /// <summary>
        /// 格式化字符串
        /// </summary>
        private string timeFormat = "yyyy-MM-dd HH:mm:ss";

        // GM邮件处理图标
        private static string gmIconHander = "YJ_06";
        // GM邮件未处理图标
        private static string gmIconNotHander = "YJ_05";
        // 系统邮件处理图标
        private static string sysIconHander = "YJ_04";
        // 系统邮件未处理图标
        private static string sysIconNotHander = "YJ_03";
        //邮件内物品栏
        GameObject[] mGoodsItems = new GameObject[26];
        #endregion

        #region 提供服务器通信
        // 玩家所有的邮件信息
        List<NetProto.MsgPersonalMailInfo> PersonMailList = new List<NetProto.MsgPersonalMailInfo>();
        // 玩家所有的gm邮件信息
        List<NetProto.CGMMail> GmMailList = new List<NetProto.CGMMail>();
        // 玩家所有的系统邮件信息
        List<NetProto.CSysMail> SysMailList = new List<NetProto.CSysMail>();

        /// <summary>
        /// 邮件排序辅助结构
        /// </summary>
        internal class MailSortItem
        {
            /// <summary>
            /// Builds one sort key for a mail of any kind. The send time string must match
            /// timeFormat exactly. On any parse failure the mail id is logged and the time falls
            /// back to DateTime.MinValue, so that mail sorts as the oldest within its handled
            /// group.
            /// </summary>
            public MailSortItem(int id, string time, bool handle)
            {
                mailID = id;
                isHndle = handle;

                try
                {
                    mailTime = DateTime.ParseExact(time, timeFormat, null);
                }
                catch (Exception)
                {
                    Debug.LogError(string.Format("ID为{0}的邮件时间格式解析出错", mailID));
                    mailTime = DateTime.MinValue;
                }
            }

            /// <summary>
            /// The outer timeFormat is an instance field, which this nested class cannot reach
            /// without an outer instance, so the same pattern is held here as a static.
            /// </summary>
            private static string timeFormat = "yyyy-MM-dd HH:mm:ss";

            // 邮件ID
            public int mailID;
            // 邮件发送时间
            public DateTime mailTime;
            // 邮件是否已处理
            public bool isHndle;
        }


        /// <summary>
        /// Display order of all mails, rebuilt by SortList. A row's realIndex from UIWrapContent is
        /// negated to index into this list.
        /// </summary>
        List<MailSortItem> DateList = new List<MailSortItem>();


        /// <summary>
        /// Maps each pooled row GameObject to the mail id it currently shows. CallBack rewrites the
        /// entry every time a row is recycled, ShowMailDetail reads it on click, and Close clears
        /// it.
        /// </summary>
        Dictionary<GameObject, int> MailDic = new Dictionary<GameObject, int>();
        GoodsPropertyCfg[] mGoods = new GoodsPropertyCfg[4];
        #endregion

        #region 容器
        // 要打开的系统邮件
        List<PrizeDialog.PrizeItemInfo> sysTemp = new List<PrizeDialog.PrizeItemInfo>();
        // 要打开的GM邮件
        List<PrizeDialog.PrizeItemInfo> gmTemp = new List<PrizeDialog.PrizeItemInfo>();
        #endregion
        // 初始化邮件系统
        public override void Init()
        {
            mMailUI = null;

            // 监听游戏状态与关卡加载事件
            eventReciver = new EventReceiver(OnEvent);
            // Registers for two events handled in OnEvent. Leaving the game state resets
            // hasQueryedLastMail, and finishing a level load in the main city requests mail again.
            eventReciver.RegisterEvent(EEventName.EN_GAMETATE_EXIST);
            //register LEVEL_ALL_LOAD_FINISH
            eventReciver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);

            //翻阅邮件模板
            if (null == mSysMailCfg)
            {
                // The template table is static and loaded once per process. Later Init calls skip
                // this block because the list is no longer null.
                mSysMailCfg = new List<SysMailCfg>();
                Stream file = ResourceControl.ResourceManager.Open("GameData/Sys_MailConfig.txt");
                StreamReader sr = new StreamReader(file, Encoding.UTF8);
                string DataLine = "";
                while (null != (DataLine = sr.ReadLine()))
                {
                    char[] sep = { ' ', '\t' };
                    // Fields are split on any run of spaces or tabs, and empty tokens are dropped.
                    string[] values = DataLine.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                    // Only lines whose first token is exactly # are data rows; blank lines and all
                    // other lines are ignored. The full token array, including the #, is passed to
                    // the SysMailCfg constructor.
                    if (values.Length != 0 && values[0] == "#")
                    {
                        SysMailCfg ex = new SysMailCfg(values);

                        mSysMailCfg.Add(ex);
                    }
                }
                // The reader and the underlying stream are both closed and disposed after every
                // line has been read.
                sr.Close();
                sr.Dispose();
                file.Close();
                file.Dispose();
            }

            // Marks the module as initialised. Open only refuses when the state is already open,
            // so it works from both the init and close states.
            mState = UIModulesState.init;
        }


        public override void UnInit()
        {
            // Close runs while the state may still be open, so the window is destroyed here. In
            // any other state Close does nothing.
            Close();
            // The flag is static, so it is reset explicitly rather than by creating a new
            // instance.
            hasQueryedLastMail = false;

            // 消息反注册
            eventReciver.UnregisterEvent(EEventName.EN_GAMETATE_EXIST);
            //unregister LEVEL_ALL_LOAD_FINISH
            eventReciver.UnregisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// Static flag that is set whenever QueryMail sends a request. UnInit and the
        /// game-state-exit event clear it.
        /// </summary>
        public static bool hasQueryedLastMail = false;

        public void Open()
        {
            // Calling Open while already open does nothing, so the listeners below are added only
            // once per created window.
            if (UIModulesState.open == mState)
                return;

            // The state is set to open before QueryMail runs. CreatItem returns early unless the
            // module is open.
            mState = UIModulesState.open;
            // Each Open creates a new window instance and Close destroys it, so every node
            // reference below is looked up again on each open.
            mMailUI = Singleton<UIManager>.GetSingleton().Create2DUI(mailUIPrefab, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            // The background and the close button both call OnCloseBtnClicked, and the batch claim
            // button under this node is bound to GetAll. QueryMail is sent before the detail panel
            // nodes below are looked up.
            mMailBox = mMailUI.GameObject.transform.FindChild(mailBox).gameObject;

            // background
            UIEventListener.Get(mMailUI.GameObject.transform.FindChild(bg).gameObject).onClick += OnCloseBtnClicked;

            // close button
            UIEventListener.Get(mMailBox.transform.FindChild(closeBtn).gameObject).onClick += OnCloseBtnClicked;

            // 批量领取
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mMailBox.transform.FindChild(getall).gameObject, UIButtonDelayMgr.ButtonMode.Release2Close, new UIEventListener.VoidDelegate[] { GetAll }, null, null, false);


            // mail byte table
            mMailBoxTable = mMailBox.transform.FindChild(mailBoxTable);
            //没有邮件浮空图片
            NotMail = mMailUI.GameObject.transform.FindChild(NoMail).gameObject;
            //请求更新邮箱
            QueryMail();

            // mail detail
            mMailDetail = mMailUI.GameObject.transform.FindChild(mailDetailBg).gameObject;

            // bg关闭邮件细节
            UIEventListener.Get(mMailDetail.transform.FindChild(bg).gameObject).onClick += OnHideDetail;
            // 关闭邮件细节
            UIEventListener.Get(mMailDetail.transform.FindChild(closeDetailBtn).gameObject).onClick += OnHideDetail;

            mMailTitle = mMailDetail.transform.FindChild(mailTitle).GetComponent<UILabel>();

            // Both layouts are fetched up front. ShowMailDetail activates one of them and
            // deactivates the other.
            mMialHObj = mMailDetail.transform.FindChild(mailH).gameObject;
            mMialNObj = mMailDetail.transform.FindChild(mailN).gameObject;

            mMialHObjText = mMialHObj.transform.FindChild(mailTextH).GetComponent<UILabel>();
            mMialHObjFrom = mMialHObj.transform.FindChild(mailFromH).GetComponent<UILabel>();

            mMailNText = mMialNObj.transform.FindChild(mailTextN).GetComponent<UILabel>();
            mMailFrom = mMialNObj.transform.FindChild(mailFromN).GetComponent<UILabel>();
            mMailTime = mMialNObj.transform.FindChild(mailTiem).GetComponent<UILabel>();

            mItemGrid = mMailDetail.transform.FindChild(goodsGrid).GetComponent<UIGrid>();

            mCloneItems = mItemGrid.transform.FindChild(cloneName).gameObject;

            // Collects the 26 reward slots by name. A missing child makes FindChild return null,
            // and reading gameObject on it throws, so the prefab must contain every index from 0
            // to 25.
            for (int i = 0; i < mGoodsItems.Length; ++i)
            {
                mGoodsItems[i] = mItemGrid.transform.FindChild(goodsName+i).gameObject;
            }


            //按钮的根节点
            LingquBtn = mMailDetail.transform.FindChild(lingQuBtn);

            //领取物品
            UIEventListener.Get(mMailDetail.transform.FindChild(lingQuBtn).gameObject).onClick += OnBtnGetMailResClicked;

            // 显示邮件界面
            mMailUI.Show("");
            // The detail panel starts hidden, and ShowMailDetail activates it when a row is
            // clicked.
            mMailDetail.SetActive(false);

            // The counter of newly added mails is reset on every open, so UpdateMailCount and
            // UpdateMailPerCount only accumulate since the last open.
            mailCount = 0;
        }

        private void QueryMail()
        {
            // Sends the mail request with no payload and records that a query was made.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMail, null);
            hasQueryedLastMail = true;
        }
        public override void Close()
        {
            // Only an open window is torn down. In any other state everything stays unchanged,
            // including MailDic.
            if (UIModulesState.open != mState)
                return;

            if (null != mMailUI)
            {
                mMailUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mMailUI);
                mMailUI = null;
            }
            mState = UIModulesState.close;

            // Row objects are destroyed with the window, so their id mapping is dropped too.
            // CallBack refills it after the next CreatItem.
            MailDic.Clear(); //清空邮箱的数据
        }

        public void OnCloseBtnClicked(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Always returns true, whatever event arrives.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();

            switch (name)
            {
                case EEventName.EN_GAMETATE_EXIST:
                    {
                        hasQueryedLastMail = false;
                    }
                    break;

                case EEventName.EN_LEVEL_ALL_LOAD_FINISH:
                    {
                        // Mail is requested again after any level load that lands in the main city
                        // region. Unlike QueryMail, this request does not set hasQueryedLastMail.
                        if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_MainCity)
                        {
                            // 刷新一下邮件
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMail, null);
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// 接收到GameServer发送的邮件系统信息通知
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        public void UpdateMail(object inputStream)
        {
            // The GM and system lists are cleared first. The personal list is replaced only when
            // the message carries one, so a reply without personal mail keeps the previous
            // personal list.
            GmMailList.Clear();
            SysMailList.Clear();

            // The payload must be a CPlayerMailsInfo; for any other type the as-cast yields null.
            NetProto.CPlayerMailsInfo fMail = inputStream as NetProto.CPlayerMailsInfo;

            if (fMail.personal_mail != null)
            {
                // The list object from the message is kept directly, and its guids are changed in
                // place below.
                PersonMailList = fMail.personal_mail.personal_mail_list;
                for (int i = 0; i < PersonMailList.Count; i++)
                {
                    // Personal guids are shifted by 10000 into the int id space used by DateList
                    // and MailDic. ShowMailDetail subtracts the offset again before contacting the
                    // server; for example, guid 7 is stored as 10007 and sent back as 7.
                    PersonMailList[i].mail_guid += 10000;
                }
            }
                

            if (null != fMail.gmMail)
                GmMailList = fMail.gmMail;
            if (null != fMail.sysMail)
                SysMailList = fMail.sysMail;

            // Sorting also rebuilds the rows through CreatItem, which does nothing unless the
            // window is open.
            SortList();

            // The main hall badge is updated only when that module is open. GetNotHandlerNum also
            // refreshes the static mNotHandlerNum as a side effect.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().UpdateMailHandlerNum(GetNotHandlerNum());
            }
        }

        /// <summary>
        /// 按时间排序
        /// </summary>
        private void SortList()
        {
            // Builds one MailSortItem per mail from all three lists. Personal guids are cast to
            // int after the 10000 shift.
            DateList.Clear();
            foreach (var item in GmMailList)
            {
                DateList.Add(new MailSortItem(item.mailDynID, item.SendTime,item.IsHandle));
            }

            foreach (var item in SysMailList)
            {
                DateList.Add(new MailSortItem(item.mailDynID, item.sendTime,item.IsHandle));
            }

            foreach(var item in PersonMailList)
            {
                DateList.Add(new MailSortItem((int)item.mail_guid, item.send_time,item.is_handle));
            }

            // When exactly one side is handled, the unhandled mail goes first; otherwise the later
            // send time goes first. For example, an unhandled older mail sorts before a handled
            // newer one, and of two unhandled mails the newer comes first.
            DateList.Sort((left, right) =>
            {

                // If left is handled and right is not, right.isHndle is false and 1 is returned,
                // which places left after right. The reverse case returns -1.
                if ((left.isHndle && !right.isHndle) || (!left.isHndle && right.isHndle))
                {
                    return right.isHndle ? -1 : 1;
                }
                else
                {
                    // Equal times return 0, and List.Sort is not stable, so mails with identical
                    // timestamps may swap order between refreshes.
                    return left.mailTime < right.mailTime ? 1 : (left.mailTime > right.mailTime ? -1 : 0);
                }


            });

            CreatItem();
        }

        /// <summary>
        /// 克隆MailItem
        /// </summary>
        private void CreatItem()
        {
            // Data may arrive while the window is closed. Rows are only built for an open window,
            // and every Open sends a new query.
            if (mState != UIModulesState.open)
                return;

            // With no mails, the empty placeholder is shown and the batch claim button is hidden.
            // The previous UIWrapContent and rows are left as they are.
            if (DateList.Count == 0)
            {
                NotMail.gameObject.SetActive(true);
                mMailUI.GetTransform(mMailBox.transform, getall).gameObject.SetActive(false);
                return;
            }

            NotMail.gameObject.SetActive(false);

            mMailUI.GetTransform(mMailBox.transform, getall).gameObject.SetActive(true);

            //获取表格的MailItem的父节点
            if (mMailBoxTable.GetComponent<UIWrapContent>()!=null)
            {
                // DestroyImmediate removes the old component at once. With Destroy, the removal
                // would only take effect at the end of the frame, and GetComponent below would
                // still find the old component.
                GameObject.DestroyImmediate(mMailBoxTable.GetComponent<UIWrapContent>());
            }

            mMailBoxTable.gameObject.AddComponent<UIWrapContent>();
            UIWrapContent TableUIWrapContent = mMailBoxTable.GetComponent<UIWrapContent>();
            // Spacing between rows that UIWrapContent uses to place and recycle them.
            TableUIWrapContent.itemSize = 113;
            // Counted from the three lists, which hold the same mails as DateList.
            int MailCount = GmMailList.Count + SysMailList.Count + PersonMailList.Count;
            // At most five row objects are created and recycled, for any number of mails; for
            // example, 12 mails still use five rows.
            int InitCount = MailCount > 5 ? 5 : MailCount;

            //克隆MailItem
            GameObject prefabGameObj = ResourceControl.ResourceManager.LoadPrefabCareLocal(mailBoxItemPrefab);

            //克隆前先销毁
            int count = TableUIWrapContent.transform.childCount;
            // Each pass destroys child 0. DestroyImmediate detaches it right away, so the next
            // child moves to index 0 and the loop runs exactly the original count of times.
            for (int i = 0; i < count; i++)
            {
                GameObject.DestroyImmediate(TableUIWrapContent.transform.GetChild(0).gameObject);
            }


            for (int i = 0; i < InitCount; i++)
            {
                GameObject go = GameObject.Instantiate(prefabGameObj);

                CommonUtils.AddChild(TableUIWrapContent.gameObject, go);

                // Rows are named 1 to InitCount so the alphabetical sort invoked at the end lays
                // them out in creation order. With at most five rows, the names never reach two
                // digits.
                go.name = (i + 1).ToString();

                if (go.GetComponent<UIDragScrollView>() != null)
                {
                    // Links dragging on a row to the scroll view on the table's parent, so the
                    // list scrolls when the drag starts over a row.
                    go.GetComponent<UIDragScrollView>().scrollView = TableUIWrapContent.transform.parent.GetComponent<UIScrollView>();
                }

                // Rows are bound to ShowMailDetail only when they do not already carry a
                // UIEventListener.
                if (go.GetComponent<UIEventListener>() == null)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, go , UIButtonDelayMgr.ButtonMode.Common, new UIEventListener.VoidDelegate[] { ShowMailDetail }, null, null, false);
                }

            }


            // The index range is -(MailCount-1) to 0, which CallBack negates into DateList
            // positions. With 8 mails, minIndex is -7, and realIndex -3 shows DateList[3]. With a
            // single mail, minIndex becomes 1.
            TableUIWrapContent.minIndex = MailCount > 1 ? -MailCount + 1 : 1;
            TableUIWrapContent.maxIndex = 0;
            // Set after the rows exist. UIWrapContent calls this for each row it positions.
            TableUIWrapContent.onInitializeItem = CallBack;



            // Calls the component's SortAlphabetically by name with zero delay instead of calling
            // it directly. It lays out the rows, which are then filled through CallBack.
            TableUIWrapContent.Invoke("SortAlphabetically", 0f);
        }



        /// <summary>
        /// 回掉函数
        /// </summary>
        /// <param name="go"></param> item发生改变的游戏物体
        /// <param name="wrapIndex"></param>实例化器返回的序列号
        /// <param name="realIndex"></param> item真正的index
        private void CallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // realIndex stays between minIndex and 0 as set in CreatItem, so its negation is a
            // valid DateList position. The row's id is recorded before RefreshItem, so a click on
            // this row shows this mail.
            MailDic[go] = DateList[-realIndex].mailID;
            RefreshItem(go.transform, -realIndex);
        }

        /// <summary>
        /// 刷新Item内容
        /// </summary>
        /// <param name="mailItem"></param>
        /// <param name="index"></param>
        void RefreshItem(Transform mailItem, int index)
        {
            NetProto.CSysMail FindSys = null;

            // Each list is searched for the id, and the row is refreshed once for every list that
            // contains it. Within one list the last match wins, because the loop does not stop
            // early.
            for (int i = 0; i < SysMailList.Count; i++)
            {

                if (DateList[index].mailID == SysMailList[i].mailDynID)
                {
                    FindSys = SysMailList[i];
                }
            }

            if (FindSys != null)
            {
                RefreshSysItem(mailItem, FindSys);//刷新邮箱中系统邮件的数据
            }


            NetProto.CGMMail FindGm = null;
            for (int i = 0; i < GmMailList.Count; i++)
            {
                if (DateList[index].mailID == GmMailList[i].mailDynID)
                {
                    FindGm = GmMailList[i];
                }
            }
            if (FindGm != null)
            {
                RefreshGmItem(mailItem, FindGm);//刷新邮箱中GM邮件的数据
            }

            NetProto.MsgPersonalMailInfo FindPer = null;
            for (int i = 0; i < PersonMailList.Count; i++)
            {
                // Personal ids are compared after the cast to int, and the stored value already
                // includes the 10000 shift.
                if (DateList[index].mailID == ((int)(PersonMailList[i].mail_guid)))
                {
                    FindPer = PersonMailList[i];
                }
            }
            if (FindPer != null)
            {
                RefreshPerItem(mailItem, FindPer);//刷新邮箱中玩家邮件的数据
            }
        }

        /// <summary>
        /// 刷新玩家邮件
        /// </summary>
        /// <param name="mailItem"></param>
        /// <param name="per"></param>
        void RefreshPerItem(Transform mailItem, NetProto.MsgPersonalMailInfo per)
        {
            //设置邮件名
            mailItem.FindChild(mailTitleBox).GetComponent<UILabel>().text = per.title;
            //设置邮件寄送人
            mailItem.FindChild(mailSender).GetComponent<UILabel>().text = per.sender_name;
            //设置邮件时间
            mailItem.FindChild(mailTime).GetComponent<UILabel>().text = per.send_time;

            //邮件处理标识
            Transform mhun = mailItem.FindChild(mhandle);
            // Personal mail rows reuse the system mail icons from atlas WuPinTuBiao3. They show no
            // reward: the count label is emptied and the type frame is made visible without a new
            // sprite.
            Transform mn = mailItem.FindChild(mnothandle);
            if (per.is_handle)
            {
                mhun.gameObject.SetActive(true);
                mn.gameObject.SetActive(false);
                CommonUtils.SetIcon(mailItem.FindChild(mailIcon).GetComponent<UISprite>(), "WuPinTuBiao3", sysIconHander);
            }
            else
            {
                mhun.gameObject.SetActive(false);
                mn.gameObject.SetActive(true);
                CommonUtils.SetIcon(mailItem.FindChild(mailIcon).GetComponent<UISprite>(), "WuPinTuBiao3", sysIconNotHander);
            }

            UILabel Goldnum = mailItem.FindChild(godsnum).GetComponent<UILabel>();
            UISprite GoldType = mailItem.FindChild(mailTypeIcon).GetComponent<UISprite>();
            UISprite mailIconSprite = mailItem.FindChild(mailIcon).GetComponent<UISprite>();
            GoldType.gameObject.SetActive(true);
            Goldnum.text = string.Empty;
            Goldnum.gameObject.SetActive(true);
            mailIconSprite.gameObject.SetActive(true);
            // The status text comes from string table entries 100716 for handled and 100717 for
            // unhandled, and it is written only on the status node that is visible.
            if (per.is_handle)
                mhun.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100716);
            else
                mn.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100717);
        }

        /// <summary>
        /// 刷新系统邮件
        /// </summary>
        /// <param name="SysMail"></param>
        void RefreshSysItem(Transform mailItem, NetProto.CSysMail sys)
        {
            // 解析系统邮箱模板
            SysMailCfg mailTemplate = mSysMailCfg.Find((SysMailCfg m) => { return m.ID == (int)sys.mailType; });

            //设置邮件名
            mailItem.FindChild(mailTitleBox).GetComponent<UILabel>().text = null != mailTemplate ? mailTemplate.GetTitle(sys.TitleParm) : "";
            //设置邮件寄送人
            mailItem.FindChild(mailSender).GetComponent<UILabel>().text = null != mailTemplate ? mailTemplate.sender : "";
            //设置邮件时间
            mailItem.FindChild(mailTime).GetComponent<UILabel>().text = sys.sendTime;

            //邮件处理标识
            Transform mhun = mailItem.FindChild(mhandle);
            Transform mn = mailItem.FindChild(mnothandle);
            // The handled flag chooses the visible status node and the row icon, both drawn from
            // atlas WuPinTuBiao3.
            if (sys.IsHandle)
            {
                mhun.gameObject.SetActive(true);
                mn.gameObject.SetActive(false);
                CommonUtils.SetIcon(mailItem.FindChild(mailIcon).GetComponent<UISprite>(), "WuPinTuBiao3", sysIconHander);
            }
            else
            {
                mhun.gameObject.SetActive(false);
                mn.gameObject.SetActive(true);
                CommonUtils.SetIcon(mailItem.FindChild(mailIcon).GetComponent<UISprite>(), "WuPinTuBiao3", sysIconNotHander);
            }

            // Every row first gets an empty count label and a purple quality frame. These stay in
            // place when the mail has no positive-count goods.
            UILabel Goldnum = mailItem.FindChild(godsnum).GetComponent<UILabel>();
            UISprite GoldType = mailItem.FindChild(mailTypeIcon).GetComponent<UISprite>();
            UISprite mailIconSprite = mailItem.FindChild(mailIcon).GetComponent<UISprite>();
            GoldType.gameObject.SetActive(true);
            Goldnum.text = string.Empty;
            Goldnum.gameObject.SetActive(true);
            mailIconSprite.gameObject.SetActive(true);
            CommonUtils.SetIcon(GoldType, AnyItemUI.GetPinJieAltasName(NetProto.PinZhi.Purple), AnyItemUI.GetPinJieSpriteName(NetProto.PinZhi.Purple));

            bool hasHard = false;

            // Only goods with a count above zero count as attachments; zero or negative counts are
            // ignored here and in SetMailIcon.
            for (int i = 0; i < sys.GoodsList.Count; ++i)
            {
                if (sys.GoodsList[i].count > 0)
                {
                    hasHard = true;
                    break;
                }
            }

            if (hasHard)
            {
                Goldnum.gameObject.SetActive(true);
                    // 设置邮件的图标
                SetMailIcon(sys, null, GoldType, mailIconSprite, Goldnum);

                // Only mails with rewards get the attachment status wording, 100243 for handled
                // and 100718 for unhandled.
                if (sys.IsHandle)
                    mhun.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100243);
                else
                    mn.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100718);
            }
        }




        /// <summary>
        /// 刷新Gm邮件
        /// </summary>
        /// <param name="SysMail"></param>
        void RefreshGmItem(Transform mailItem, NetProto.CGMMail gm)
        {
            //设置邮件名
            mailItem.FindChild(mailTitleBox).GetComponent<UILabel>().text = gm.mailName;
            //设置邮件寄送人
            mailItem.FindChild(mailSender).GetComponent<UILabel>().text = gm.senderName;
            //设置邮件时间
            mailItem.FindChild(mailTime).GetComponent<UILabel>().text = gm.SendTime;

            //邮件处理标识
            Transform mhun = mailItem.FindChild(mhandle);
            Transform mn = mailItem.FindChild(mnothandle);
            if (gm.IsHandle)
            {
                mhun.gameObject.SetActive(true);
                mn.gameObject.SetActive(false);
                // Unlike the other row kinds, the GM icon is set through spriteName on the
                // sprite's current atlas rather than through CommonUtils.SetIcon, and it uses the
                // system icon names.
                mailItem.FindChild(mailIcon).GetComponent<UISprite>().spriteName = sysIconHander;
            }
            else
            {
                mhun.gameObject.SetActive(false);
                mn.gameObject.SetActive(true);
                mailItem.FindChild(mailIcon).GetComponent<UISprite>().spriteName = sysIconNotHander;
            }

            UILabel Goldnum = mailItem.FindChild(godsnum).GetComponent<UILabel>();
            UISprite GoldType = mailItem.FindChild(mailTypeIcon).GetComponent<UISprite>();
            UISprite mailIconSprite = mailItem.FindChild(mailIcon).GetComponent<UISprite>();
            GoldType.gameObject.SetActive(true);
            Goldnum.text = string.Empty;
            Goldnum.gameObject.SetActive(true);
            mailIconSprite.gameObject.SetActive(true);
            CommonUtils.SetIcon(GoldType, AnyItemUI.GetPinJieAltasName(NetProto.PinZhi.Purple), AnyItemUI.GetPinJieSpriteName(NetProto.PinZhi.Purple));

            bool hasHard = false;

            // A positive RMB amount alone makes a GM mail count as having attachments, even when
            // it has no goods.
            if (gm.RMB > 0) hasHard = true;

            for (int i = 0; i < gm.GoodsList.Count; ++i)
            {
                if (gm.GoodsList[i].count > 0)
                {
                    hasHard = true;
                    break;
                }
            }

            if (hasHard)
            {
                Goldnum.gameObject.SetActive(true);
                // 设置邮件的图标
                SetMailIcon(null, gm, GoldType, mailIconSprite, Goldnum);


                if (gm.IsHandle)
                    mhun.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100243);
                else
                    mn.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100718);
            }
        }

        /// <summary>
        /// 设置系统邮件的品阶图标
        /// </summary>
        /// <param name="sysMail"></param>
        /// <param name="gmMial"></param>
        /// <param name="QualityIcon"></param>
        void SetMailIcon(NetProto.CSysMail sysMail, NetProto.CGMMail gmMial, UISprite QualityIcon, UISprite TileIcon, UILabel Lable)
        {
            // Only the first positive-count system reward whose config resolves is shown; an
            // unknown hero or goods id moves on to the next entry. Type 1 parses the name as an
            // unsigned hero id, type 2 looks goods up by the name string, and type 3 parses the
            // name as an int MoneyType.
            if (sysMail != null)
            {
                for (int i = 0; i < sysMail.GoodsList.Count; ++i)
                {
                    if (sysMail.GoodsList[i].count > 0)
                    {
                        if (sysMail.GoodsList[i].type == 1)//物品类型是武将
                        {
                            WuJiangPropertyCfg mPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(sysMail.GoodsList[i].name));
                            if (mPropertyCfg != null)
                            {
                                CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName(mPropertyCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(mPropertyCfg.mPinZhi));
                                CommonUtils.SetIcon(TileIcon, mPropertyCfg.uBigHeadAtalsName, mPropertyCfg.uBigHeadSpriteName);
                                Lable.text = sysMail.GoodsList[i].count.ToString();
                                break;
                            }
                        }
                        else if (sysMail.GoodsList[i].type == 2)//物品类型是物品
                        {
                            GoodsPropertyCfg mPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(sysMail.GoodsList[i].name);
                            if (mPropertyCfg != null)
                            {
                                CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)mPropertyCfg.mQuality), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)mPropertyCfg.mQuality));
                                CommonUtils.SetIcon(TileIcon, mPropertyCfg.mIconAtlasName, mPropertyCfg.mIconSpriteName);
                                Lable.text = sysMail.GoodsList[i].count.ToString();
                                break;
                            }
                        }
                        else if (sysMail.GoodsList[i].type == 3)//物品类型是代币
                        {
                            CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mPinZhi)
                                , AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mPinZhi));
                            CommonUtils.SetIcon(TileIcon, Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mIconAtlasName
                                , Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mIconSpriteName);
                            Lable.text = sysMail.GoodsList[i].count.ToString();
                            break;
                        }
                    }
                }
            }

            // For GM mail the RMB reward takes precedence and is shown as red diamonds at ten per
            // RMB unit; for example, RMB 5 shows 50. GoodsList is only consulted when RMB is zero
            // or less.
            if (gmMial != null)
            {
                if (gmMial.RMB > 0)
                {
                    CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName(NetProto.PinZhi.Purple), AnyItemUI.GetPinJieSpriteName(NetProto.PinZhi.Purple));
                    CommonUtils.SetIcon(TileIcon, Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_RedDiamond).mIconAtlasName, Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_RedDiamond).mIconSpriteName);
                    Lable.text = (gmMial.RMB * 10).ToString();
                   
                }
                else
                {
                    for (int i = 0; i < gmMial.GoodsList.Count; ++i)
                    {
                        if (gmMial.GoodsList[i].type == 1)//物品类型是武将
                        {
                            WuJiangPropertyCfg mPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(gmMial.GoodsList[i].name));
                            if (mPropertyCfg != null)
                            {
                                CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName(mPropertyCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(mPropertyCfg.mPinZhi));
                                CommonUtils.SetIcon(TileIcon, mPropertyCfg.uBigHeadAtalsName, mPropertyCfg.uBigHeadSpriteName);
                                Lable.text = gmMial.GoodsList[i].count.ToString();
                                break;
                            }
                        }
                        else if (gmMial.GoodsList[i].type == 2)//物品类型是物品
                        {
                            GoodsPropertyCfg mPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(gmMial.GoodsList[i].name);
                            if (mPropertyCfg != null)
                            {
                                CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)mPropertyCfg.mQuality), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)mPropertyCfg.mQuality));
                                CommonUtils.SetIcon(TileIcon, mPropertyCfg.mIconAtlasName, mPropertyCfg.mIconSpriteName);
                                Lable.text = gmMial.GoodsList[i].count.ToString();
                                break;
                            }
                        }
                        else if (gmMial.GoodsList[i].type == 3)//物品类型是代币
                        {
                            CommonUtils.SetIcon(QualityIcon, AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMial.GoodsList[i].name)).mPinZhi)
                                , AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMial.GoodsList[i].name)).mPinZhi));
                            CommonUtils.SetIcon(TileIcon, Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMial.GoodsList[i].name)).mIconAtlasName
                                , Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMial.GoodsList[i].name)).mIconSpriteName);
                            Lable.text = gmMial.GoodsList[i].count.ToString();
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 返回未处理邮件数量
        /// </summary>
        /// <returns></returns>
        int GetNotHandlerNum()
        {
            // Counts unhandled mails across all three lists, and stores the result in the static
            // mNotHandlerNum as a side effect.
            int notHandledCount = 0;
            for (int i = 0; i < GmMailList.Count; i++)
            {
                if (GmMailList[i].IsHandle == false)
                {
                    notHandledCount++;
                }
            }

            for (int i = 0; i < SysMailList.Count; i++)
            {
                if (SysMailList[i].IsHandle == false)
                {
                    notHandledCount++;
                }
            }

            for (int i = 0; i < PersonMailList.Count; i++)
            {
                if (PersonMailList[i].is_handle == false)
                {
                    notHandledCount++;
                }
            }

            mNotHandlerNum = notHandledCount;

            return notHandledCount;
        }
        /// <summary>
        /// Last unhandled count computed by GetNotHandlerNum. It is static, so it can be read
        /// through the class without an instance.
        /// </summary>
        public static int mNotHandlerNum = 0;
        /// <summary>
        /// 处理单个邮件之后归来更新数量
        /// </summary>
        /// <param name="inputStream"></param>
        public void OnUpdateMailHander(object inputStream)
        {
            // 异常检查
            if (mState != UIModulesState.open)
                return;

            // The payload is not read. The badge is recomputed from the local lists, which only
            // change when UpdateMail replaces them.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().UpdateMailHandlerNum(GetNotHandlerNum());
            }
        }


        /// <summary>
        /// Number of mails reported as newly added since the window was last opened. It is added on
        /// top of the unhandled count for the badge, and only Open resets it.
        /// </summary>
        int mailCount = 0;

        /// <summary>
        /// 接收玩家请求已添加邮件数量
        /// </summary>
        /// <param name="inputStream"></param>
        public void UpdateMailCount(object inputStream)
        {

            NetProto.CPlayerMailsInfo fMail = inputStream as NetProto.CPlayerMailsInfo;

            if (fMail.personal_mail != null)
            {
                // For example, with 2 unhandled mails locally, mailCount at 0, and a message
                // carrying 1 personal and 2 system mails, mailCount grows to 3 and the badge shows
                // 5.
                mailCount += fMail.personal_mail.personal_mail_list.Count;
            }            
            if (null != fMail.gmMail)
                mailCount += fMail.gmMail.Count;
            if (null != fMail.sysMail)
                mailCount += fMail.sysMail.Count;

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().UpdateMailHandlerNum(GetNotHandlerNum() + mailCount);
            }
        }

        /// <summary>
        /// 接收玩家请求已添加邮件数量
        /// </summary>
        /// <param name="mailInfo"></param>
        public void UpdateMailPerCount(NetProto.MsgPersonalMailInfo mailInfo)
        {
            // A null mail adds nothing, but the badge is still refreshed.
            if (mailInfo != null)
            {
                mailCount ++;
            }


            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewDaTingMainUISystem>().UpdateMailHandlerNum(GetNotHandlerNum() + mailCount);
            }
        }

        /// <summary>
        /// 单击邮箱的Item显示邮件详情
        /// </summary>
        /// <param name="mailItem"></param>
        public void ShowMailDetail(GameObject mailItem)
        {
            // MailDic must already map the clicked row, which CallBack does for every row it
            // fills; the dictionary indexer throws for a row it does not hold.
            NetProto.CSysMail FindSys = SysMailList.Find(m => m.mailDynID == MailDic[mailItem]);
            NetProto.CGMMail FindGm = GmMailList.Find(m => m.mailDynID == MailDic[mailItem]);
            NetProto.MsgPersonalMailInfo FindPer = GetPersonMailByID(MailDic[mailItem]);

            // Remembered for the claim button, NoticeSeverHandleOneMail and the error log below.
            mCurShowDetailMail = MailDic[mailItem];


            if (FindSys != null)//处理系统邮件
            {
                bool isAny=false;
                for (int i = 0; i < FindSys.GoodsList.Count; ++i)
                {
                    if (FindSys.GoodsList[i].count > 0)
                    {
                        isAny = true;
                    }
                }


                // Mails with rewards use the H layout, the goods grid and the claim button. They
                // are not reported as handled here; the report is sent when the reward is claimed.
                if (isAny)//系统邮件有附加物品
                {
                    mMialHObj.SetActive(true);
                    mMialNObj.SetActive(false);
                    //解析邮件
                    SysMailCfg mailTemplate = mSysMailCfg.Find((SysMailCfg m) => { return m.ID == (int)FindSys.mailType; });


                    if (null != mailTemplate)
                    {
                        mMailTitle.text = mailTemplate.GetTitle(FindSys.TitleParm);
                        mMialHObjText.text = mailTemplate.GetContent(FindSys.Paras);
                        mMialHObjFrom.text = mailTemplate.sender;
                    }
                    else
                    {
                        mMailTitle.text = "";
                        mMialHObjText.text = "";
                        mMialHObjFrom.text = "";
                    }


                    // All 26 slots are hidden first, so slots from a previously shown mail do not
                    // stay visible. AddMailItemForSys then turns on one slot per reward.
                    for (int i = 0; i < mGoodsItems.Length; ++i)
                    {
                        mGoodsItems[i].SetActive(false);
                    }
                    // 增加系统邮件有附件
                    AddMailItemForSys(FindSys, mGoodsItems);



                    mMailDetail.transform.FindChild(lingQuBtn).gameObject.SetActive(true);
                    mItemGrid.gameObject.SetActive(true);
                    // A handled mail keeps the grid visible, but the claim button turns black and
                    // stops receiving clicks.
                    if (FindSys.IsHandle)//已处理设置成灰色
                    {
                        GreyLingquBtn(LingquBtn, true);
                    }
                    else
                    {
                        GreyLingquBtn(LingquBtn, false);
                    }

                }
                else
                {
                    // Mails without rewards use the N layout, which also shows the send time.
                    // Opening one counts as handling it.
                    mMialHObj.SetActive(false);
                    mMialNObj.SetActive(true);
                    mMailDetail.SetActive(true);

                    //解析邮件
                    SysMailCfg mailTemplate = mSysMailCfg.Find((SysMailCfg m) => { return m.ID == (int)FindSys.mailType; });


                    if (null != mailTemplate)
                    {
                        mMailTitle.text = mailTemplate.GetTitle(FindSys.TitleParm);
                        mMailNText.text = mailTemplate.GetContent(FindSys.Paras);
                        mMailFrom.text = mailTemplate.sender;
                        mMailTime.text = FindSys.sendTime;
                    }
                    else
                    {
                        mMailTitle.text = "";
                        mMailNText.text = "";
                        mMailFrom.text = "";
                        mMailTime.text = "";
                    }

                    mMailDetail.transform.FindChild(lingQuBtn).gameObject.SetActive(false);
                    mItemGrid.gameObject.SetActive(false);

                    // Already handled mails are not reported again. The early return skips the
                    // final activation step, but the panel was already activated above.
                    if (FindSys.IsHandle)//已处理不用通知后台
                    {
                        return;
                    }
                    NetProto.CMailDynID DynID = new NetProto.CMailDynID();
                    DynID.mailDynID = MailDic[mailItem];

                    //通知邮件系统告知已处理后台会修改该已处理
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynID);
                }
            }
            else if (FindGm != null)//处理GM邮箱
            {
                bool isAny = false;

                // As in RefreshGmItem, a positive RMB alone counts as an attachment.
                if (FindGm.RMB > 0) isAny = true;

                for (int i = 0; i < FindGm.GoodsList.Count; ++i)
                {
                    if (FindGm.GoodsList[i].count > 0)
                    {
                        isAny = true;
                    }
                }
                if (isAny)//GM邮件有附加物品
                {
                    mMialHObj.SetActive(true);
                    mMialNObj.SetActive(false);
                    mMailTitle.text = FindGm.mailName;
                    mMialHObjText.text = FindGm.Text;
                    mMialHObjFrom.text = FindGm.senderName;

                    for (int i = 0; i < mGoodsItems.Length; ++i)
                    {
                        mGoodsItems[i].SetActive(false);
                    }
                    // 增加GM邮件的附件
                    AddMailItemForGm(FindGm, mGoodsItems);

                    mMailDetail.transform.FindChild(lingQuBtn).gameObject.SetActive(true);
                    mItemGrid.gameObject.SetActive(true);
                    if (FindGm.IsHandle)//已处理设置成灰色
                    {
                        GreyLingquBtn(LingquBtn, true);
                    }
                    else
                    {
                        GreyLingquBtn(LingquBtn, false);
                    }
                }
                else
                {
                    // GM mails without rewards use the same N layout as system mails, and report
                    // the mail id with NET_CCMsgHandleOneMail.
                    mMialHObj.SetActive(false);
                    mMialNObj.SetActive(true);
                    mMailDetail.SetActive(true);
                    mMailTitle.text = FindGm.mailName;
                    mMailNText.text = FindGm.Text;
                    mMailFrom.text = FindGm.senderName;
                    mMailTime.text = FindGm.SendTime;

                    NetProto.CMailDynID DynID = new NetProto.CMailDynID();
                    DynID.mailDynID = MailDic[mailItem];
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynID);

                    mMailDetail.transform.FindChild(lingQuBtn).gameObject.SetActive(false);
                    mItemGrid.gameObject.SetActive(false);

                    if (FindGm.IsHandle)//已处理不用通知后台
                    {
                        return;
                    }
                    NetProto.CMailDynID DynGm = new NetProto.CMailDynID();
                    DynGm.mailDynID = MailDic[mailItem];

                    //通知邮件系统告知已处理后台会修改该已处理
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynGm);
                }
            }
            else if (FindPer != null)//玩家邮件显示
            {
                // Personal mails never show rewards or a claim button. They are reported as
                // handled every time they are opened, whatever their flag.
                mMialHObj.SetActive(false);
                mMialNObj.SetActive(true);
                mItemGrid.gameObject.SetActive(false);
                LingquBtn.gameObject.SetActive(false);

                mMailTitle.text = FindPer.title;
                mMailNText.text = FindPer.content;
                mMailFrom.text = FindPer.sender_name;
                mMailTime.text = FindPer.send_time;

                //通知服务器该玩家邮件已处理
                NetProto.MsgPersonalMailIndex DynMailIndex = new NetProto.MsgPersonalMailIndex();
                // The 10000 offset added in UpdateMail is removed, so the server receives the
                // original guid; for example, 10007 becomes 7.
                DynMailIndex.mail_guid = (ulong)(MailDic[mailItem] - 10000);
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgHandlePersonalMail, DynMailIndex);

            }
            else
            {
                // Reached when the row's id is not found in any of the three lists.
                Debug.LogError(string.Format("显示邮件详情出错，欲显示的ID为{0}的邮件不存在", mCurShowDetailMail));
            }


            // Covers the reward layouts, which never activate the panel themselves.
            if (!mMailDetail.activeSelf)
            {
                mMailDetail.SetActive(true);
            }
        }


        /// <summary>
        /// 通过ID找到有关邮件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        NetProto.MsgPersonalMailInfo GetPersonMailByID(int id)
        {
            
            // Compares the int cast of the stored, already shifted guid, so callers pass ids in
            // the shifted space. Returns null when no mail matches.
            for (int i = 0; i < PersonMailList.Count; i++)
            {
                if ((int)(PersonMailList[i].mail_guid) == id)
                {
                    return PersonMailList[i];
                }
            }

            return null;
        }



        /// <summary>
        /// 刷新系统邮件物品Item
        /// </summary>
        /// <param name="sysMail"></param>
        int AddMailItemForSys(NetProto.CSysMail sysMail, GameObject[] Obj)
        {
            // index counts slots used and advances after each processed positive-count reward;
            // rewards with a count of zero or less take no slot. At most Obj.Length rewards fit.
            int index = 0;
            for (int i = 0; i < sysMail.GoodsList.Count; ++i)
            {

                if (sysMail.GoodsList[i].count > 0)
                {
                    Obj[index].SetActive(true);
                    // Type 1 rewards show the hero big-head icon and the hero quality frame, and
                    // hide the fragment marker.
                    if (sysMail.GoodsList[i].type == 1)//系统邮件物品单元类型是武将
                    {
                        WuJiangPropertyCfg mPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(sysMail.GoodsList[i].name));
                        if (mPropertyCfg == null)
                        {
                            continue;
                        }
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), mPropertyCfg.uBigHeadAtalsName, mPropertyCfg.uBigHeadSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = sysMail.GoodsList[i].count.ToString();
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(mPropertyCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(mPropertyCfg.mPinZhi));
                        Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                    }
                    if (sysMail.GoodsList[i].type == 2)//系统邮件物品单元类型是物品
                    {
                        GoodsPropertyCfg mPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(sysMail.GoodsList[i].name);
                        if (mPropertyCfg == null)
                        {
                            continue;
                        }
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), mPropertyCfg.mIconAtlasName, mPropertyCfg.mIconSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = sysMail.GoodsList[i].count.ToString();
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)mPropertyCfg.mQuality), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)mPropertyCfg.mQuality));
                        // The SuiPian marker appears only for goods whose attribute is one of the
                        // two fragment types.
                        if (mPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || mPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                        {
                            Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(true);
                        }
                        else
                        {
                            Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                        }
                    }
                    // Type 3 rewards parse the name as an int MoneyType and take their icon and
                    // quality from HuoBiListMgr.
                    if (sysMail.GoodsList[i].type == 3)//系统邮件物品单元类型是 代币
                    {
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mIconAtlasName, Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mIconSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = sysMail.GoodsList[i].count.ToString();
                        Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mPinZhi)
                        , AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(sysMail.GoodsList[i].name)).mPinZhi));
                    }
                    index ++;
                }
            }
            return index;
        }


        /// <summary>
        /// 刷新Gm邮件物品Item
        /// </summary>
        /// <param name="gmMail"></param>
        int AddMailItemForGm(NetProto.CGMMail gmMail, GameObject[] Obj)
        {
            int index = 0;

            // A positive RMB fills slot 0 with red diamonds at ten per unit and a purple frame, so
            // goods start in slot 1. For example, RMB 3 with two goods uses slots 0 to 2.
            if (gmMail.RMB > 0)
            {
                Obj[index].SetActive(true);
                CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_RedDiamond).mIconAtlasName, Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_RedDiamond).mIconSpriteName);
                Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = (gmMail.RMB * 10).ToString();
                CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(NetProto.PinZhi.Purple), AnyItemUI.GetPinJieSpriteName(NetProto.PinZhi.Purple));
                Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                index++;
            }

            for (int i = 0; i < gmMail.GoodsList.Count; ++i)
            {
                if (gmMail.GoodsList[i].count > 0)
                {
                    Obj[index].SetActive(true);
                    if (gmMail.GoodsList[i].type == 1)//GM邮件物品单元类型是武将
                    {
                        WuJiangPropertyCfg mPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(gmMail.GoodsList[i].name));
                        if (mPropertyCfg == null)
                        {
                            continue;
                        }
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), mPropertyCfg.uBigHeadAtalsName, mPropertyCfg.uBigHeadSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = gmMail.GoodsList[i].count.ToString();
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(mPropertyCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(mPropertyCfg.mPinZhi));
                        Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                    }
                    if (gmMail.GoodsList[i].type == 2)//GM邮件物品单元类型是物品
                    {
                        GoodsPropertyCfg mPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(gmMail.GoodsList[i].name);
                        if (mPropertyCfg == null)
                        {
                            continue;
                        }
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), mPropertyCfg.mIconAtlasName, mPropertyCfg.mIconSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = gmMail.GoodsList[i].count.ToString();
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)mPropertyCfg.mQuality), AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)mPropertyCfg.mQuality));
                        if (mPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || mPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                        {
                            Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(true);
                        }
                        else
                        {
                            Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                        }
                    }
                    if (gmMail.GoodsList[i].type == 3)//GM邮件物品单元类型是代币
                    {
                        CommonUtils.SetIcon(Obj[index].transform.FindChild("Icon").GetComponent<UISprite>(), Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMail.GoodsList[i].name)).mIconAtlasName, Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMail.GoodsList[i].name)).mIconSpriteName);
                        Obj[index].transform.FindChild("Num").GetComponent<UILabel>().text = gmMail.GoodsList[i].count.ToString();
                        CommonUtils.SetIcon(Obj[index].transform.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMail.GoodsList[i].name)).mPinZhi)
                                , AnyItemUI.GetPinJieSpriteName((NetProto.PinZhi)Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(gmMail.GoodsList[i].name)).mPinZhi));
                        Obj[index].transform.FindChild("SuiPian").gameObject.SetActive(false);
                    }
                    index ++;
                }

                
            }

            return index;
        }


        /// <summary>
        /// 显示领取结果通知服务器该邮件是被查看过的有领取了
        /// </summary>
        void NoticeSeverHandleOneMail()
        {
            // Reports the current mail as handled before building the reward list. It relies on
            // mCurShowDetailMail having been set by ShowMailDetail.
            NetProto.CMailDynID DynID = new NetProto.CMailDynID();
            DynID.mailDynID = mCurShowDetailMail;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynID);

            NetProto.CSysMail FindSys = SysMailList.Find(m => m.mailDynID == mCurShowDetailMail);

            // System mail is tried first; GM mail is looked up only when no system mail has this
            // id.
            if (FindSys != null)//系统邮件的处理
            {
                sysTemp.Clear();

                for (int i = 0; i < FindSys.GoodsList.Count; ++i)
                {
                    if (FindSys.GoodsList[i].count > 0)
                    {
                        PrizeDialog.PrizeItemInfo rel = new PrizeDialog.PrizeItemInfo();

                        // The type numbers map 1 to hero, 2 to goods and 3 to currency, the same
                        // codes used by the row and detail display. For any other type, mType and
                        // mID are not set here.
                        if (FindSys.GoodsList[i].type == 1)
                        {
                            rel.mType = RewardLibrary.AnyItemType.WuJiang;
                            rel.mID = FindSys.GoodsList[i].name;
                        }
                        if (FindSys.GoodsList[i].type == 2)
                        {
                            rel.mType = RewardLibrary.AnyItemType.Goods;
                            rel.mID = FindSys.GoodsList[i].name;
                        }
                        if (FindSys.GoodsList[i].type == 3)
                        {
                            rel.mType = RewardLibrary.AnyItemType.DaiBi;
                            rel.mID = FindSys.GoodsList[i].name;
                        }
                        // 挂载实例 始终打开一个框
                        rel.mNum = FindSys.GoodsList[i].count;

                        sysTemp.Add(rel);
                    }
                }
                if (sysTemp.Count > 0)
                {
                    // PrizeDialog is given ClickSure as its callback, which closes and reopens the
                    // mailbox so the list is fetched again.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(sysTemp, ClickSure,false,false,"");
                }
            }
            else//GM邮件的处理
            {
                NetProto.CGMMail FindGM = GmMailList.Find(m => m.mailDynID == mCurShowDetailMail);
                if (FindGM != null)//GM邮件的处理
                {
                    // gmTemp is shared with GetAll, so it is cleared before reuse.
                    gmTemp.Clear();

                    for (int i = 0; i < FindGM.GoodsList.Count; ++i)
                    {
                        if (FindGM.GoodsList[i].count > 0)
                        {
                            PrizeDialog.PrizeItemInfo rel = new PrizeDialog.PrizeItemInfo();
                            if (FindGM.GoodsList[i].type == 1)
                            {
                                rel.mType = RewardLibrary.AnyItemType.WuJiang;
                                rel.mID = FindGM.GoodsList[i].name;
                            }
                            if (FindGM.GoodsList[i].type == 2)
                            {
                                rel.mType = RewardLibrary.AnyItemType.Goods;
                                rel.mID = FindGM.GoodsList[i].name;
                            }
                            if (FindGM.GoodsList[i].type == 3)
                            {
                                rel.mType = RewardLibrary.AnyItemType.DaiBi;
                                rel.mID = FindGM.GoodsList[i].name;
                            }
                            // 挂载实例 始终打开一个框
                            rel.mNum = FindGM.GoodsList[i].count;

                            gmTemp.Add(rel);
                        }
                    }
                    if (gmTemp.Count > 0)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(gmTemp, ClickSure, false, false, "");
                    }
                }
            }
            // Reset to 0 once the claim has been sent.
            mCurShowDetailMail = 0;
        }

        void OnBtnGetMailResClicked(GameObject go)
        {
            // The detail panel is hidden first. Which claim path runs depends on the kind of mail
            // found for mCurShowDetailMail.
            mMailDetail.SetActive(false);

            NetProto.CSysMail FindSys = SysMailList.Find(m => m.mailDynID == mCurShowDetailMail);

            // System mail goes straight to the claim whatever its handled flag. For handled mail,
            // GreyLingquBtn has already disabled the button.
            if (FindSys != null)//领取系统邮件
            {
               NoticeSeverHandleOneMail();
                return;
            }

            NetProto.CGMMail FindGm = GmMailList.Find(m => m.mailDynID == mCurShowDetailMail);
            //GM邮件未处理则领取
            if (FindGm != null && !FindGm.IsHandle)
            {
                NoticeSeverHandleOneMail();
                return;
            }

            // Personal ids are compared as long against the shifted id.
            NetProto.MsgPersonalMailInfo FindPer = PersonMailList.Find(m => (long)m.mail_guid == mCurShowDetailMail);
            if (FindPer != null && !FindPer.is_handle)//玩家邮件未处理则领取
            {
                NoticeSeverHandleOneMail();
            }
        }

        //  批量领取邮件
        void GetAll(GameObject obj)
        {
            // Claims every unhandled GM and system mail at once; personal mails are not part of
            // the batch claim.
            NetProto.CMailDynID DynID = new NetProto.CMailDynID();

            // Rewards from both mail kinds collect in the single gmTemp list, so one PrizeDialog
            // shows them all together.
            gmTemp.Clear();

            for (int j = 0; j < GmMailList.Count; ++j)
            {
                bool findAny = false;
                if (!GmMailList[j].IsHandle)//未领取
                {
                    // RMB becomes a currency reward whose id is MT_RedDiamond as a string, at ten
                    // diamonds per RMB; for example, RMB 2 adds 20.
                    if (GmMailList[j].RMB > 0)
                    {
                        PrizeDialog.PrizeItemInfo rmb = new PrizeDialog.PrizeItemInfo();
                        rmb.mType = RewardLibrary.AnyItemType.DaiBi;
                        rmb.mID = ((int)PublicEnum.MoneyType.MT_RedDiamond).ToString();
                        rmb.mNum = GmMailList[j].RMB * 10;
                        findAny = true;
                        gmTemp.Add(rmb);
                    }
                    for (int i = 0; i < GmMailList[j].GoodsList.Count; ++i)
                    {
                        if (GmMailList[j].GoodsList[i].count > 0)
                        {
                            PrizeDialog.PrizeItemInfo rel = new PrizeDialog.PrizeItemInfo();
                            if (GmMailList[j].GoodsList[i].type == 1)
                            {
                                rel.mType = RewardLibrary.AnyItemType.WuJiang;
                                rel.mID = GmMailList[j].GoodsList[i].name;
                            }
                            if (GmMailList[j].GoodsList[i].type == 2)
                            {
                                rel.mType = RewardLibrary.AnyItemType.Goods;
                                rel.mID = GmMailList[j].GoodsList[i].name;
                            }
                            if (GmMailList[j].GoodsList[i].type == 3)
                            {
                                rel.mType = RewardLibrary.AnyItemType.DaiBi;
                                rel.mID = GmMailList[j].GoodsList[i].name;
                            }
                            // 挂载实例 始终打开一个框
                            rel.mNum = GmMailList[j].GoodsList[i].count;
                            findAny = true;
                            gmTemp.Add(rel);

                        }
                    }

                }

                // Only mails that yielded at least one reward are reported as handled. An
                // unhandled mail with nothing to give stays unhandled.
                if (findAny)
                {
                    NetProto.CMailDynID DynGm = new NetProto.CMailDynID();
                    DynID.mailDynID = GmMailList[j].mailDynID;
                    DynGm.mailDynID = GmMailList[j].mailDynID;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynGm);
                }
            }



            for (int j = 0; j < SysMailList.Count; ++j)
            {
                bool findAny = false;
                if (!SysMailList[j].IsHandle)//未领取
                {
                    for (int i = 0; i < SysMailList[j].GoodsList.Count; ++i)
                    {
                        if (SysMailList[j].GoodsList[i].count > 0)
                        {
                            PrizeDialog.PrizeItemInfo rel = new PrizeDialog.PrizeItemInfo();
                            if (SysMailList[j].GoodsList[i].type == 1)
                            {
                                rel.mType = RewardLibrary.AnyItemType.WuJiang;
                                rel.mID = SysMailList[j].GoodsList[i].name;
                            }
                            if (SysMailList[j].GoodsList[i].type == 2)
                            {
                                rel.mType = RewardLibrary.AnyItemType.Goods;
                                rel.mID = SysMailList[j].GoodsList[i].name;
                            }
                            if (SysMailList[j].GoodsList[i].type == 3)
                            {
                                rel.mType = RewardLibrary.AnyItemType.DaiBi;
                                rel.mID = SysMailList[j].GoodsList[i].name;
                            }
                            // 挂载实例 始终打开一个框
                            rel.mNum = SysMailList[j].GoodsList[i].count;
                            findAny = true;
                            gmTemp.Add(rel);
                        }
                    }

                }

                if (findAny)
                {
                    NetProto.CMailDynID DynSys = new NetProto.CMailDynID();
                    DynID.mailDynID = SysMailList[j].mailDynID;
                    DynSys.mailDynID = SysMailList[j].mailDynID;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHandleOneMail, DynSys);
                }
            }


            // When there is nothing to claim, a short prompt event carrying string 100719 is
            // posted instead of opening the dialog.
            if (gmTemp.Count>0)
            {
                
              Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(gmTemp, ClickSure,false,false,"");
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                evt.AddParam("MSG", StrTable.getStr(100719));

                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            

        }

        /// <summary>
        /// 点背景关闭隔离界面
        /// </summary>
        /// <param name="go"></param>
        private void OnHideDetail(GameObject go)
        {
            // Closing the detail panel also rebuilds the whole mailbox through ClickSure, so reads
            // reported to the server appear in the refreshed list.
            mMailDetail.SetActive(false);
            ClickSure();

        }
        /// <summary>
        /// 确定领取之后的做法重新打开邮箱界面
        /// </summary>
        private void ClickSure()
        {
            // Close followed by Open on the registered MailSystem module destroys the window and
            // creates a new one. The new window sends a fresh mail request, and Open resets
            // mailCount.
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().Open();
        }

        /// <summary>
        /// Id of the mail in the detail panel, in the shifted id space; ShowMailDetail sets it.
        /// </summary>
        int mCurShowDetailMail;

        /// <summary>
        /// 灰掉领取按钮
        /// </summary>
        /// <param name="BtnTrans"></param>
        /// <param name="isGrey"></param>
        void GreyLingquBtn(Transform BtnTrans, bool isGrey)
        {
            // The black tint marks the button as unavailable. With both the UIButton and the
            // BoxCollider disabled, NGUI no longer delivers clicks to it.
            if (isGrey)
            {
                BtnTrans.GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
                BtnTrans.GetComponent<UIButton>().enabled = false;
                BtnTrans.GetComponent<BoxCollider>().enabled = false;//设置盒子碰撞器失效
            }
            else
            {
                // Restores the white tint and re-enables clicks, since the same button object is
                // reused for every mail shown.
                BtnTrans.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                BtnTrans.GetComponent<UIButton>().enabled = true;
                BtnTrans.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
