using Framework;
using System;
using Core;
using MiniJSON;
using System.Collections.Generic;

namespace ResUpdate
{
    /// <summary>
    /// 检查当前版本是否处于审核状态的命令
    /// </summary>
    public class CheckIsInAuditCommand : Command
    {
        static string UrlAuditStatus { get { return Config.UrlAuditStatus; } }

        protected override void StartCommand()
        {
            var statusUrl = string.Format(UrlAuditStatus, Config.ResVersion);
            // Appending the current ticks gives every load a distinct URL, so a cached status file
            // is not reused.
            Singleton<ResManager>.instance.Load(statusUrl + "?" + DateTime.Now.Ticks, ResStorageType.Remote, OnAuditStatusLoaded);
        }

        void OnAuditStatusLoaded(YResource resource)
        {
            if (string.IsNullOrEmpty(resource.error))
            {
                var data = Json.Deserialize(resource.GetText()) as Dictionary<string, object>;
                object status;
                int value;

                // True only when status is 1; a file that is no JSON or has no numeric status makes it
                // false. On a load error IsInAudit keeps its previous value, and the command still succeeds.
                Config.IsInAudit = data != null && data.TryGetValue("status", out status) && int.TryParse(Convert.ToString(status), out value) && value == 1;

            }
            OnCompleted(Command.Status.Success);
        }
    }
}
