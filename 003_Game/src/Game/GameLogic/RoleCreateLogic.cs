/*
 * Runs the character-creation screen. It shows the job models placed in the map 508 scene, lets
 * the player pick one of five job slots, and sends a create-role request with the chosen job, the
 * sex derived from it and a checked name. Setup is driven by SceneManager's scene-loaded event:
 * models are bound to scene objects, then the mask, list and enter dialogs load asynchronously
 * from one UI panel, and the create dialogs open when RoleSelectLogic reports no roles.
 * _createSelectIndex is the shared state: -1 means nothing is picked, and the camera, model
 * animation, property image and random name all follow it. When the server confirms creation, the
 * code at once asks to enter the game with the new role's ID.
 */
using System.Collections.Generic;
using Data;
using Engine;
using Game.External;
using Game.UI;
using PKit;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto;
using TELNERIO.Proto.C2WS_Login;
using TELNERIO.Proto.WS2C_Login;
using UnityEngine;
using VFS;
using World;

namespace Game.GameLogic
{
    /// <summary>
    /// Reached through Instance(). It joins SceneManager as a listener in Init and leaves in Clear,
    /// while the create-role reply handler is registered once in the constructor.
    /// </summary>
    public class RoleCreateLogic : LogicBase, SceneListener
    {
        /// <summary>
        /// Number of selectable job slots, so slot indices run 0 to 4 into _job.
        /// RoleCreatePreloadLogic also uses it as its loop bound and load weight.
        /// </summary>
        public const int CREATE_ROLE_COUNT = 5;

        /// <summary>
        /// Slot index that OnChangeCreateRoleIndex ignores. It equals CREATE_ROLE_COUNT, so it lies
        /// just past the last real slot.
        /// </summary>
        private const int FAKE_CREATE_INDEX = 5;

        private const string ANIMATION_TURN01 = "ACT_TURN_01";

        private const string SHOW_FX = "FX_SHOW";

        private const string ANIMATION_TURN02 = "ACT_TURN_02";

        private const string ANIMATION_IDLE = "ACT_STAND_02";

        private const int RANDOM_NAME_COUNT = 5;

        private static RoleCreateLogic s_instance;

        /// <summary>
        /// Single avatar at scene position Pos_0, built from an existing role's equipment by
        /// UpdateAvatar. It is visible only when SwitchAvatarVisible receives 0.
        /// </summary>
        private RoleCreateAvatar _roleCreateAvatar = new RoleCreateAvatar();

        /// <summary>
        /// Seven slots indexed directly by job number (0 to 6), so _preloadAvatarList[job] needs no
        /// translation. InitAllAvatars never binds slot 0.
        /// </summary>
        private List<PreloadAvatar> _preloadAvatarList = new List<PreloadAvatar>();

        /// <summary>
        /// Maps a slot index to a job. ResetAvatarPosition sets it to {1, 2, 5, 6, 3}, so slot 2
        /// shows job 5.
        /// </summary>
        private int[] _job;

        /// <summary>
        /// Currently picked slot, or -1 for none. Most view updates return early on -1.
        /// </summary>
        private int _createSelectIndex = -1;

        /// <summary>
        /// ID of the last role the server confirmed as created, or 0 after ResetLastCreateRole.
        /// </summary>
        private ulong _lastCreateRoleID = 0;

        private global::Game.UI.Dialog _topMaskDialog;

        private global::Game.UI.Dialog _bottomMaskDialog;

        /// <summary>
        /// Non-shielded slots in ascending order, built once from _shieldIndex by
        /// InitAvaiableIndex.
        /// </summary>
        private List<int> _availableIndex;

        /// <summary>
        /// Slot indices parsed from ROLECREATE_SHIELD_INDEX. These slots are disabled in the list
        /// dialog and skipped by preloading.
        /// </summary>
        private List<int> _shieldIndex;

        /// <summary>
        /// Set by ResetRandomCreateRoleIndex so that the next SetRandomCreateRoleIndex call leaves
        /// the selection unchanged, once.
        /// </summary>
        private bool _isReset = false;

        private CreateRoleListDialog _roleListDialog = null;

        /// <summary>
        /// Handle of the running RoleCreateWalkRun coroutine, which DebugLogic hosts. It is kept so
        /// a new pick or a return can stop it.
        /// </summary>
        private Coroutine _roleCreateAnimCoroutine = null;

        private CreateRoleEnterDialog _roleEnterDialog = null;

        /// <summary>
        /// Scene ID requested by UpdateScene. 0 means none, which lets the next UpdateScene load
        /// the scene again.
        /// </summary>
        private uint _scene_id = 0u;

