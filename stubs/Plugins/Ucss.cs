// Replacement for the UCSS plug-in's HTTP service: GetString downloads with the engine's WWW and
// calls back on the main thread (from a hidden runner object in the frame loop); a request that
// does not answer within its time-out calls onTimeOut instead.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ucss
{
    public delegate void EventHandlerHTTPString(string text, string transactionId);
    public delegate void EventHandlerServiceError(string error, string transactionId);
    public delegate void EventHandlerServiceTimeOut(string transactionId);

    public class UCSS
    {
        public static class HTTP
        {
            private static readonly HashSet<string> transactions = new HashSet<string>();
            private static int lastId;

            /// <summary>Starts the download and returns its transaction id.</summary>
            public static string GetString(string url, EventHandlerHTTPString onCompleteCallback, EventHandlerServiceError onErrorCallback, EventHandlerServiceTimeOut onTimeOut, int timeOut)
            {
                string id = (++lastId).ToString();
                transactions.Add(id);
                StandInRunner.Run(Download(id, url, onCompleteCallback, onErrorCallback, onTimeOut, timeOut));
                return id;
            }

            public static void RemoveTransaction(string transactionId) { transactions.Remove(transactionId); }

            private static IEnumerator Download(string id, string url, EventHandlerHTTPString onText, EventHandlerServiceError onError, EventHandlerServiceTimeOut onTimeOut, int timeOut)
            {
                var www = new WWW(url);
                float deadline = Time.time + timeOut;
                while (!www.isDone && Time.time < deadline) yield return null;
                if (!transactions.Contains(id)) yield break;
                if (!www.isDone)
                {
                    if (onTimeOut != null) onTimeOut(id);
                }
                else if (www.error != null)
                {
                    transactions.Remove(id);
                    if (onError != null) onError(www.error, id);
                }
                else
                {
                    transactions.Remove(id);
                    if (onText != null) onText(www.text, id);
                }
            }
        }
    }
}
