/*
 * Turns the first touch, or the left mouse button, into scene pick events and turns the joystick
 * axis into move or stop commands, all sent through the EventManager singleton. Init registers for
 * the battle-finish event and reads the joystick mode from user config. InitTouchInput creates the
 * EasyTouch object and hooks the joystick callbacks. Every pick branch in the per-frame Update
 * needs mJoyStick, so no pick events fire until InitTouchInput has run. Region.UseYaoGan picks
 * between ground-point picking and unit picking, and in both a press is a tap or a hold depending
 * on mClickThreshold. AutoEnableEasyTouch, SetEasyTouchEnable and EnableJoyStickMode show or hide
 * the EasyTouch object based on the open UI count, the joystick mode and the mEasyTouchEnable
 * switch.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class InputManager : Singleton<InputManager>
    {
        // 方向向量
        public Vector3 mMoveDir;
        /// <summary>
        /// Instance of the "EasyTouch" prefab made by InitTouchInput and kept across scene loads;
        /// while it is null, AutoEnableEasyTouch and EnableJoyStickMode return without doing
        /// anything.
        /// </summary>
        public GameObject mEasyTouch;
        /// <summary>
        /// Child "MoveJoystick" of mEasyTouch and its EasyJoystick component; both stay null until
        /// InitTouchInput runs.
        /// </summary>
        public GameObject mJoyStickGO = null;
        public EasyJoystick mJoyStick = null;
        // 触屏输入开关(摇杆开关并不影响)
        public bool mEasyTouchEnable = true;
        // 人物是否idle状态
        public bool mIdleFlag = true;

        /// <summary>
        /// Set in InitTouchInput only so that slot 0 of its nGUICameras can be pointed at the UI 2D
        /// camera.
        /// </summary>
        EasyTouch mEasyTouchScript = null;
        /// <summary>
        /// Created in Init and bound to OnEvent, which reacts to the battle-finish event.
        /// </summary>
        private EventReceiver eventReciver;

        // 点击阈值
        private float mClickThreshold = 0.5f;

        /// <summary>
        /// Value of Time.realtimeSinceStartup when the press began. A press at 10.0 s with the 0.5
        /// s threshold is still a tap at 10.4 s and counts as a hold from 10.5 s on.
        /// </summary>
        private float mTouchBeginTime = 0;
        /// <summary>
        /// Used only in point-pick mode: set when a press is handled and cleared on release, so
        /// hold events fire only after a press this class has seen.
        /// </summary>
        private bool mTouchBeginFlag = false;
        // 事件封装
        public bool bBlockPickPos = false;

	    // 摇杆,点击区分
	    private bool bJoyStickMode = true;
        /// <summary>
        /// Read-only view of the mode loaded in Init and changed by EnableJoyStickMode; when it is
        /// false, AutoEnableEasyTouch and EnableJoyStickMode hide EasyTouch.
        /// </summary>
        public bool JoyStickMode
        {
            get
            {
                return bJoyStickMode;
            }
        }
        // 摇杆或者按键是否激活
        public bool mJoyStickActive = true;

        // UI检测打开个数，暂用于输入检测
        private int mUiCount = 0;

        public int mUserData = -1;

        public InputManager()
        {
        }

        /// <summary>
        /// Must run before any battle-finish event is expected; the joystick mode comes from the
        /// saved user config, not from the field's default of true.
        /// </summary>
        public void Init()
        {
			eventReciver = new EventReceiver(OnEvent);

			eventReciver.RegisterEvent(EEventName.EN_Battle_Finsh);
			bJoyStickMode = Singleton<UserCfgManager>.GetSingleton().IsJoyStickMode();
        }

        /// <summary>
        /// The null check makes repeat calls do nothing. This matters because the joystick events
        /// are static, and a second subscription would call each handler twice.
        /// </summary>
        public void InitTouchInput()
        {
            if (mEasyTouch == null)
            {
                GameObject joyStickPrefab = ResourceManager.LoadPrefabCareLocal("EasyTouch");
                mEasyTouch = GameObject.Instantiate(joyStickPrefab) as GameObject;
                GameObject.DontDestroyOnLoad(mEasyTouch);

                mEasyTouchScript = mEasyTouch.GetComponent<EasyTouch>();
                //mEasyTouchScript.nGUICameras仅允许有一个元素，之前多个元素会导致错误
                mEasyTouchScript.nGUICameras[0] = Singleton<UIManager>.GetSingleton()._2DCamera;

				mJoyStickGO = mEasyTouch.transform.Find("MoveJoystick").gameObject;
                mJoyStick = mJoyStickGO.GetComponent<EasyJoystick>();
                // The joystick's inLoadingUI and moveJoystickCenter flags are set on creation
                // before any event handlers are hooked.
                mJoyStick.inLoadingUI = true;
                mJoyStick.moveJoystickCenter = false;

                // On an emulator the stick is flagged with IsEmulatorDevice, and its centre stays
                // fixed as in the normal path.
                if (AndroidConnector.IsEmulatorDevice())
                {
                    mJoyStick.moveJoystickCenter = false;
                    mJoyStick.IsEmulatorDevice = true;
                }

                // These are static EasyJoystick events, so the subscriptions belong to the class
                // rather than to the mEasyTouch instance.
                EasyJoystick.On_JoystickTouchStart += OnJoystickTouchStartHandler;
                EasyJoystick.On_JoystickMoveStart += OnJoystickMoveStartHandler;
                EasyJoystick.On_JoystickMove += OnJoystickMoveHandler;
                EasyJoystick.On_JoystickTouchUp += OnJoystickTouchUpHandler;
            }
        }

        // 输入查询接口

        public void Update(float fDeltaTime)
        {
            // 处理输入事件
			if (Input.touchCount > 0 
			    && mJoyStick != null 
			    && !IsInputOverUI 
				&& !MovieManager.mIsPlaing
				&& UIModulesState.open != NewUIModulesManager.GetSingleton().GetUIModules<InteractChatSystem>().State)
            {
				// The touch path is reached only with at least one touch, an initialised joystick,
				// the touch not over UI (IsInputOverUI raycast), no movie playing and the interact
				// chat not open. Otherwise control falls to the mouse and Escape branch. UseYaoGan
				// false means ground-point picking and true means unit picking.
				if (!Region.UseYaoGan)
				{
					// A press starts timing and casts from the scene camera against GroundColl and
					// Pick, up to the camera's far-minus-near distance. A hit is posted as
					// EN_PICK_SCENE_POS with IsHoldOn false, using PostEvent, while the mouse path
					// sends the same event with SendEvent.
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						mTouchBeginFlag = true;
						mTouchBeginTime = Time.realtimeSinceStartup;
						Vector3 mousePos = Input.GetTouch(0).position;
						Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
						Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
						// 场景里障碍物很近, 只检测GroundLayer会有丢点击情况
						int mask = LayerMask.GetMask("GroundColl", "Pick");
						// 检测范围
						float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
						RaycastHit hitInfo;
						if (Physics.Raycast(ray, out hitInfo, dist, mask))
						{
							// 开始 - begain
							Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS);
							// A hit on the Pick layer reports the collider's parent object, so
							// Pick colliders must sit under a parent transform. Any other hit,
							// such as ground, reports the collider's own object.
							evt.AddParam("GameObject", hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Pick") ? hitInfo.collider.gameObject.transform.parent.gameObject : hitInfo.collider.gameObject);
							evt.AddParam("Destination", hitInfo.point);
							evt.AddParam("IsHoldOn", false);
							Singleton<EventManager>.GetSingleton().PostEvent(evt);
						}
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// Clearing the flag on release stops the hold branch below from firing
						// again until the next press.
						mTouchBeginFlag = false;
					}
					else
					{
						// Once the press has lasted at least mClickThreshold, every frame with the
						// finger stationary or moving recasts and posts EN_PICK_SCENE_POS with
						// IsHoldOn true. For example, a press at 10.0 s fires every frame from
						// 10.5 s until release.
						if (mTouchBeginFlag &&
							(Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved) &&
							(mTouchBeginTime + mClickThreshold <= Time.realtimeSinceStartup)
						)
						{
							Vector3 mousePos = Input.GetTouch(0).position;
							Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
							Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
							// 场景里障碍物很近, 只检测GroundLayer会有丢点击情况
							int mask = LayerMask.GetMask("GroundColl", "Pick");
							// 检测范围
							float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
							RaycastHit hitInfo;
							if (Physics.Raycast(ray, out hitInfo, dist, mask))
							{
								// 按住 - 保持
								Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS);
								evt.AddParam("GameObject", hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Pick") ? hitInfo.collider.gameObject.transform.parent.gameObject : hitInfo.collider.gameObject);
								evt.AddParam("Destination", hitInfo.point);
								evt.AddParam("IsHoldOn", true);
								Singleton<EventManager>.GetSingleton().PostEvent(evt);
							}
						}
					}
				}
				else
				{
					// Unit mode sends EN_PICK_BEGIN at once with the raw touch position, without
					// ModifyScreenPosition. Here touchCount is always above zero, so the ternary
					// always takes the touch.
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						mTouchBeginTime = Time.realtimeSinceStartup;
						Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_BEGIN);
						evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
						Singleton<EventManager>.GetSingleton().SendEvent(evt);
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// Only a release within mClickThreshold of the press counts as a tap. For
						// example, a press at 10.0 s picks on release at 10.3 s but not at 10.6 s.
						// The cast uses Pick and UnCollideRoleAndRole, and the unit is read from a
						// GameObjectHolder on the hit collider's parent.
						if (mTouchBeginTime + mClickThreshold > Time.realtimeSinceStartup)
						{
							Vector3 mousePos = Input.GetTouch(0).position;
							Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
							Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
							int mask = LayerMask.GetMask("Pick", "UnCollideRoleAndRole");
							// 检测范围
							float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
							RaycastHit hitInfo;
							if (Physics.Raycast(ray, out hitInfo, dist, mask))
							{
								GameObjectHolder holder = hitInfo.collider.gameObject.transform.parent.gameObject.GetComponent<GameObjectHolder>();
								// An event is sent only when the holder, its model and the model's
								// mUnit all exist; hits on anything else are ignored silently.
								if (holder != null && holder.model != null && holder.model.mUnit != null)
								{
									Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_UNIT);
									evt.AddParam("Unit", holder.model.mUnit);
									evt.AddParam("model", holder.model);
									evt.AddParam("IsHoldOn", false);
									evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
									Singleton<EventManager>.GetSingleton().SendEvent(evt);
								}
							}
						}
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						// Unit mode has no begin flag, so holds are timed only from
						// mTouchBeginTime. After the threshold, every stationary or moving frame
						// sends EN_PICK_SCENE_UNIT with IsHoldOn true.
						if (mTouchBeginTime + mClickThreshold <= Time.realtimeSinceStartup)
						{
							Vector3 mousePos = Input.GetTouch(0).position;
							Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
							Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
							int mask = LayerMask.GetMask("Pick", "UnCollideRoleAndRole");
							// 检测范围
							float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
							RaycastHit hitInfo;
							if (Physics.Raycast(ray, out hitInfo, dist, mask))
							{
								GameObjectHolder holder = hitInfo.collider.gameObject.transform.parent.gameObject.GetComponent<GameObjectHolder>();
								if (holder != null && holder.model != null && holder.model.mUnit != null)
								{
									Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_UNIT);
									evt.AddParam("Unit", holder.model.mUnit);
									evt.AddParam("model", holder.model);
									evt.AddParam("IsHoldOn", true);
									evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
									Singleton<EventManager>.GetSingleton().SendEvent(evt);
								}
							}
						}
					}

				}
            }
            else
            {
                // Records whether the left mouse button took part this frame; Escape below is
                // handled only when it did not.
                bool bMouseHandled = false;
                // grab cursor
                if(Input.mousePresent && mJoyStick != null 
				    && !IsInputOverUI 
					&& !MovieManager.mIsPlaing
					&& UIModulesState.open != NewUIModulesManager.GetSingleton().GetUIModules<InteractChatSystem>().State)
                {
                    // Any left-button state (just pressed, just released or held) routes the frame
                    // through the mouse copy of the touch logic.
                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButton(0))
                    {
                        bMouseHandled = true;
						if (!Region.UseYaoGan)
						{
							// Same as the touch point-pick path, but driven by button down, up and
							// held instead of touch phases, and sent with SendEvent.
							if (Input.GetMouseButtonDown(0))
							{
								mTouchBeginFlag = true;
								mTouchBeginTime = Time.realtimeSinceStartup;
								Vector3 mousePos = Input.mousePosition;
								Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
								Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
								// 场景里障碍物很近, 只检测GroundLayer会有丢点击情况
								int mask = LayerMask.GetMask("GroundColl", "Pick");
								// 检测范围
								float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
								RaycastHit hitInfo;
								if (Physics.Raycast(ray, out hitInfo, dist, mask))
								{
									// 开始 - begain
									Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS);
									evt.AddParam("GameObject", hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Pick") ? hitInfo.collider.gameObject.transform.parent.gameObject : hitInfo.collider.gameObject);
									evt.AddParam("Destination", hitInfo.point);
									evt.AddParam("IsHoldOn", false);
									Singleton<EventManager>.GetSingleton().SendEvent(evt);
								}
							}
							else if (Input.GetMouseButtonUp(0))
							{
								mTouchBeginFlag = false;
							}
							else
							{
								// Hold repeat for the mouse: it fires each frame the button stays
								// down after mClickThreshold, as long as the press itself was
								// handled here.
								if (mTouchBeginFlag &&
									Input.GetMouseButton(0) &&
									(mTouchBeginTime + mClickThreshold <= Time.realtimeSinceStartup)
								)
								{
									Vector3 mousePos = Input.mousePosition;
									Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
									Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
									// 场景里障碍物很近, 只检测GroundLayer会有丢点击情况
									int mask = LayerMask.GetMask("GroundColl", "Pick");
									// 检测范围
									float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
									RaycastHit hitInfo;
									if (Physics.Raycast(ray, out hitInfo, dist, mask))
									{
										// 按住 - 保持
										Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS);
										evt.AddParam("GameObject", hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Pick") ? hitInfo.collider.gameObject.transform.parent.gameObject : hitInfo.collider.gameObject);
										evt.AddParam("Destination", hitInfo.point);
										evt.AddParam("IsHoldOn", true);
										Singleton<EventManager>.GetSingleton().SendEvent(evt);
									}
								}
							}
						}
						else
						{
							// Mouse unit mode. With no touches the Pos ternary falls back to
							// Input.mousePosition.
							if (Input.GetMouseButtonDown(0))
							{
								mTouchBeginTime = Time.realtimeSinceStartup;
								Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_BEGIN);
								evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
								Singleton<EventManager>.GetSingleton().SendEvent(evt);
							}
							else if (Input.GetMouseButtonUp(0))
							{
								// Mouse tap: a release within the threshold of the press raycasts
								// for a unit as the touch path does.
								if (mTouchBeginTime + mClickThreshold > Time.realtimeSinceStartup)
								{
									Vector3 mousePos = Input.mousePosition;
									Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
									Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
									int mask = LayerMask.GetMask("Pick", "UnCollideRoleAndRole");
									// 检测范围
									float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
									RaycastHit hitInfo;
									if (Physics.Raycast(ray, out hitInfo, dist, mask))
									{
										GameObjectHolder holder = hitInfo.collider.gameObject.transform.parent.gameObject.GetComponent<GameObjectHolder>();
										if (holder != null && holder.model != null && holder.model.mUnit != null)
										{
											Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_UNIT);
											evt.AddParam("Unit", holder.model.mUnit);
											evt.AddParam("model", holder.model);
											evt.AddParam("IsHoldOn", false);
											evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
											Singleton<EventManager>.GetSingleton().SendEvent(evt);
										}
									}
								}
							}
							else if (Input.GetMouseButton(0))
							{
								// Mouse hold on a unit: each frame after the threshold while the
								// button is down sends IsHoldOn true.
								if (mTouchBeginTime + mClickThreshold <= Time.realtimeSinceStartup)
								{
									Vector3 mousePos = Input.mousePosition;
									Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
									Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
									int mask = LayerMask.GetMask("Pick", "UnCollideRoleAndRole");
									// 检测范围
									float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
									RaycastHit hitInfo;
									if (Physics.Raycast(ray, out hitInfo, dist, mask))
									{
										GameObjectHolder holder = hitInfo.collider.gameObject.transform.parent.gameObject.GetComponent<GameObjectHolder>();
										if (holder != null && holder.model != null && holder.model.mUnit != null)
										{
											Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_UNIT);
											evt.AddParam("Unit", holder.model.mUnit);
											evt.AddParam("model", holder.model);
											evt.AddParam("IsHoldOn", true);
											evt.AddParam("Pos", Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y));
											Singleton<EventManager>.GetSingleton().SendEvent(evt);
										}
									}
								}
							}

						}

                    }
                }


                // Escape goes to the AndroidSdkConnector on the GameManager object; it is skipped
                // on frames where the left mouse button was in use.
                if (!bMouseHandled && Input.GetKeyDown(KeyCode.Escape))
                {
                    GameManager.GetSingleton().transform.GetComponent<AndroidSdkConnector>().OnEscape();
                }
            }

            // 速度控制
            float xmove = mJoyStick != null ? mJoyStick.JoystickAxis.x : 0;
            float zmove = mJoyStick != null ? mJoyStick.JoystickAxis.y : 0;
            // The joystick's vertical axis becomes world z, so the stick drives movement on the
            // ground plane.
            Vector3 newDir = new Vector3(xmove, 0.0f, zmove);
            // A non-zero axis with EasyTouch active sends EN_INPUT_MOVE_CMD every frame. Otherwise
            // a stop is posted once, when the direction changes. For example, going from (0.6, 0,
            // 0.8) to zero posts one stop, and the next frame matches mMoveDir so nothing more is
            // posted.
            if (newDir != Vector3.zero && mEasyTouch && mEasyTouch.activeSelf)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_MOVE_CMD);
                evt.AddParam("rightMove", xmove);
                evt.AddParam("forwardMove", zmove);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
                mMoveDir = newDir;
            }
            else
            {
                if (mMoveDir != newDir)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
                mMoveDir = newDir;
            }
        }

        /// <summary>
        /// Marks that a finger is on the stick until OnJoystickTouchUpHandler clears it.
        /// </summary>
        void OnJoystickTouchStartHandler(MovingJoystick move)
        {
            bBlockPickPos = true;
        }

        /// <summary>
        /// While the stick moves, the camera is told to stop taking touch events, so a drag steers
        /// the character rather than the camera.
        /// </summary>
        void OnJoystickMoveStartHandler(MovingJoystick move)
        {
            Singleton<CameraManager>.GetSingleton().ReceiveTouchEvent(false);
        }

        void OnJoystickMoveHandler(MovingJoystick move)
        {
            Singleton<CameraManager>.GetSingleton().ReceiveTouchEvent(false);
        }

        /// <summary>
        /// Lifting the finger gives touch control back to the camera and ends the joystick block.
        /// </summary>
        void OnJoystickTouchUpHandler(MovingJoystick move)
        {
            Singleton<CameraManager>.GetSingleton().ReceiveTouchEvent(true);
            bBlockPickPos = false;
        }
		
		/// <summary>
		/// UI界面个数改变，调用此函数关掉EasyTouch
		/// </summary>
		/// <param name="uiCount"></param>
		public void AutoEnableEasyTouch(int uiCount)
		{
		    // Ignored before InitTouchInput. If any UI is open or joystick mode is off, touch is
		    // disabled. For example, a count of 0 in joystick mode asks to enable it, and
		    // SetEasyTouchEnable still applies mEasyTouchEnable.
		    if (null == mEasyTouch)
		        return;

		    mUiCount = uiCount;
		    if (mUiCount > 0 || !bJoyStickMode)
		    {
		        SetEasyTouchEnable(false);
		    }
		    else
		    {
		        SetEasyTouchEnable(true);
		    }
		}
	
        public void SetEasyTouchEnable(bool enable)
        {
            // The master switch mEasyTouchEnable can only veto: passing true has no effect while
            // it is false. Nothing changes until the joystick exists.
            enable = enable && mEasyTouchEnable;
			if (mJoyStick != null)
			{
                mJoyStickActive = enable;
                if (!enable)
                    mJoyStick.Reset();
                EasyTouch.SetEnabled(enable);
                mEasyTouch.SetActive(enable);
			}
        }

		/// <summary>
		/// At battle finish touch input is turned off. The handler returns true for every event it
		/// receives.
		/// </summary>
		bool OnEvent(Event evt)
		{
			EEventName eventName = evt.GetName();

			if (eventName == EEventName.EN_Battle_Finsh) 
			{
				SetEasyTouchEnable(false);
			}
			return true;
		}


        // 是否触发在UI上
        public bool IsInputOverUICache
        {
            // Returns the result stored by the most recent IsInputOverUI read; the value is static
            // and shared by all callers.
            get { return IsInputUICache; }
        }
        /// <summary>
        /// Takes the first touch, or the mouse position while the left button is active. It
        /// raycasts through the UI 2D camera up to 20 units against the Pick layer and updates the
        /// cache and lastHit. A position of exactly (0, 0) is treated as no input and returns
        /// false.
        /// </summary>
        public static bool IsInputOverUI
        {
            get
            {
                Vector3 mousePos = Vector3.zero;
				if (Input.touchCount >= 1)
				{
                    mousePos = Input.touches[0].position;
				}
				else if (Input.mousePresent)
				{			
					if (Input.GetMouseButton(0) ||
						Input.GetMouseButtonDown(0) ||
						Input.GetMouseButtonUp(0))
					{
						mousePos = Input.mousePosition;
					}				
				}
				
				if (mousePos != Vector3.zero)
                {
					if (Physics.Raycast(Singleton<UIManager>.GetSingleton()._2DCamera.ScreenPointToRay(mousePos),out lastHit, 20.0f, LayerMask.GetMask("Pick")))
                    {
                        IsInputUICache = true;
                        return true;
                    }
                }

                IsInputUICache = false;
                return false;
            }
        }

        /// <summary>
        /// Static so that the static IsInputOverUI can write the cache and the instance property
        /// can read it.
        /// </summary>
        private static bool IsInputUICache = false;
        private static RaycastHit lastHit;

        /// <summary>
        /// Ignored before InitTouchInput. The new mode is saved to user config, then EasyTouch is
        /// shown or hidden directly, without going through SetEasyTouchEnable, so mEasyTouchEnable
        /// and EasyTouch.SetEnabled are not applied here.
        /// </summary>
        public void EnableJoyStickMode(bool bSet)
        {
			if (mEasyTouch != null)
			{
				bJoyStickMode = bSet;
				Singleton<UserCfgManager>.GetSingleton().SetJoyStickMode(bJoyStickMode);

				if (mUiCount > 0 || !bJoyStickMode)
				{
					mEasyTouch.SetActive(false);
				}
				else
				{
					mEasyTouch.SetActive(true);
				}
			}		
        }
    }
}