        /// <summary>
        /// True from UpdateScene's LoadScene call until UpdateSceneLoading sees progress reach 1.
        /// </summary>
        private bool _isLoadingScene = false;

        public RoleCreateLogic()
        {
            // Registered in the constructor, so each instance adds the reply handler once, however
            // often Init runs.
            MessageCenter.Instance().Register<ReplyCreateRole>(OnNetReplyCreateRole);

            ResetAvatarPosition();

            // Creates seven avatars, slots 0 through 6, which covers the largest job number in
            // _job.
            for (int i = 0; i <= 6; i++)
            {
                _preloadAvatarList.Add(new PreloadAvatar());
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>The instance.</returns>
        public static RoleCreateLogic Instance()
        {
            // Lazily creates the shared instance on first access.
            if (s_instance == null)
            {
                s_instance = new RoleCreateLogic();
            }
            return s_instance;
        }

        public override void Init()
        {
            base.Init();

            // The listener is added before the loaded check below, so a later load of map 508 also
            // reaches OnSceneLoaded.
            SceneManager.Instance().AddListener(this);

            // The shield list must exist before InitAvaiableIndex runs, because that method calls
            // IsShieldIndex, which walks _shieldIndex.
            InitShieldIndex();

            InitAvaiableIndex();

            // If the creation map already finished loading before Init, the scene-loaded setup
            // runs now instead of waiting for a load event.
            if (SceneManager.Instance().GetMapID() == 508u && SceneManager.Instance().IsLoaded())
            {
                OnSceneLoaded();
            }

            // When the create avatar finishes loading, InitRoleCreateEntity(false) requests the
            // creation scene without starting music.
            _roleCreateAvatar.onEntityLoadComplete = new Callback(OnCreateAvatarLoadComplete);
        }

        public void OnSceneLoaded()
        {
            // SceneManager reports every scene load, and only map 508 is the creation scene.
            if (SceneManager.Instance().GetMapID() != 508u)
            {
                return;
            }

            // 初始化相机
            this.InitCamera();

            this.InitAllAvatars();

            //顶部底部遮罩
            ShowTopBottomMask();

            // 没有角色，打开创建角色页面
            if (!RoleSelectLogic.Instance().HasAnyRole())
            {
                // With existing roles the create dialogs stay closed, and RoleSelectLogic decides
                // what to show.
                OpenCreateRoleDialog();
            }

            RoleSelectLogic.Instance().OnRoleCreateSceneLoaded();
        }

        public void OnScenePreUnload()
        {
        }

        private void ResetAvatarPosition()
        {
            // Fills _job only when it is null, so later calls keep the existing mapping.
            if (_job == null)
            {
                _job = new int[] { 1, 2, 5, 6, 3 };
            }
        }

        /// <summary>
        /// 在heavy场景中的0号位置
        /// </summary>
        public void InitAllAvatars()
        {
            // Pos_0 holds the create avatar. Job models sit under Pos_<job>/Role_<job>, so job 5
            // uses Pos_5 and its child Role_5.
            GameObject position = GameObject.Find("Pos_0");
            if (position != null)
            {
                _roleCreateAvatar.SetTransform(position.transform);
            }

            for (int i = 0; i < _job.Length; ++i)
            {
                int index = _job[i];
                position = GameObject.Find("Pos_" + index);
                // Missing scene objects are skipped, which leaves that job's slot unbound.
                if (position == null)
                {
                    continue;
                }
                Transform modelTrans = position.transform.FindChild("Role_" + index);
                if (modelTrans == null)
                {
                    continue;
                }
                GameObject modelObj = modelTrans.gameObject;
                _preloadAvatarList[index].Attach(modelObj, false);
                // The FX stays hidden until RoleCreateWalkRun turns it on after the turn
                // animation.
                _preloadAvatarList[index].SetChildActive(SHOW_FX, false, false);
            }
        }

        public void ClearAllAvatars()
        {
            _roleCreateAvatar.DestroyAvatar();

            // Covers all seven slots, including ones InitAllAvatars never bound.
            for (int i = 0; i <= 6; ++i)
            {
                _preloadAvatarList[i].SetVisible(false);
                _preloadAvatarList[i].Clear();
            }
        }

        public void SwitchAvatarVisible(int index)
        {
            // Index 0 shows only the create avatar. Any other value, including -1 or a job number,
            // hides it and shows all six job models.
            _roleCreateAvatar.SetVisible(index == 0);

            for (int jobIndex = 1; jobIndex <= 6; ++jobIndex)
            {
                _preloadAvatarList[jobIndex].SetVisible(!(index == 0));
            }
        }

        public int GetCreateRoleJob(int index)
        {
            // Slots at or past CREATE_ROLE_COUNT fall back to job 1, so FAKE_CREATE_INDEX 5 yields
            // job 1.
            if (index >= CREATE_ROLE_COUNT)
            {
                return 1;
            }
            return _job[index];
        }

        /// <summary>
        /// Update the specified dt.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            //Logic Update Begin
            UpdateSceneLoading();
            //Logic Update End
        }

        public override void Clear()
        {
            base.Clear();
            // Removing the listener stops later scene loads from triggering OnSceneLoaded after
            // this screen is cleared.
            SceneManager.Instance().RemoveListener(this);
            ClearAllAvatars();
            ResetBackFrontRoleIndex();
        }

        private void ResetBackFrontRoleIndex()
        {
            // Clears the dialog's highlight and the logic's own selection together so the two stay
            // in step.
            if (_roleListDialog != null)
            {
                _roleListDialog.SetSelectRoleIndex(-1);
            }

            _createSelectIndex = -1;
          
        }

        public void UpdateSceneLoading()
        {
            if (_isLoadingScene)
            {
                // Polled every Update while a load is flagged, and cleared once SceneManager
                // reports full progress.
                float progress = SceneManager.Instance().GetLoadProgress();
                if (progress >= 1.0f)
                {
                    _isLoadingScene = false;
                }
            }
        }

        public void ClearRoleCreateData()
        {
            OnClearRoleCreateData();

            ClearAllAvatars();

            // scene
            SceneManager.Instance().UnloadScene();
            // Clearing the ID lets the next UpdateScene load map 508 again instead of returning
            // early.
            _scene_id = 0;
            _isLoadingScene = false;
        }

        public void InitCamera()
        {
        }

        /// <summary>
        /// 获取上一次创建成功的角色ID
        /// </summary>
        /// <returns>The last created role.</returns>
        public ulong GetLastCreatedRole()
        {
            return _lastCreateRoleID;
        }

        /// <summary>
        /// 重置上一次创建成功的id
        /// </summary>
        public void ResetLastCreateRole()
        {
            _lastCreateRoleID = 0;
        }

        private void OnNetReplyCreateRole(ReplyCreateRole msg)
        {
            // A result of 0 means success. Any other value is an error code handled below.
            if (msg.result == 0)
            {
                _lastCreateRoleID = msg.new_role.id;
                EventHelper.DoEvent(204, null, null, 1, 0.5f);
                ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_CREATEROLE_SUC);
                //创建成功之后，直接进入游戏
                var request = new RequestEnterScene();
                // Creation leads straight into the game by requesting scene entry for the new
                // role's ID.
                request.role_id = msg.new_role.id;
                CommManager.Instance().Send(request);
            }
            else
            {
                // Closes the "creating" status that OnClickedEnterGame opened, and re-enables the
                // enter button that it disabled.
                ConfirmDialogManager.Instance().CloseGameStatusDialog();
                Module.Log.Error("RoleCreateLogic.OnNetReplyCreateRole errorCode:" + msg.result);
                //失败处理，错误码提示
                ReplyCreateRoleResult(msg.result);
                SetEnterDisable(false);
            }
        }

