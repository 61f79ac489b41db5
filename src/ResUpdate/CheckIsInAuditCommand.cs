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
                var str = resource.GetText();

                var data = (Dictionary<string, System.Object>)Json.Deserialize(str);

                // True only when status is 1. On a load error IsInAudit keeps its previous value,
                // and the command still succeeds.
                Config.IsInAudit = Convert.ToInt32(data["status"].ToString()) == 1;

            }
            OnCompleted(Command.Status.Success);
        }
    }
}
