/*
 * Schedules Android local notifications from NotificationData templates while the app is paused.
 * Awake stores the component as the static instance and clears pending notices; pausing clears and
 * reschedules every template, and resuming clears them. Each template's next trigger comes from
 * server time as a daily or weekly offset, turned into Unix seconds and sent as JSON to a Java
 * helper. That helper is created lazily and shared statically. Java calls are posted to the
 * Android UI thread, and exceptions are logged, not thrown.
 */
using UnityEngine;
using PKit;
using Data;
using Network;
using System.Collections.Generic;
using System;
namespace Game.GameLogic{
	public class LocalNotificationLogic : MonoBehaviour{
		public static AndroidJavaObject notice = null;
		private static LocalNotificationLogic instance=null;
		private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		public static LocalNotificationLogic Instance(){
			// Null until the component's Awake has run.
			return instance;
		}
		private bool showLog=false;
		private void Awake(){
			instance=this;
			ClearNotifications();
		}
		public void OnApplicationPause(bool value){
			if(value){
				RegisterAllNotification();
			}else{
				ClearNotifications();
			}
		}
		public void RegisterAllNotification(){
			// Clearing first keeps repeated pauses from stacking duplicate notices.
			ClearNotifications();
			List<NotificationTemplate> dataList = NotificationData.Instance().ࢃ;
			foreach(NotificationTemplate notificationTemplate in dataList){
				ScheduleNotification(notificationTemplate);
			}
		}
		private void ScheduleNotification(NotificationTemplate nl){
			if(nl==null){
				return;
			}
			
			DateTime now = DateTime.UtcNow;
			
			int secondOffset = 0;
			// PushTime is a second of the day for type 1 and a second of the week for type 2;
			// other types are logged and skipped.
			switch(nl.PushType){
				case 1:{
					int curTime=World.WorldSingleton<World.ServerTime>.Instance().GetSecondOfDay();
					int resultTime=nl.PushTime;
					// A time already reached today moves to tomorrow. At second 79200 with
					// PushTime 28800, the wait is 28800 + 86400 - 79200 = 36000 seconds.
					if(curTime>=nl.PushTime){
						resultTime=nl.PushTime+86400;
					}
					int resultSec=resultTime-curTime;
					secondOffset=World.WorldSingleton<World.ServerTime>.Instance().GetRealTime()+resultSec;
				}
				break;	
				case 2:{
					int curTime=World.WorldSingleton<World.ServerTime>.Instance().GetSecondOfWeek();
					int resultSec=0;
					// The weekly case uses 604800 seconds the same way, and an equal time also
					// rolls over to next week.
					if(curTime<nl.PushTime){
						resultSec=nl.PushTime-curTime;
					}else{
						resultSec=nl.PushTime+604800-curTime;
					}
					secondOffset=World.WorldSingleton<World.ServerTime>.Instance().GetRealTime()+resultSec;
				}
				break;
				default:
				Module.Log.Error ("LocalNotificationLogic.CalTriggerTime unknown type:"+nl.PushType);
				return;
			}	
			
			if(secondOffset==0){
				Module.Log.Error("LocalNotificationLogic.CalTriggerTime time is zero");
				return;
			}
			// The trigger moment is secondOffset seconds after the server time's hdd value.
			now=World.WorldSingleton<World.ServerTime>.Instance().hdd.AddSeconds(secondOffset);
			
			if(showLog){
				string str=string.Format("utc time:{3} trigger event:{0}, content is:{1} at {2}",
				                         nl.Title,nl.Content,now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),secondOffset
				                         );
				Module.Log.Info(str);
			}
			
			NotificationMessage(nl.ID,nl.Title,nl.Content,now,true,nl.PushType);

		}
		public void NotificationMessage(int id,string title,string content, DateTime time, bool change_to_client_time,int repeatType){	
			TimeSpan ts=time-epoch;
			// Sends whole seconds since the Unix epoch, moved 300 seconds earlier than the
			// computed moment.
			AddNotice(id,(int)ts.TotalSeconds-300,title,content,repeatType);	
			return;
		}

		private void ClearNotifications(){
			RemoveAllNotice();
		}
		private static AndroidJavaRunnable clearRunnable;
		public static void RemoveAllNotice(){
			try{
				// The delegate is built once and reused for every clear.
				if(clearRunnable==null){
					clearRunnable=delegate(){
						ClearOnUIThread();
					};
				}
				AndroidHelper.RunOnUIThread(clearRunnable);
			}catch(System.Exception ex){
				Debug.LogException(ex);
			}
		}
		private static void CreateNoticeHelper(){
			try{
				// Created at most once; a failed creation leaves it null, so later calls try
				// again.
				if(notice==null){
					notice = new AndroidJavaObject("com.obreto.notification.NotificationHelper");
					notice.Call("setContext", AndroidHelper.CurrentActivity() );
				}
			}catch(System.Exception ex){
				Debug.LogException(ex);
			}
		}
		public static void AddNotice(int ID, int time, string title,string content,int repeatType){
			{
				try{
					// Doubled braces are literal in the format string, so the result is a JSON
					// object with id, time, title, content and repeatType.
					string noticeText = string.Format("{{\"id\":{0},\"time\":{1},\"title\":\"{2}\",\"content\":\"{3}\", \"repeatType\":{4}}}", ID, time, title, content, repeatType);
					AndroidHelper.RunOnUIThread(delegate(){
						try{
							if(notice==null){
								CreateNoticeHelper();
							}
							// If the helper could not be created, the notice is dropped without a
							// log.
							if(notice==null){
								return;
							}
							notice.Call("pushMessageByJson", noticeText, true);
				
						} catch(System.Exception ex) {
							Debug.LogException(ex);
						}
					});
					

				}catch(System.Exception ex){
					Debug.LogException(ex);
				}
			}
		}
		private static void ClearOnUIThread(){
			{
				try{
					if(notice==null){
						CreateNoticeHelper();
					}
					if(notice==null){
						return;
					}
					notice.Call("clear");
				}catch(System.Exception ex){
					Debug.LogException(ex);
				}
			}
		}
	}
}