        public void ReplyCreateRoleResult(int result)
        {
            // Only these four result codes show a message. Other codes are logged by the caller
            // and show nothing.
            switch (result)
            {
                case (int)ECreateRoleResult.CREATEROLE_RESULT_JOB_CANNOT_USE:
                    SystemInfoManager.Instance().ShowSystemInfo(1007, null, null, null);
                    break;
                case (int)ECreateRoleResult.CREATEROLE_RESULT_NAME_INVALID:
                    SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                    break;
                case (int)ECreateRoleResult.CREATEROLE_RESULT_NAME_EXIST:
                    SystemInfoManager.Instance().ShowSystemInfo(6101, null, null, null);
                    break;
                case (int)ECreateRoleResult.CREATEROLE_RESULT_NAME_IS_BAN:
                    SystemInfoManager.Instance().ShowSystemInfo(6102, null, null, null);
                    break;
            }
        }

        private void ShowTopBottomMask()
        {
            ShowTopMaskDialog();

            ShowBottomMaskDialog();
        }

        private void ShowTopMaskDialog()
        {
            // The first call loads RoleCreatePanel.dat asynchronously, and later calls reuse the
            // dialog.
            if (_topMaskDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", LoadTopMaskDialog);
            }
            else
            {
                SetTopMaskDialog();
            }
        }

