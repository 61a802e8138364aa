using UnityEngine;
using System.Collections.Generic;

namespace Game.External
{
    /// <summary>
    /// Platform account contract; init registers the script and function that receive the platform
    /// callbacks.
    /// </summary>
    internal interface UserInterface
    {
        /// <summary>
        /// Must be called at Awake phase.
        /// </summary>
        /// <param name="script"></param>
        /// <param name="function"></param>
        void init(MonoBehaviour script, string function);

        /// <summary>
        /// True on a debug channel build.
        /// </summary>
        bool isDebugChannel();

        /// <summary>
        /// Callers should check this before offering logout, since some platforms do not support
        /// it.
        /// </summary>
        bool isLogoutSupported();

        bool isLogined();

        string userID();

        /// <summary>
        /// 登录
        /// </summary>
        void login();

        /// <summary>
        /// 注销账号
        /// </summary>
        void logout();

        /// <summary>
        /// 展示平台工具栏(用户中心)
        /// </summary>
        void showToolBar();

        /// <summary>
        /// 隐藏平台工具栏(用户中心)
        /// </summary>
        void hideToolBar();

        /// <summary>
        /// 提交角色信息
        /// </summary>
        ///Dictionary 中包含 key: roleID, roleName, roleLevel, zoneID, zoneName, roleCTime,  roleLevelMTime
        void submitRoleInfo(Dictionary<string, string> info);

        /// <summary>
        /// 特定平台(UC)退出游戏
        /// 不同平台方法可能不一样，根据不同平台重写
        /// </summary>
        void exitGame(UserDefine.DoExitInGame method);

        /// <summary>
        /// Passes a named extension function through to the platform layer.
        /// </summary>
        void call(string extFunc);
    }
}
