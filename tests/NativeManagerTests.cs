/*
 * Checks NativeManager in both directions. Outgoing calls must reach the Android service classes
 * with their arguments. Incoming replies are a type number, optionally followed by '$' and an
 * argument, and must reach the Lua listeners registered for that type.
 */
using System;
using System.Collections.Generic;
using Core;
using GalmeVia;
using NLua;
using UnityEngine;
using Xunit;

public class NativeManagerTests
{
	[Fact]
	public void CallsReachTheirServiceWithArguments()
	{
		var calls = new List<string>();
		Action<string, string, LogType> record = (message, stackTrace, type) => calls.Add(message);
		Application.logMessageReceived += record;
		NativeManager.instance.PayWeChat("order");
		NativeManager.instance.SelectPhoto();
		Application.logMessageReceived -= record;
		const string service = "com.galmevia.xblnumber.service.";
		Assert.Equal(new[] { service + "WeChatService.pay(" + Config.WeChatAppId + ", order)", service + "PhotoService.takePhoto(SelectFromPhone)" }, calls);
	}

	[Fact]
	public void RepliesCallEachLuaListenerOnceWithSelfAndArgument()
	{
		using (var lua = new Lua())
		{
			lua.DoString("got = {} function listener(self, arg) got[#got + 1] = self.name .. '=' .. tostring(arg) end");
			var listener = new LuaInterface.LuaFunction(lua.GetFunction("listener"));
			var self = new LuaInterface.LuaTable((NLua.LuaTable)lua.DoString("return { name = 'panel' }")[0]);
			var manager = NativeManager.instance;
			manager.AddListener(NativeMessageType.PayWeChat, listener, self);
			// 3 is PayWeChat, counting on from TakePhoto = 1; the expected result has no entry for
			// the second reply, "again".
			manager.NativeSendMessage("3$paid");
			manager.NativeSendMessage("3$again");
			manager.AddListener(NativeMessageType.Share, listener, self);
			// With no '$', the Share listener receives nil as its argument.
			manager.NativeSendMessage("4");
			manager.AddListener(NativeMessageType.Share, listener, self);
			// After this, the expected result shows "4$removed" reaching no listener.
			manager.RemoveListener(NativeMessageType.Share, listener, self);
			manager.AddListener(NativeMessageType.TakePhoto, listener, self);
			manager.RemoveAllListener(NativeMessageType.TakePhoto);
			manager.NativeSendMessage("4$removed");
			manager.NativeSendMessage("1$removed");
			Assert.Equal("panel=paid,panel=nil", lua.DoString("return table.concat(got, ',')")[0]);
			// The part before '$' must parse as a number, so "pay" throws.
			Assert.Throws<FormatException>(() => manager.NativeSendMessage("pay$x"));
		}
	}
}
