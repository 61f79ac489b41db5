/*
 * Runs at startup as a command that asks the config server for the settings of the current
 * environment, channel and local version, and merges the answer into Config. It always finishes
 * with Success, whether the device is offline, the request fails or the answer is unusable, so
 * startup does not stop on this step.
 */
using System;
using System.Collections.Generic;
using Core;
using Framework;
using MiniJSON;

namespace GalmeVia.Scripts.Start
{
    /// <summary>
    /// 从服务器获取最新配置
    /// </summary>
    public class InitConfigFromServer : Command
    {
        protected override void StartCommand()
        {
            if(UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                OnCompleted(Command.Status.Success);
                return;
            }
            var request = new HttpRequest_JsonData(Config.UrlConfig);
            request.TimeOutSecond = 3;
            request.AddParameter("env", Config.Env);
            request.AddParameter("appName", "xblMathNumber");
            request.AddParameter("channel", Config.ChannelId);
            request.AddParameter("ver", Config.LocalVersion);
            Singleton<HttpManager>.instance.Request(request, OnServerConfigLoaded);
        }

        void OnServerConfigLoaded(HttpResponse response)
        {
            // On a request error the local config is left unchanged.
            if (string.IsNullOrEmpty(response.error))
            {
                var data = Json.Deserialize(((HttpResponse_Lua)response).text) as Dictionary<string, object>;

                // An answer that is no JSON object leaves the local config as it is.
                if (data != null)
                    Config.OverrideFromServer(data);
            }
            OnCompleted(Command.Status.Success);
        }
    }
}