        private void LoadTopMaskDialog(float a)
        {
            // The callback receives load progress, and the dialog is created only once progress
            // reaches 1.
            if (a >= 1.0f)
            {
                SetTopMaskDialog();
            }
        }

        private void SetTopMaskDialog()
        {
            if (_topMaskDialog == null)
            {
                _topMaskDialog = UIAssets.CreateDialog<global::Game.UI.Dialog>("RoleCreatePanel.dat",
                                                                   "TopMaskDialog");

                // If creation fails the field stays null, so the next show starts a new panel
                // load.
                if (_topMaskDialog == null)
                {
                    return;
                }

                AddDialog(_topMaskDialog);
                // Disposal nulls the field, so a later show rebuilds the dialog.
                _topMaskDialog.disposeHandle += TopMaskOnDispose;
            }

            _topMaskDialog.Show();
        }

        private void TopMaskOnDispose()
        {
            _topMaskDialog = null;
        }

        private void ShowBottomMaskDialog()
        {
            if (_bottomMaskDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", LoadBottomMaskDialog);
            }
            else
            {
                _bottomMaskDialog.Show();
                SetBottomMaskDialog();
            }
        }

        private void LoadBottomMaskDialog(float a)
        {
            if (a >= 1.0f)
            {
                SetBottomMaskDialog();
            }
        }

        private void SetBottomMaskDialog()
        {
            if (_bottomMaskDialog == null)
            {
                _bottomMaskDialog = UIAssets.CreateDialog<global::Game.UI.Dialog>("RoleCreatePanel.dat",
                                                                   "BottomMaskDialog");

                if (_bottomMaskDialog == null)
                {
                    return;
                }

                AddDialog(_bottomMaskDialog);
                _bottomMaskDialog.disposeHandle += BottomMaskOnDispose;
            }

            _bottomMaskDialog.Show();
        }

        private void BottomMaskOnDispose()
        {
            _bottomMaskDialog = null;
        }

        //输入名字界面
        public void OpenCreateRoleDialog()
        {
            // Camera and models are updated first, from whatever selection is current.
            UpdateCamera();

            CreateRoleListDialog();

            CreateRoleEnterDialog();
        }

        private void CloseCreateRoleDialog()
        {
            CloseRoleListDialog();

            CloseRoleEnterDialog();
        }

        private void OnCreateAvatarLoadComplete()
        {
            InitRoleCreateEntity(false);
        }

        private void InitAvaiableIndex()
        {
            if (null != _availableIndex)
            {
                return;
            }
            // just set first
            _availableIndex = new List<int>();

            // With a shield list of {1, 3}, slots 0, 2 and 4 become available.
            for (int i = 0; i < CREATE_ROLE_COUNT; ++i)
            {
                if (!IsShieldIndex(i))
                {
                    _availableIndex.Add(i);
                }
            }
        }

        public bool IsShieldIndex(int index)
        {
            // Linear scan, so duplicate entries in the shield list change nothing.
            foreach (var i in _shieldIndex)
            {
                if (index == i)
                {
                    return true;
                }
            }
            return false;
        }

        private void InitShieldIndex()
        {
            if (null != _shieldIndex)
            {
                return;
            }
            // just set first
            _shieldIndex = new List<int>();

            // Reads comma-separated integers. Entries that int.Parse rejects are dropped, so
            // "0,a,4" gives {0, 4}.
            string[] shieldArray = Data.GlobalStringData.ROLECREATE_SHIELD_INDEX.Split(',');

            for (int i = 0; i < shieldArray.Length; ++i)
            {
                int index = 0;
                try
                {
                    index = int.Parse(shieldArray[i]);
                    _shieldIndex.Add(index);
                }
                catch (System.Exception)
                {

                }
            }
        }

        private void SetRandomCreateRoleIndex()
        {
            // The first call after ResetRandomCreateRoleIndex only clears the flag. Later calls
            // pick a random available slot.
            if (_isReset)
            {
                _isReset = false;
                return;
            }
            // Integer Random.Range excludes its upper bound, so the result is a valid position in
            // _availableIndex.
            int index = Random.Range(0, _availableIndex.Count);
            _createSelectIndex = _availableIndex[index];
        }

        private void ResetRandomCreateRoleIndex()
        {
            InitShieldIndex();

            InitAvaiableIndex();

            _isReset = true;
        }

