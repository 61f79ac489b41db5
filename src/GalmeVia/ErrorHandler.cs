/*
 * Sends error reports to a log server as a form POST. Each report is built from the resource
 * version, device model, operating system, log message and stack trace. Once started, the handler
 * hooks Unity's log callback and reports only the first Error or Exception the app logs, while
 * CollectMessage lets other code post a message at any time. Both paths fill the shared id, typ
 * and data fields and then start DoPost on the scheduler, which copies those fields into the form.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using Core;
using Framework;
using UnityEngine;

namespace GalmeVia
{
    public class ErrorHandler : MonoSingleton<ErrorHandler>
    {
        
        /// <summary>
        /// Static, so it is shared by every instance and stays false for the rest of the process
        /// once the first error has been reported.
        /// </summary>
        static bool _isFirstTime = true;// 当第一次打印时，其它打印变成无效
        static string LogFilePath;
        public void CollectMessage(string logString,string stackTrace)
        {
            this.id = "xblMathNumberClient_" + Config.Env;
            this.typ = "log";
            this.data = GetUniformData(logString,stackTrace);
            // StartCoroutine runs DoPost up to its first yield immediately, so the form is built
            // from the values set just above.
            Scheduler.instance.StartCoroutine(DoPost());
        }
        void Start()
        {
            Application.logMessageReceived += OnLogMessage;
        }
        void OnLogMessage(string logString,string stackTrace, LogType type)
        {
            if(type == LogType.Error || type == LogType.Exception)
            {
                if (_isFirstTime)
                {
                    _isFirstTime = false;
                    this.id = "xblMathNumberClient_" + Config.Env;
                    this.typ = "log";
                    this.data = GetUniformData(logString,stackTrace);
                    Scheduler.instance.StartCoroutine(DoPost());

                }
            }
        }
        private string GetUniformData(string logString,string stackTrace)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Config.ResVersion);
            sb.Append("_");
            sb.Append(SystemInfo.deviceModel);
            sb.Append("_");
            sb.Append(SystemInfo.operatingSystem);
            sb.Append("_");
            sb.Append(logString);
            sb.Append("_");
            sb.Append(stackTrace);
            return sb.ToString();
        }
        string id = "";
        string typ = "";
        string data = "";
        IEnumerator DoPost()
        {
            WWWForm form = new WWWForm();
            form.AddField("id", this.id);
            form.AddField("typ", this.typ);
            form.AddField("data", this.data);
            form.AddField("appName", "xblMathNumber");
            using (var w = new WWW(Config.GetHttpServer("logHttpServer"),  form))
                yield return w;
        }
    }
}
