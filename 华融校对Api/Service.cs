/*
 * Connects the app to the proofreading server: URLs come from the configured base address, request
 * bodies are built as form strings, and Execute posts them through one shared HttpClient. TOKEN
 * supplies the credential, reusing a cached or saved token or logging in once with the stored user
 * and password. StartTasks launches workers that take Send objects from Sended, post them, store
 * each Result in Resulted under the Send's Guid and raise IsHasResulted. Sends are processed only
 * while workers run, so StartTasks must be called first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace 华融校对Api
{
    public class Service
    {
        public Service()
        {

        }
        /// <summary>
        /// 在线校对服务API地址，来自设置中的服务地址
        /// </summary>
      public static string Host => Option.Instance.UrlBase + "api/";

        /// <summary>
        /// 获取在线TOKEN的地址
        /// </summary>
        public static string Login
        {
            get
            {
                return Host + "login.php";
            }
        }

        /// <summary>
        /// 提交检查的地址
        /// </summary>
        public static string Result
        {
            get
            {
                return Host + "check.php";
            }
        }

        /// <summary>
        /// Values go in unencoded; Get_TOKEN encodes user and password before calling this.
        /// </summary>
        public static string _login(string user,string pass)
        {
            return "user=" + user + "&pass=" + pass;
        }

        public static string _check(string token,string content)
        {
            return "token=" + token + "&content=" + content;
        }

        /// <summary>
        /// 请求API
        /// </summary>
        /// <param name="url"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string Execute(string url,string content)
        {
            // Only the first call finds no Accept entries and adds the three media types; the lock
            // keeps concurrent workers from adding them twice.
            lock (Client)
            {
                if (Client.DefaultRequestHeaders.Accept.Count == 0)
                {
                    Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("text/javascript"));
                    Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("*/*"));
                }
            }


            var cont = new StringContent(content);
            // Replaces StringContent's default type so the server reads the body as a UTF-8 form.
            cont.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            cont.Headers.ContentType.CharSet = "UTF-8";
            try
            {
                // Blocks the calling thread until the reply arrives; a non-success status turns
                // the response body into the exception message.
                var rep = Client.PostAsync(url, cont).Result;
                if (rep.IsSuccessStatusCode)
                {
                    return rep.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    throw new Exception(rep.Content.ReadAsStringAsync().Result);
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Shared by every worker and by login, so headers set once apply to all requests.
        /// </summary>
        static HttpClient Client = new HttpClient();

        static string _token;
        /// <summary>
        /// 登录时获取到的TOKEN参数
        /// </summary>
        public static string TOKEN
        {
            get
            {
                if(string.IsNullOrEmpty(_token))
                {
                    // A saved token is reused only if the last login was under 14 days ago: 10
                    // days passes, 15 does not.
                    if (DateTime.Now - Option.Instance.LastLoginTime < TimeSpan.FromDays(14))
                    {
                        _token = Option.Instance.Token;
                    }
                    // Login is tried only on the first read; IsFirstLogin is cleared below on
                    // every read, so later reads without a token return it empty without calling
                    // the server.
                    if (string.IsNullOrEmpty(_token) && IsFirstLogin)
                    {
                        if(!string.IsNullOrEmpty(Option.Instance.User)&&!string.IsNullOrEmpty(Option.Instance.Password))
                        {
                           var t_result = Get_TOKEN(Option.Instance.User, Option.Instance.Password);
                            // Code 1 is success; any other code leaves the token empty and stores
                            // nothing.
                            if(t_result.code == 1)
                            {
                                _token = t_result.token;
                                Option.Instance.LastLoginTime = DateTime.Now;
                                // The stored token is cleared first and written back only when
                                // SavePassword is set, so with it off the token lives only in
                                // memory.
                                Option.Instance.Token = null;
                                if (Option.Instance.SavePassword)
                                    Option.Instance.Token = _token;
                            }
                        }
                    }
                }
                IsFirstLogin = false;
                return _token;
            }
            set
            {
                // Writes both the setting and the cache but not LastLoginTime, so the 14-day
                // window still counts from the last real login.
                Option.Instance.Token = value;
                _token = value;
            }
        }
        /// <summary>
        /// Setting this back to true lets the next TOKEN read log in again.
        /// </summary>
        public static bool IsFirstLogin = true;
        /// <summary>
        /// 获取TOKEN，实际上可以记录下来常用，以免后续长期使用
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static TOKEN_Result Get_TOKEN(string user,string password)
        {
            var loginStr = _login(HttpUtility.UrlEncode(user), HttpUtility.UrlEncode(password));
            var result = Execute(Service.Login, loginStr);
            return JsonConvert.DeserializeObject<TOKEN_Result>(result);
        }

        /// <summary>
        /// Replaced by each StartTasks; running PostMethod loops read whichever instance is
        /// current.
        /// </summary>
        public static System.Threading.CancellationTokenSource CancelTokenSource;

        //用于传输的消息队列
        public static Queue<Send> Sended = new Queue<Send>(3000);

        //返回的消息队列
        public static ConcurrentDictionary<Guid, Result> Resulted = new ConcurrentDictionary<Guid, Result>();

        public static Task[] Tasks
        {
            get;
            set;
        }
        /// <summary>
        /// 开启任务队列
        /// </summary>
        public static void StartTasks(int thread_num = 2)
        {
            // Old workers must stop first: they check the static source, so replacing it before
            // they exit would keep them running.
            StopTasks();
            Service.CancelTokenSource = new System.Threading.CancellationTokenSource();
            var action = new Action(() =>
            {
                PostMethod();
            });

            Tasks = new Task[thread_num];
            for (int i = 0; i < Tasks.Length; i++)
            {
                // The token only prevents a task that has not yet started; running loops end by
                // checking IsCancellationRequested themselves.
                Tasks[i] = Task.Run(action, Service.CancelTokenSource.Token);
            }

        }
        /// <summary>
        /// 停止已开启的任务队列
        /// </summary>
        public static void StopTasks()
        {
            if(Service.CancelTokenSource!= null)
                Service.CancelTokenSource.Cancel();
            if (Service.Tasks != null)
            {
                // Waits until every worker notices cancellation, including finishing any HTTP
                // request in progress.
                Task.WaitAll(Tasks);
            }

        }
        /// <summary>
        /// 最全局唯一线程安全的提交队列
        /// </summary>
        public static  void PostMethod()
        {

            // With an empty queue the loop checks again straight away.
            while (!Service.CancelTokenSource.IsCancellationRequested)
            {
                Send send = null;
                lock (Sended)
                {
                    if (Sended.Count > 0)
                    {
                        send = Sended.Dequeue(); 
                    }

                }
                if (send != null)
                {
                    Result resultd;
                    try
                    {
                        resultd = send.PostResult();
                    }
                    catch (Exception ex)
                    {
                        //请求失败时返回状态码4（异常），等待结果的调用方不再等下去
                        resultd = new Result(JsonConvert.SerializeObject(new Result_root_object { code = 4, msg = ex.Message, data = "[]" }), send);
                    }
                    // Null means no token: the Send goes back to the end of the queue with
                    // WaitTime increased and is retried while workers run.
                    if (resultd != null)
                    {
                        
                        // The result is stored before the event fires, so handlers and waiting
                        // Send.Result calls can read it from Resulted.
                        Resulted.TryAdd(send.Guid, resultd);
                        OnResult(send);
                    }
                    else
                    {
                        lock (Sended)
                        {
                            send.WaitTime++;
                            Sended.Enqueue(send);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 有人调用此方法的时候已经有发送结果了
        /// </summary>
        public static event EventHandler<Send> IsHasResulted;

        public static void OnResult(Send send)
        {
            // Sender is null because the event is static; the Send argument identifies which
            // result arrived.
            IsHasResulted?.Invoke(null, send);
        }

    }
}