        private void CreateRoleListDialog()
        {
            if (_roleListDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", SetRoleListDialog);
            }
            else
            {
                _ShowRoleListDialog();
            }
        }

        private void SetRoleListDialog(float a)
        {
            if (a >= 1.0f)
            {
                _ShowRoleListDialog();
            }
        }
        
        private void _ShowRoleListDialog()
        {
            bool isNew = false;
            if (_roleListDialog == null)
            {
                // Created from the panel already loaded by CreateRoleListDialog. A null result
                // leaves the field empty for a retry.
                _roleListDialog = UIAssets.CreateDialog<CreateRoleListDialog>("RoleCreatePanel.dat",
                                                                   "CreateRoleListDialog");

                if (_roleListDialog == null)
                {
                    return;
                }

                AddDialog(_roleListDialog);
                isNew = true;
                _roleListDialog.disposeHandle += RoleListDialogOnDispose;
            }

            _roleListDialog.Show();

            if (_roleListDialog != null)
            {
                UpdateSelectRolePropertyDialog();
            }

            // The property panel stays hidden until OnChangeCreateRoleIndex picks a slot.
            _roleListDialog.SetRolePropertyVisible(false);
            
            PlayBGM();
            
            // Shielded slots are disabled only when the dialog is first created, and a reused
            // dialog keeps that state.
            if (isNew)
            {
                foreach(var index in _shieldIndex)
                {
                    _roleListDialog.SetRoleDisable(index, true);
                }
            }
        }

        private void RoleListDialogOnDispose()
        {
            _roleListDialog = null;
        }

        private bool IsCreateRoleDialogShow()
        {
            if ((_roleListDialog == null) || !_roleListDialog.IsShow())
            {
                return false;
            }
            return true;
        }

        private void CloseRoleListDialog()
        {
            if (IsCreateRoleDialogShow())
            {
                //Close Back Dialog
                _roleListDialog.Close();
            }
        }

        private void UpdateSelectRolePropertyDialog()
        {
            if (!IsCreateRoleDialogShow())
            {
                return;
            }

            // Nothing is picked, so there is no job whose property image could be shown.
            if (_createSelectIndex == -1)
            {
                //未选中
                return;
            }

            // Maps the slot to its job, then the job to its image in ROLECREATE_PROPERTY.
            int job = _job[_createSelectIndex];

            string sprName = GetRolePropertyImg(job);
            _roleListDialog.SetRoleProperty(sprName);
        }

        private int GetCreateRoleJob()
        {
            // A slot past the end of _job logs an error and falls back to job 1.
            if (_createSelectIndex < _job.Length)
            {
                return _job[_createSelectIndex];
            }
            Module.Log.Error("RoleCreateLogic.GetSelectJob index out of range:" + _createSelectIndex);
            return 1;
        }

        /// <summary>
        /// 更新立绘（和相机参数）
        /// </summary>
        private void UpdateCamera()
        {
            // This first call shows all job models and hides the create avatar.
            SwitchAvatarVisible(-1);

            // With no pick, the default camera is used and no animation starts.
            if (_createSelectIndex == -1)
            {
                Ark.CameraManager.Instance().UseCamera("Camera_Default", null, -1e+10f, -1e+10f);
                return;
            }

            int job = _job[_createSelectIndex];
            int sex = GetJobSex(job);

            SwitchAvatarVisible(job);

            PreloadAvatar avatar = _preloadAvatarList[job];

            // Stops any animation still running for the previous pick so that two sequences never
            // overlap on screen.
            if (null != _roleCreateAnimCoroutine)
            {
                DebugLogic.Instance().StopCoroutine(_roleCreateAnimCoroutine);
            }

            // DebugLogic hosts the coroutine, and the sound is chosen by job from
            // ROLECREATE_SOUND.
            _roleCreateAnimCoroutine = DebugLogic.Instance().StartCoroutine(RoleCreateWalkRun(avatar, GlobalStringData.ROLECREATE_SOUND[job]));

            // Each job has its own scene camera, so job 6 uses Camera_6.
            Ark.CameraManager.Instance().UseCamera("Camera_" + job, null, -1e+10f, -1e+10f);
        }

