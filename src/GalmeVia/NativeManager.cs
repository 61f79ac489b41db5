/*
 * Bridges the game to Android native code and back. Outgoing calls each create an AndroidJavaClass
 * for a service class and call a static Java method on it, passing the WeChat app id from Config
 * where that service needs it. Incoming results arrive as strings through NativeSendMessage, which
 * parses a message type and an optional argument and hands them to the Lua callbacks registered
 * for that type with AddListener. A type's callbacks fire once, because they are cleared after
 * each notification, so Lua must register again before each native request whose answer it waits
 * for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Framework;
using LuaInterface;
using GalmeVia.Scripts.Start;

namespace GalmeVia
{
	public class NativeManager : MonoSingleton<NativeManager>
	{
		/// <summary>
		/// Holds one event per message type; AddListener creates entries on first use, and only
		/// RemoveAllListener drops them.
		/// </summary>
		Dictionary<NativeMessageType, EventActionT1<string>> _mapType2listener = new Dictionary<NativeMessageType,EventActionT1<string>>();
		#region communication

		/// <summary>
		/// The type string chooses between picking from the gallery and using the camera; the two
		/// public wrappers below pass the matching TakePhotoType value.
		/// </summary>
		private void TakePhoto(string type)
		{
			new AndroidJavaClass("com.galmevia.xblnumber.service.PhotoService").CallStatic("takePhoto", type);
		}
		public void InitNotifyBridge()
		{
		}

		public void SetupAudio()
		{
		}
		public string GetDeviceId()
		{
			return new AndroidJavaClass("com.galmevia.xblnumber.service.DeviceService").CallStatic<string>("getDeviceUuid");
		}

		public bool IsPad()
		{
			return new AndroidJavaClass("com.galmevia.xblnumber.service.DeviceService").CallStatic<bool>("isPad");
		}

		public string GetDeviceModel()
		{
            return SystemInfo.deviceModel;
        }

		public string GetOperatingSystem()
		{
            return SystemInfo.operatingSystem;
        }

		public bool IsWeChatInstalled()
		{
			return new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic<bool>("isWeChatInstalled", Config.WeChatAppId);
		}

		public void LoginWeChat()
		{
			new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic("login", Config.WeChatAppId);
		}

		public void PayWeChat(string payInfo)
		{
			new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic("pay", Config.WeChatAppId, payInfo);
		}

		public void SelectPhoto()
		{
			TakePhoto(TakePhotoType.SelectFromPhone);
		}

		public void TakePhoto()
		{
			TakePhoto(TakePhotoType.TakePhoto);
		}

		public void InitIOSPayObserver()
		{
		}

		public void PayIOS(string productId, string orderType)
		{
		}

		public void DoIOSPayRestore()
		{
		}

		public bool GetIAPVerifyStatus()
		{
			return false;
		}

		public string GetIAPVerifyVerID()
		{
			return string.Empty;
		}

		public string GetIAPVerifyReceipt()
		{
			return string.Empty;
		}

		public void SetIAPVerifyStatus(bool status)
		{
		}

        public void ShowCommonWebView(string url, string title)
        {
            new AndroidJavaClass("com.galmevia.xblnumber.service.WebViewService").CallStatic("showWebView", url, title);
        }

        public void ShowPayView(string url, string query)
        {
            new AndroidJavaClass("com.galmevia.xblnumber.service.PayService").CallStatic("showPayView", url, query);
        }

		public void ShowAppReview()
        {
		}

		public void SetClipboard(string content)
		{
            new AndroidJavaClass("com.galmevia.xblnumber.service.DeviceService").CallStatic("setClipboard", content);
		}

		public string GetClipboard() 
		{
            return new AndroidJavaClass("com.galmevia.xblnumber.service.DeviceService").CallStatic<string>("getClipboard");
        }

		public void Share(int scene,int shareType, string shareContent)
		{
			new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic("share", Config.WeChatAppId, scene, shareType,  shareContent);
		}

		public void SubscribeMessage(string weChatAppId, int scene, string templateId, string reserved)
        {
            new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic("subscribeMessage", weChatAppId, scene, templateId, reserved);
        }

		public void LaunchApp(string packageName)
        {
            new AndroidJavaClass("com.galmevia.xblnumber.service.DeviceService").CallStatic("launchApp", packageName);
        }

		public void ShowQrcodeLoginView(string weChatAppId, string url, string query, string title)
		{

            new AndroidJavaClass("com.galmevia.xblnumber.service.WeChatService").CallStatic("qrcodeLogin", weChatAppId, url, query, title);
        }

		public bool OpenAppInAppStore(string packageName, bool isFromAd)
        {
            return new AndroidJavaClass("com.galmevia.xblnumber.service.AppStoreService").CallStatic<bool>("openAppInAppStore", packageName, isFromAd);
        }

		public bool IsAppInstalled(string packageName)
        {
            return new AndroidJavaClass("com.galmevia.xblnumber.service.AppStoreService").CallStatic<bool>("isAppInstalled", packageName);
        }

		private void Notify(NativeMessageType messageType, string args = null)
		{
			EventActionT1<string> t;
			// A message type with no registered event is ignored.
			if(_mapType2listener.TryGetValue(messageType, out t))
			{
				t.Invoke(args);
				// Clearing after invoking makes each listener one-shot, but the event object stays
				// in the map for later AddListener calls.
				t.RemoveAllListener();
			}
        }

		
		public void AddListener(NativeMessageType type, LuaFunction callback, LuaTable callObject)
        {
			EventActionT1<string> t;
            // Reuses the existing event, so several callbacks can wait on the same message type.
            if(!_mapType2listener.TryGetValue(type, out t))
			{
				t = new EventActionT1<string>();
				_mapType2listener.Add(type, t);
			}
            t.AddListener(callback, callObject);
        }
		public void RemoveListener(NativeMessageType type,LuaFunction callback, LuaTable callObject)
		{
			EventActionT1<string> t;
            if(_mapType2listener.TryGetValue(type, out t))
			{
				t.RemoveListener(callback, callObject);
			}
		}
		public void RemoveAllListener(NativeMessageType type)
        {
            // Drops the whole event for this type, unlike Notify, which only clears its listeners.
            _mapType2listener.Remove(type);
        }
        public void NativeSendMessage(string message)
		{
			Debug.Log("NativeSendMessage: "+message);
			// The expected form is type$argument. For example, "5$abc" notifies type 5 with "abc",
			// while "5" notifies type 5 with null, and any text after a second '$' is not passed
			// on.
			String[] strList = message.Split('$');
            // Split always returns at least one element, so this holds even for an empty message;
            // Convert.ToInt32 then throws for a first part that is not an integer.
            if(strList.Length >0)
			{
				
				NativeMessageType messageType = (NativeMessageType)Convert.ToInt32(strList[0]);
				if (strList.Length > 1)
				{
					Notify(messageType, strList[1]);
				}
				else
				{
					Notify(messageType);
				}
			}

        }
		#endregion
    }
}
