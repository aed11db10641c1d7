/*
 * Wraps one pooled overhead display that follows a FxDynamicModel on screen. In bar mode it is a
 * HeadInfo prefab panel with an hp slider, a delayed hp slider, name labels, icons, a buff slider
 * with tick lines and a break progress bar; in ball mode it is a BallHead panel with an hp sprite.
 * The pool calls bindGameModel, sets Used and shows the panel, then Update advances the delayed
 * bar, the buff bar and the break bar each frame. AddBuffState fills the buff bar, and the
 * overload taking Isend also stores Types, Cur and Current for Update to keep animating. Retrieve
 * undoes per-user changes before the entry goes back to the pool.
 */
using System;
using UnityEngine;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    public class PreHeadInfo
    {

        /// <summary>
        /// Set by bindGameModel and read by Update and ChangeHeadType. Retrieve does not clear it,
        /// so it still points at the last followed model.
        /// </summary>
        FxDynamicModel followModel;

        //头顶血量条
        UIPanel _headBarPan;
        GameObject _headBarPanel;
        GameObject _headBallPanel;
        public UIWidget _ClickWidget;
        /// <summary>
        /// Captured when the bar parts are bound, so Retrieve can undo any recolouring of the hp
        /// foreground.
        /// </summary>
        Color _headHpSilderOldColor;
        UISlider _headHpSilder;
        UISprite _headBallHp;
        UILabel _headName;
        UILabel _UnionName;
        /// <summary>
        /// Trails the hp slider downward at fSpeed per second in Update, but jumps straight up when
        /// hp rises.
        /// </summary>
        public UISlider _headDelayHpSilder;
        float _headheight;
        /// <summary>
        /// Pool ownership flag: true between GetHeadInfoInstant and Retrieve.
        /// </summary>
        bool used;
        /// <summary>
        /// Defaults to zero; while it is zero, the delayed slider never drops toward a lower hp
        /// value.
        /// </summary>
        public float fSpeed;

        //头顶人物头像
        public UISprite _headIcon;
        UISprite _headIconDi;
        public UISprite _jobIcon;
        GameObject _particle;
        /// <summary>
        /// These child paths are relative to the bar panel and must match the prefab hierarchy, or
        /// lookups return null and binding throws.
        /// </summary>
        string mHeadBarSliderName = "Slider";
        string mHeadBarDelayName = "SliderDelay";
        string mHeadIconName = "Slider/TouXiang";
        string mHeadIconDi = "Slider/TouXiang/DiKuang";
        public UISlider _BuffSlider;
        Transform _BuffLine;
        UISprite _BuffForeground;

        public bool IsEnd { get { return isend; } set { isend = value; } }
        /// <summary>
        /// True means the buff bar has no running animation. The first AddBuffState overload only
        /// acts while it is true.
        /// </summary>
        bool isend = true;


        string mClickWidget = "ClickWidget";
        string mJobIconName = "Slider/Job";
        string mMainTiShi = "Slider/Main";

        //目标类型
        private EHeadType mHeadType;
        public FxDynamicModel FollowModel { get { return followModel; } set { followModel = value; } }
        public GameObject HeadBarPanel { get { return _headBarPanel; } set { _headBarPanel = value; } }
        /// <summary>
        /// Needs a bar panel; the HEAD_BALL constructor path leaves HeadBarPanel null.
        /// </summary>
        public void SetHeadBarPanelFakeActive(bool enable)
        {
            mIsActive = enable;
            HeadBarPanel.SetActive(enable);
        }
        public UISlider HeadHpSilder { get { return _headHpSilder; } set { _headHpSilder = value; } }
        public UILabel HeadName { get { return _headName; } set { _headName = value; } }
        public UILabel UnionName { get { return _UnionName; } set { _UnionName = value; } }
        public UISprite HeadIcon { get { return _headIcon; } set { _headIcon = value; } }
        public UISprite HeadIconDi { get { return _headIconDi; } set { _headIconDi = value; } }

        public bool Used { get { return used; } set { used = value; } }
        public UISprite HeadBallHp { get { return _headBallHp; } }
        public GameObject headBallPanel { get { return _headBallPanel; } }
        public EHeadType HeadType { get { return mHeadType; } }
        UISlider _BreakProgressBar;
        string mHeadBarBuffSliderName = "BuffSlider";
        string mBuffForegroundName = "Foreground";
        string mHeadBarBreakSliderName = "BreakSlider";

        public bool mHeadIconIsMy = true;
        /// <summary>
        /// Marks that SetLayer moved the panel, so Retrieve puts it back on the NGUI_3D layer.
        /// </summary>
        bool setLayered = false;

        /// <summary>
        /// Mirrors the last value passed to SetHeadBarPanelFakeActive.
        /// </summary>
        public bool mIsActive = true;


        /// <summary>
        /// The pool manager's root must already exist. A HEAD_BALL build gets its panel from
        /// ChangeHeadType, which does not bind anything because followModel is still null.
        /// </summary>
        public PreHeadInfo(EHeadType type = EHeadType.HEAD_BAR)
        {
            mHeadType = type;
            //理论上只有血条
            if (type == EHeadType.HEAD_BAR)
            {
                GameObject prefab = ResourceManager.LoadPrefabCareLocal("HeadInfo");
                _headBarPanel = GameObject.Instantiate(prefab) as GameObject;
                _headBarPanel.transform.parent = HeadInfoPoolManager.GetSingleton().HeadInfoPoolRoot.transform;
                BindHeadBarParts();
                SetHeadBarPanelFakeActive(false);
                // Setting transform.parent keeps the world scale, so the local scale is reset to
                // one after reparenting.
                _headBarPanel.transform.localScale = Vector3.one;

                _headBallHp = null;
                _headBallPanel = null;
            }
            //理论上只有血球    
            else if (type == EHeadType.HEAD_BALL)
            {
                ChangeHeadType(type);

                _headBarPanel = null;
                _headHpSilder = null;
                _ClickWidget = null;
            }
            used = false;
        }

        // The bar's parts, looked up in a new bar panel (the constructor's, and ChangeHeadType's).
        void BindHeadBarParts()
        {
            _headBarPan = _headBarPanel.GetComponent<UIPanel>();
            _ClickWidget = _headBarPanel.transform.FindChild(mClickWidget).GetComponent<UIWidget>();
            _headHpSilder = _headBarPanel.transform.FindChild(mHeadBarSliderName).GetComponent<UISlider>();
            // Stored here so Retrieve can restore the prefab's foreground colour.
            _headHpSilderOldColor = _headHpSilder.foregroundWidget.color;
            _headDelayHpSilder = _headBarPanel.transform.FindChild(mHeadBarDelayName).GetComponent<UISlider>();
            _headName = _headBarPanel.transform.FindChild("Name").gameObject.GetComponent<UILabel>();
            _UnionName = _headBarPanel.transform.FindChild("UnionName").gameObject.GetComponent<UILabel>();
            _headIcon = _headBarPanel.transform.FindChild(mHeadIconName).gameObject.GetComponent<UISprite>();
            _headIconDi = _headBarPanel.transform.FindChild(mHeadIconDi).gameObject.GetComponent<UISprite>();
            _headIcon.gameObject.SetActive(false);
            _jobIcon = _headBarPanel.transform.FindChild(mJobIconName).gameObject.GetComponent<UISprite>();
            // The buff and break sliders are children of the hp slider, not of the panel root.
            _BuffSlider = _headHpSilder.transform.FindChild(mHeadBarBuffSliderName).GetComponent<UISlider>();
            _BuffLine = _BuffSlider.transform.FindChild("Background").FindChild("Line").transform;
            _BuffForeground = _BuffSlider.transform.FindChild(mBuffForegroundName).GetComponent<UISprite>();
            _BuffSlider.transform.gameObject.SetActive(false);
            _BreakProgressBar = _headHpSilder.transform.FindChild(mHeadBarBreakSliderName).GetComponent<UISlider>();
            _BreakProgressBar.transform.gameObject.SetActive(false);
        }

        public void bindGameModel(FxDynamicModel model)
        {
            followModel = model;
            // The model's GameObject must have a CharacterController; its height sets the anchor
            // above the feet.
            _headheight = model.mGameObject.GetComponent<CharacterController>().height;
            Transform followItem = model.mGameObject.transform;
            Vector3 vPosition = Vector3.zero;
            if (mHeadType == EHeadType.HEAD_BAR)
            {
                // Both head types use the same offset, for example feet at y 2 with height 1.8
                // gives an anchor at y 4.3.
                vPosition = new Vector3(followItem.position.x, followItem.position.y + _headheight + 0.5f, followItem.position.z);
            }
            else if (mHeadType == EHeadType.HEAD_BALL)
            {
                vPosition = new Vector3(followItem.position.x, followItem.position.y + _headheight + 0.5f, followItem.position.z);
            }
            // Ratios that map camera pixels into the UI's active size, applied to x and y after
            // projection.
            float fx = UIManager.GetSingleton().activeWidth / CameraManager.GetSingleton().Camera.pixelWidth;
            float fy = UIManager.GetSingleton().activeHeight / CameraManager.GetSingleton().Camera.pixelHeight;
            // Returns pixel x and y, plus a z holding the distance from the camera; z is left
            // unscaled.
            vPosition = CameraManager.GetSingleton().Camera.WorldToScreenPoint(vPosition);
            vPosition.x *= fx;
            vPosition.y *= fy;
            // This writes to the panel that matches the current head type.
            if (mHeadType == EHeadType.HEAD_BALL)
                _headBallPanel.transform.position = vPosition;
            else
                _headBarPanel.transform.position = vPosition;

        }

        public void Retrieve()
        {

            if (null != _headBarPanel)
            {

                // Undoes per-user changes so the next borrower starts with full hp, matching
                // delay, no names and a hidden icon.
                _headHpSilder.foregroundWidget.color = _headHpSilderOldColor;

                _headHpSilder.value = 1f;
                _headDelayHpSilder.value = 1f;
                _headIcon.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                // This fixed position and the unit scale above undo SetHeadIcon's 0.7 shrink and
                // +10 x shift.
                _headIcon.gameObject.transform.localPosition = new Vector3(-71.5f, 0.4285723f, 0f);
                _headName.text = "";
                _UnionName.text = "";
                SetHeadBarPanelFakeActive(false);
                _headBarPanel.transform.localScale = Vector3.one;

                _headIcon.gameObject.SetActive(false);
                _jobIcon.atlas = null;
                _BuffSlider.value = 0;
                _BuffLine.transform.gameObject.SetActive(false);
                _BuffSlider.gameObject.SetActive(false);
                if (_particle != null)
                {
                    // Any particle made by ShowParticle goes back to its pool before the entry is
                    // reused.
                    ParticlePoolManager.GetSingleton().RetrieveInstant(_particle, false);
                    _particle = null;
                }
                if (_headBarPanel.transform.FindChild(mMainTiShi).gameObject.activeSelf)
                    _headBarPanel.transform.FindChild(mMainTiShi).gameObject.SetActive(false);
                if (setLayered)
                {
                    // Restores the layer that SetLayer changed.
                    NGUITools.SetLayer(_headBarPanel, UnityEngine.LayerMask.NameToLayer("NGUI_3D"));
                    setLayered = false;
                }
            }
            // The ball panel is hidden but kept, so a later ChangeHeadType to HEAD_BALL reuses it.
            if (_headBallPanel)
            {
                _headBallPanel.SetActive(false);
            }

            // Every returned entry starts again as a bar, and setting isend stops any buff
            // animation in Update.
            mHeadType = EHeadType.HEAD_BAR;
            isend = true;
            used = false;
        }

        public void Update(float fDeltaTime)
        {
            // Only an in-use bar animates; ball entries and free entries are skipped.
            if (mHeadType == EHeadType.HEAD_BAR && used == true)
            {



                // Example: hp 0.4, delay 0.8, fSpeed 2 and a 0.1 s frame give delay 0.6. The next
                // frame would go to 0.4 and is clamped there rather than undershooting.
                if (_headDelayHpSilder.value > _headHpSilder.value)
                {
                    // Unscaled time keeps the bar moving while Time.timeScale is zero.
                    _headDelayHpSilder.value -= Time.unscaledDeltaTime * fSpeed;
                    if (_headDelayHpSilder.value < _headHpSilder.value)
                    {
                        _headDelayHpSilder.value = _headHpSilder.value;
                    }
                }
                else if (_headDelayHpSilder.value < _headHpSilder.value)
                {
                    _headDelayHpSilder.value = _headHpSilder.value;
                }

                if (!IsEnd)
                {
                    // Type 3 drains linearly over Current seconds; for example, Current 5 empties
                    // a full bar in 5 s. Other types recompute Cur/Current, which stays constant
                    // until the next AddBuffState call.
                    if (Types == 3)
                    {
                        _BuffSlider.value -= Time.unscaledDeltaTime * (1 / Current);
                        if (_BuffSlider.value <= 0)
                        {
                            _BuffSlider.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _BuffSlider.value = Cur / Current;
                        if (_BuffSlider.value <= 0)
                        {
                            _BuffSlider.gameObject.SetActive(false);
                        }
                    }
                }
                if (followModel != null)
                {
                    Player player = followModel.mUnit as Player;
                    //已经开始吟唱
                    if (player != null)
                    {
                        // The break bar shows only while progress is strictly between 0 and 1.
                        if (player.mfProgressForBreak > 0 && player.mfProgressForBreak < 1)
                        {
                            // In ERT_FB regions, or when UseYaoGan is set, the break bar stays
                            // hidden.
                            if (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_FB || Region.UseYaoGan)
                            {
                                _BreakProgressBar.gameObject.SetActive(false);
                                return;
                            }
                            else
                            {
                                _BreakProgressBar.gameObject.SetActive(true);
                                _BreakProgressBar.value = player.mfProgressForBreak;
                            }
                        }
                        else
                        {
                            _BreakProgressBar.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        _BreakProgressBar.gameObject.SetActive(false);
                    }
                }
                else
                {
                    _BreakProgressBar.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// isMy picks the frame sprite. The 0.7 scale and the +10 x shift apply to the current
        /// transform, so two calls give 0.49 and +20 until Retrieve resets them.
        /// </summary>
        public void SetHeadIcon(string atlasName, string spriteName, bool isMy = true)
        {
            if (mHeadType == EHeadType.HEAD_BAR)
            {
                mHeadIconIsMy = isMy;
                if (isMy)
                {
                    _headIcon.gameObject.SetActive(true);
                    CommonUtils.SetIcon(_headIconDi, "HeadInfo_altas", "JJC_touxiangkuang");
                    CommonUtils.SetIcon(_headIcon, atlasName, spriteName);

                    var resid = PlayState.regionResId;

                    Region.getRegionType(resid);
                    // Your own icon is shrunk and shifted only outside JJC-like modes; another
                    // player's icon is always shrunk and shifted.
                    if (!GameManager.GetSingleton().IsJJCLike())
                    {
                        _headIcon.gameObject.transform.localScale = new Vector3(_headIcon.gameObject.transform.localScale.x * 0.7f, _headIcon.gameObject.transform.localScale.y * 0.7f, _headIcon.gameObject.transform.localScale.z * 0.7f);
                        _headIcon.gameObject.transform.localPosition = new Vector3(_headIcon.gameObject.transform.localPosition.x + 10, _headIcon.gameObject.transform.localPosition.y, _headIcon.gameObject.transform.localPosition.z);
                    }
                }
                else
                {
                    _headIcon.gameObject.SetActive(true);
                    CommonUtils.SetIcon(_headIconDi, "HeadInfo_altas", "JJC_touxiangkuang2");
                    CommonUtils.SetIcon(_headIcon, atlasName, spriteName);
                    _headIcon.gameObject.transform.localScale = new Vector3(_headIcon.gameObject.transform.localScale.x * 0.7f, _headIcon.gameObject.transform.localScale.y * 0.7f, _headIcon.gameObject.transform.localScale.z * 0.7f);
                    _headIcon.gameObject.transform.localPosition = new Vector3(_headIcon.gameObject.transform.localPosition.x + 10, _headIcon.gameObject.transform.localPosition.y, _headIcon.gameObject.transform.localPosition.z);
                }
            }
        }

        /// <summary>
        /// Does nothing for ball heads, which have no icon.
        /// </summary>
        public void SetHeadIconEnable(bool enable)
        {
            if (mHeadType == EHeadType.HEAD_BAR)
            {
                _headIcon.gameObject.SetActive(enable);
            }
        }
        // 设置武将职业图标
        public void ShowJobIcon(PublicEnum.HeroJob job)
        {
            //武将职业
            String[] jobIcon = PublicIconPropertyCfg.GetSingleton().GetWuJiangJobIcon(job);
            // The returned array holds the atlas name at index 0 and the sprite name at index 1.
            CommonUtils.SetIcon(_jobIcon, jobIcon[0], jobIcon[1]);
            CommonUtils.AdjustSizeByResoruce(_jobIcon, 0, _jobIcon.height);
        }

        /// <summary>
        /// Looks up the child on each call; Retrieve hides it again.
        /// </summary>
        public void ShowMainCommanderIcon(bool show)
        {
            if (mHeadType == EHeadType.HEAD_BAR)
            {
                //主将提示
                _headBarPanel.transform.FindChild(mMainTiShi).gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Acts only in JJC-like modes and keeps at most one particle, parented under the head
        /// icon. Hiding it returns the particle to its pool.
        /// </summary>
        public void ShowParticle(bool show)
        {

            var resid = PlayState.regionResId;
            Region.getRegionType(resid);
            if (GameManager.GetSingleton().IsJJCLike())
            {
                if (show)
                {
                    if (_particle == null)
                    {
                        _particle = ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_juesedazhao_002", false, 0, false).ParticleGO;
                        CommonUtils.AddChild(_headIcon.gameObject, _particle);
                    }
                }
                else
                {
                    if (_particle != null)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(_particle, false);
                        _particle = null;
                    }
                }
            }
        }

        /// <summary>
        /// Releases any particle first, detaching it from the icon before it goes back to its pool.
        /// Each panel type is built lazily, once, and kept for reuse. The last step rebinds the
        /// followed model so the panel for the new type is moved to the head position.
        /// </summary>
        public void ChangeHeadType(EHeadType type)
        {

            if ( _particle != null)
            {
                _particle.transform.parent = null;
                ParticlePoolManager.GetSingleton().RetrieveInstant(_particle, false);
                _particle = null;
            }

           


            mHeadType = type;
            if (type == EHeadType.HEAD_BALL)
            {
                if (null == _headBallPanel)
                {
                    GameObject prefab = ResourceManager.LoadPrefabCareLocal("BallHead");
                    _headBallPanel = GameObject.Instantiate(prefab) as GameObject;
                    _headBallPanel.transform.parent = HeadInfoPoolManager.GetSingleton().HeadInfoPoolRoot.transform;
                    _headBallPanel.transform.localScale = Vector3.one;
                    //创建血条
                    _headBallHp = _headBallPanel.transform.FindChild("Hp").gameObject.GetComponent<UISprite>();
                }
                //实体挂载时会是active，这里以防指针归还时还没挂载就先SetActive false了
                _headBallPanel.SetActive(false);
            }
            else if (type == EHeadType.HEAD_BAR)
            {
                if (null == _headBarPanel)
                {
                    GameObject prefab = ResourceManager.LoadPrefabCareLocal("HeadInfo");
                    _headBarPanel = GameObject.Instantiate(prefab) as GameObject;
                    _headBarPanel.transform.parent = HeadInfoPoolManager.GetSingleton().HeadInfoPoolRoot.transform;
                    _headBarPanel.transform.localScale = Vector3.one;

                    // A bar panel built here gets the same part lookups as one built in the
                    // constructor.
                    BindHeadBarParts();
                }
            }

            if (followModel != null)
            {
                bindGameModel(followModel);
            }
        }

        //编辑器里有改变，设置预制属性时，需要一起改代码
        public void AddBuffState(int type, float dur, float current, float buffCurTime)
        {
            // Ignored while an animated buff is running. This overload does not store Types, Cur
            // or Current, so Update's animation state is unchanged.
            if (!IsEnd) { return; }
            switch (type)
            {
                case 0:
                    _BuffSlider.value = 0;
                    _BuffSlider.transform.gameObject.SetActive(false);
                    break;
                case 1:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(true);
                    for (int i = 0; i < 11; i++)
                    {
                        if (i < (dur > current ? dur : current))
                        {
                            _BuffLine.transform.FindChild((i + 1).ToString()).transform.gameObject.SetActive(true);
                            _BuffLine.FindChild((i + 1).ToString()).transform.localPosition = new Vector3(-43 + 86 / (float)(dur > current ? dur : current) * (i + 1), 0, 0);
                        }
                        else
                        {
                            _BuffLine.transform.FindChild((i + 1).ToString()).transform.gameObject.SetActive(false);
                        }
                    }
                    // Fill is dur over current, for example 3 over 4 gives 0.75. A fill at or
                    // below zero hides the bar.
                    _BuffSlider.value = dur / current;
                    if (dur / current <= 0)
                    {

                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(false);
                    _BuffSlider.value = dur / current;
                    if (dur / current <= 0)
                    {
                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(false);
                    // Fill is (current - dur) / buffCurTime, clamped to the range 0 to 1. For
                    // example, current 10, dur 4 and buffCurTime 12 give 0.5; dur above current
                    // gives 0 and hides the bar.
                    _BuffSlider.value = ((current - dur) < 0 ? 0 : (current - dur) / buffCurTime) > 1 ? 1 : ((current - dur) < 0 ? 0 : (current - dur) / buffCurTime);
                    if (_BuffSlider.value <= 0)
                    {
                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Set by the Isend overload of AddBuffState and read by Update while IsEnd is false: Types
        /// picks the mode, Cur is the dur value and Current is the current value.
        /// </summary>
        float Current;
        float Cur;
        float detaltime;
        int Types;
        /// <summary>
        /// Always applies and sets isend. Passing false makes Update keep driving the buff bar from
        /// Types, Cur and Current. Here the tick count is current alone, not the larger of dur and
        /// current.
        /// </summary>
        public void AddBuffState(bool Isend, int type, float dur, float current, float buffCurTime)
        {
            isend = Isend;
            Types = type;
            Cur = dur;
            Current = current;
            switch (type)
            {
                case 0:
                    _BuffSlider.value = 0;
                    _BuffSlider.transform.gameObject.SetActive(false);
                    break;
                case 1:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(true);
                    for (int i = 0; i < 11; i++)
                    {
                        if (i < current)
                        {
                            _BuffLine.transform.FindChild((i + 1).ToString()).transform.gameObject.SetActive(true);
                            _BuffLine.FindChild((i + 1).ToString()).transform.localPosition = new Vector3(-43 + 86 / (float)current * (i + 1), 0, 0);
                        }
                        else
                        {
                            _BuffLine.transform.FindChild((i + 1).ToString()).transform.gameObject.SetActive(false);
                        }
                    }
                    _BuffSlider.value = dur / current;
                    if (dur / current <= 0)
                    {

                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(false);
                    _BuffSlider.value = dur / current;
                    if (dur / current <= 0)
                    {
                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    _BuffSlider.transform.gameObject.SetActive(true);
                    _BuffLine.gameObject.SetActive(false);
                    // Example: current 5 and dur 2 give 0.6. Update then drains 0.2 per second, so
                    // the bar reaches zero and hides after 3 s.
                    _BuffSlider.value = (current - dur) / current < 0 ? 0 : (current - dur) / current;
                    if (_BuffSlider.value <= 0)
                    {
                        _BuffSlider.transform.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Bar heads only. NGUITools.SetLayer applies the layer to the whole panel hierarchy, and
        /// the flag tells Retrieve to restore it.
        /// </summary>
        public void SetLayer(int layer)
        {
            if (mHeadType == EHeadType.HEAD_BAR)
            {
                NGUITools.SetLayer(_headBarPanel, layer);
                setLayered = true;
            }
        }
    }
}