        private System.Collections.IEnumerator RoleCreateWalkRun(PreloadAvatar avatar, string sound)
        {
            // Waits 0.7 s, queues the turn and then the two looping animations, waits for the turn
            // clip's length, and then shows the FX and plays the job sound. With a 1.2 s clip, the
            // FX appears about 1.9 s after the start.
            yield return new WaitForSeconds(0.7f);
            avatar.PlayAnimation(ANIMATION_TURN01, 0f, false);
            avatar.PlayAnimation(GlobalStringData.CREATE_ROLE_ANIMATION, 0.1f, true);
            avatar.PlayAnimation(GlobalStringData.SELECT_ROLE_ANIMATION, 0.1f, true);
            float time = avatar.GetAnimationClipTime(ANIMATION_TURN01);
            yield return new WaitForSeconds(time);

            avatar.SetChildActive(SHOW_FX, true, true);
            avatar.PlaySound(sound);
        }

      

        public void UpdateAvatar(RoleSelectData roleSelectData)
        {
            // Switches from the job models to the single avatar, which is then dressed from the
            // given role's job, sex, items, wing level and gem level.
            SwitchAvatarVisible(0);

            _roleCreateAvatar.SetupAvatarByItems(roleSelectData.role_ws.job,
                roleSelectData.role_ws.sex,
                roleSelectData.disp_items,
                roleSelectData.is_dress_visible, roleSelectData.wing_lv,
                roleSelectData.item_gem_total_level
                );

        }

        private void RebuildModelDefaultState()
        {
            if (_createSelectIndex == -1)
            {
                return;
            }

            // Resets the model of the current pick. OnChangeCreateRoleIndex calls this before
            // storing the new index, so it is the previous model that returns to idle.
            int job = _job[_createSelectIndex];

            PreloadAvatar avatar = _preloadAvatarList[job];

            avatar.SetChildActive(SHOW_FX, false, false);

            //play TURN02 first
            avatar.PlayAnimation(ANIMATION_TURN02, 0f, false);
            //play IDLE 
            avatar.PlayAnimation(ANIMATION_IDLE, 0.1f, true);
        }

        public void OnChangeCreateRoleIndex(int newIndex)
        {
            // Picking the same slot again, or the fake slot, changes nothing.
            if (_createSelectIndex == newIndex || newIndex == RoleCreateLogic.FAKE_CREATE_INDEX)
            {
                return;
            }

            RebuildModelDefaultState();
            
            _createSelectIndex = newIndex;

            // The name and property image read the new index first, and then UpdateCamera starts
            // the new model's animation.
            UpdateRandomName();

            UpdateSelectRolePropertyDialog();

            UpdateCamera();

            // Both dialogs must already exist at this point, because OpenCreateRoleDialog creates
            // them.
            _roleListDialog.SetRolePropertyVisible(true);

            _roleEnterDialog.ShowCreateArea(true);
        }

        private void CreateRoleEnterDialog()
        {
            if (_roleEnterDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", SetRoleEnterDialog);
            }
            else
            {
                _ShowRoleEnterDialog();
            }
        }

        private void SetRoleEnterDialog(float a)
        {
            if (a >= 1.0f)
            {
                _ShowRoleEnterDialog();
            }
        }

        private void _ShowRoleEnterDialog()
        {
            if (_roleEnterDialog == null)
            {
                _roleEnterDialog = UIAssets.CreateDialog<CreateRoleEnterDialog>("RoleCreatePanel.dat",
                                                                   "CreateRoleEnterDialog");

                if (_roleEnterDialog == null)
                {
                    return;
                }

                AddDialog(_roleEnterDialog);

                _roleEnterDialog.disposeHandle += RoleEnterOnDispose;
            }

            _roleEnterDialog.Show();

            // A name is filled only when a slot is already picked. The create area stays hidden
            // until one is picked.
            UpdateRandomName();
            
            // Re-enables the enter button, which may have been disabled by an earlier request.
            SetEnterDisable(false);

            _roleEnterDialog.ShowCreateArea(false);
        }

        private void RoleEnterOnDispose()
        {
            _roleEnterDialog = null;
        }

        private bool IsRoleEnterDialogShow()
        {
            if ((null == _roleEnterDialog) || !_roleEnterDialog.IsShow())
            {
                return false;
            }
            return true;
        }

        private void CloseRoleEnterDialog()
        {
            if (IsRoleEnterDialogShow())
            {
                _roleEnterDialog.Close();
            }
        }

        private void UpdateRandomName()
        {

            if (_createSelectIndex == -1)
            {
                //未选中
                return;
            }

            // The name field lives in the enter dialog, so nothing is written while that dialog is
            // hidden.
            if (!IsRoleEnterDialogShow())
            {
                return;
            }

            bool showRand = IsRandomNameEnable();
            _roleEnterDialog.ShowRandomName(showRand);
            // With random naming off, the field is cleared so the player types a name.
            if (!showRand)
            {
                //不显示随机取名文本框
                _roleEnterDialog.SetRoleName(string.Empty);
                return;
            }

            // Sex follows the picked job. Slot 1 maps to job 2, which is sex 2, so the first name
            // comes from RoleFemaleFirstNameData.
            int job = _job[_createSelectIndex];
            int sex = GetJobSex(job);

            _roleEnterDialog.SetRoleName(RandomName(sex));
        }

