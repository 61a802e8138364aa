using System.Collections.Generic;

namespace Game.External
{
    /// <summary>
    /// Analytics back end contract; the event-logging methods below assume init has run and a
    /// session has been started.
    /// </summary>
    internal interface AnalyticsInterface
    {
        /// <summary>
        /// 初始化系统
        /// </summary>
        void init();

        /// <summary>
        /// 启动一个分析系统的session，一般用于游戏中的play session
        /// </summary>
        void startSession();

        /// <summary>
        /// 结束一个分析系统的session，一般用于游戏中的play session
        /// </summary>
        void stopSession();

        /// <summary>
        /// 设置session可以持续的时间，以毫秒为单位
        /// </summary>
        void setSessionContinueMillis(int milliseconds);

        /// <summary>
        /// When enabled, uncaught exceptions are reported to the analytics system as well as to the
        /// game.
        /// </summary>
        void setCaptureUncaughtException(bool enabled);

        /// <summary>
        /// 记录错误
        /// </summary>
        /// <param name="errorId">错误编号：种类.描述</param>
        /// <param name="message">错误消息</param>
        void logError(string errorId, string message);

        /// <summary>
        /// 记录事件
        /// </summary>
        /// <param name="eventId">事件编号</param>
        /// <param name="paramMap">参数列表</param>
        void logEvent(string eventId, Dictionary<string, string> paramMap = null);

        /// <summary>
        /// Single-string overload for events that carry one parameter instead of a key-value map.
        /// </summary>
        void logEvent(string eventId, string param);

        /************************************** Event Logging Begin *************************************************/

        /// <summary>
        /// 角色登录
        /// </summary>
        /// <param name="user">UserID</param>
        /// <param name="channel">渠道类型</param>
        /// <param name="sid">渠道SID</param>
        void onLogin(string user, string channel, string sid);

        /// <summary>
        /// Records an item bought with currency; count is the item quantity, currency the amount
        /// paid in currencyType.
        /// </summary>
        void onPurchase( string itemID,  string itemType,  int count, int currency, string currencyType);

        /// <summary>
        /// Records items consumed, with reason naming why they were used.
        /// </summary>
        void onUse( string itemID,  string itemType,  int count,  string reason);

        /// <summary>
        /// Records items granted to the player, with reason naming the source.
        /// </summary>
        void onReward( string itemID,  string itemType,  int count,  string reason);

        /// <summary>
        /// 标记某个关卡开始
        /// </summary>
        /// <param name="levelID">关卡编号</param>
        void startLevel(string levelID);

        /// <summary>
        /// 标记某个关卡完成
        /// </summary>
        /// <param name="levelID">关卡编号</param>
        void finishLevel(string levelID);

        /// <summary>
        /// 标记某个关卡失败
        /// </summary>
        /// <param name="levelID">关卡编号</param>
        /// <param name="reason">失败原因</param>
        void failLevel(string levelID, string reason);

        /// <summary>
        /// 标记某个任务开始
        /// </summary>
        /// <param name="taskId">任务ID</param>
        /// <param name="taskType">任务类型</param>
        void startTask(string taskId, string taskType);

        /// <summary>
        /// 标记某个任务完成
        /// </summary>
        /// <param name="taskId">任务ID</param>
        void finishTask(string taskId);

        /// <summary>
        /// 标记某个任务失败
        /// </summary>
        /// <param name="taskId">任务ID</param>
        /// <param name="reason">失败原因</param>
        void failTask(string taskId, string reason);

        /************************************** Event Logging End ***************************************************/
    }
}