        private bool IsRandomNameEnable()
        {
            GlobalConfigTemplate template = GlobalConfigData.Instance().GetCurConfigTemplate();
            // Random naming is on unless a config exists whose IsRandomName is 0. A missing config
            // counts as enabled.
            if (null != template && template.IsRandomName == 0)
            {
                return false;
            }
            return true;
        }

        private void SetEnterDisable(bool disable)
        {
            if (null == _roleEnterDialog)
            {
                return;
            }
            _roleEnterDialog.SetEnterDisable(disable);
        }

        public void OnClickedRandomName()
        {
            UpdateRandomName();
        }

        //Back Event Begin
        //显示创建界面
        public void OnClickedReturn()
        {
            // The first press with a slot picked only clears the pick and goes back to the default
            // camera. The next press leaves the screen.
            if (-1 != _createSelectIndex)
            {
                _roleEnterDialog.ShowCreateArea(false);
                // The model is reset only when an animation coroutine handle exists.
                if (null != _roleCreateAnimCoroutine)
                {
                    DebugLogic.Instance().StopCoroutine(_roleCreateAnimCoroutine);

                    RebuildModelDefaultState();
                }
                if (null != _roleListDialog)
                {
                    _roleListDialog.SetRolePropertyVisible(false);
                    ResetBackFrontRoleIndex();
                }

                _createSelectIndex = -1;
                Ark.CameraManager.Instance().UseCamera("Camera_Default", null, -1f, 1f);
                return;
            }
            // With existing roles, the player returns to role selection. With none, the account is
            // logged out.
            if (RoleSelectLogic.Instance().HasAnyRole())
            {
                CloseCreateRoleDialog();
                RoleSelectLogic.Instance().OpenSelectRoleDialog();
            }
            else
            {
                LoginLogic.Instance().RequestAccountLogout(true);
            }
        }
        public void OnClickedEnterGame(string name)
        {
            // Needs a picked slot, because _job is indexed by _createSelectIndex. The enter area
            // is shown only after OnChangeCreateRoleIndex sets a pick.
            int job = _job[_createSelectIndex];
            int sex = GetJobSex(job);
            // The name is trimmed before checking, so the name sent matches the one that was
            // checked.
            name = name.Trim();
            if (!CheckRoleName(name))
            {
                return;
            }
            //防止用户多点击
            SetEnterDisable(true);

            // The status stays up until OnNetReplyCreateRole runs. On failure it closes and the
            // enter button comes back.
            ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_CREATING_ROLE);

            RequestCreateRole request = new RequestCreateRole();
            request.job = job;
            request.sex = sex;
            request.name = name;

            CommManager.Instance().Send(request);
        }
        //Back Event End
        private void OnClearRoleCreateData()
        {

        }

        public bool GetIsLoadingScene()
        {
            return _isLoadingScene;
        }

        public void SetIsLoadingScene(bool isLoadingScene)
        {
            _isLoadingScene = isLoadingScene;
        }

        public void UpdateScene(int index, bool isInit = false)
        {
            // The scene is always map 508, whatever index is passed. A repeat call returns early
            // until ClearRoleCreateData resets _scene_id.
            uint sceneID = 508u;

            if (sceneID == _scene_id)
            {
                return;
            }

            _scene_id = sceneID;

            _isLoadingScene = true;
            SceneManager.Instance().LoadScene(sceneID);
            // Callers that pass isInit true, as InitRoleCreateEntity does, get no music here.
            if (!isInit)
            {
                PlayBGM();
            }
        }

        public void PlayBGM()
        {
            //更新背景音乐
            MapDisplay preMapDis = MapDisplayData.Instance().GetMapDisplay((ushort)_scene_id);

            // Music comes from the map display entry for _scene_id, so it plays only after
            // UpdateScene has set that ID and the entry exists.
            if (preMapDis != null)
            {
                Engine.Audio.AudioSystem.Instance().PlayBGM(preMapDis.BGMusic, 0, true);
            }
        }

        #region 其他
        public static int GetJobSex(int job)
        {
            // Jobs 1, 5 and 6 give sex 1, and every other job gives sex 2. With _job {1, 2, 5, 6,
            // 3}, slots 0, 2 and 3 are sex 1, and slots 1 and 4 are sex 2.
            switch (job)
            {
                case 1:
                case 5:
                case 6:
                    return 1;
                default:
                    return 2;
            }
        }

        public static bool IsSameSex(int job, int otherJob)
        {
            return GetJobSex(job) == GetJobSex(otherJob);
        }

        public string GetEntityFile(int job)
        {
            int sex = RoleCreateLogic.GetJobSex(job);
            // Picks the male or female model table by sex. Each table is indexed by job.
            switch (sex)
            {
                case 1:
                    return GlobalStringData.ROLE_CREATE_AVATAR_MALE[job];
                case 2:
                    return GlobalStringData.ROLE_CREATE_AVATAR_FEMALE[job];
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This and the next three image lookups index their string tables directly by job number
        /// or name ID.
        /// </summary>
        public string GetNormalRoleImg(int job)
        {
            return GlobalStringData.ROLECREATE_NORMAL_ROLE[job];
        }

        public string GetSelectRoleImg(int job)
        {
            return GlobalStringData.ROLECREATE_SELECT_ROLE[job];
        }

        public string GetRolePropertyImg(int job)
        {
            return GlobalStringData.ROLECREATE_PROPERTY[job];
        }
		
        public static string GetRoleNameImg(int nameID)
        {
            return GlobalStringData.ROLECREATE_NAME_IMG[nameID];
        }

        private string RandomName(int sex)
        {
            //param sex 性别，male1女2 
            if (sex == 0)
            {
                // Sex 0 has no name table, so no name is produced.
                return string.Empty;
            }
            List<RoleLastNameTemplate> _roleLastName = RoleLaastNameData.Instance().GetData();

            List<RoleFirstNameTemplate> _roleFirstNameTemplate = sex == 1 ? 
                RoleMaleFirstNameData.Instance().GetData() : RoleFemaleFirstNameData.Instance().GetData();

            //get name
            if (_roleLastName == null || _roleFirstNameTemplate == null)
            {
                return string.Empty;
            }
            // An empty table also yields an empty name, so the caller shows a blank field.
            if (_roleLastName.Count <= 0 || _roleFirstNameTemplate.Count <= 0)
            {
                return string.Empty;
            }

            // The last name comes first, then the first name, each drawn uniformly. A null entry
            // contributes an empty part.
            int index = Random.Range(0, _roleLastName.Count);
            RoleLastNameTemplate last = _roleLastName[index];

            index = Random.Range(0, _roleFirstNameTemplate.Count);
            RoleFirstNameTemplate first = _roleFirstNameTemplate[index];

            string lastName = (last == null) ? string.Empty : last.Lastname;
            string firstName = (first == null) ? string.Empty : first.Firstname;
            return lastName + firstName;
        }

        public bool CheckRoleName(string name)
        {
            // With the client pre-check off, every name passes here.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            // Every failed check below shows the same system message, 1006.
            if (string.IsNullOrEmpty(name))
            {
                //角色名长度不足
                SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                return false;
            }
            name = name.Trim();
            // Checked again after trimming, so a name of only spaces fails.
            if (string.IsNullOrEmpty(name))
            {
                //角色名长度不足
                SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                return false;
            }

            //非法字符
            if (!StringValidateManager.Instance().CheckLiteral(name, GameConfig.LANG))
            {
                //角色名非法
                SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                return false;
            }

            // Length limits come from the current config. Without a config, the length check is
            // skipped.
            GlobalConfigTemplate config = GlobalConfigData.Instance().GetCurConfigTemplate();
            if (config != null && !StringValidateManager.Instance().CheckLength(name, config.MinRoleNameLength, config.MaxRoleNameLength, GameConfig.LANG))
            {
                //角色名长度不足
                SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                return false;
            }
            if (!StringValidateManager.Instance().CheckForbiddenWord(name))
            {
                SystemInfoManager.Instance().ShowSystemInfo(1006, null, null, null);
                return false;
            }
            return true;
        }

        public void PreloadAllRoleCreateRes()
        {
            //预加载资源
            InitCamera();

            // Builds the shield and available lists early, and marks the next random pick to be
            // skipped.
            ResetRandomCreateRoleIndex();
        }

        public void InitRoleCreateEntity(bool isInit)
        {
            // Passes isInit true, so UpdateScene never plays music on this path. Only an init call
            // here plays it.
            UpdateScene(1, true);
            if (isInit)
            {
                PlayBGM();
            }
        }

        #endregion
    }
}
