/*
 * A Send carries text to check and enqueues itself for Service's worker tasks when constructed; a
 * worker calls PostResult, and the caller collects the reply by Guid with Result or Result1.
 */
using System;

namespace 华融校对Api
{
    public class Send
    {
        public Send(string content)
        {
            CreateTime = DateTime.Now;
            Content = content;
            this.Guid = Guid.NewGuid();
            // Locks the same queue object workers lock when dequeuing.
            lock (Service.Sended)
            {
                Service.Sended.Enqueue(this);
            }
        }

        public Guid Guid
        { get; set; }

        public string Content
        {
            get;
            set;
        }

        public Result PostResult()
        {
            if (!string.IsNullOrEmpty(Service.TOKEN))
            {
                // Content is URL-encoded so characters such as & or = cannot split the form
                // fields.
                var postStr = Service._check(Service.TOKEN, System.Web.HttpUtility.UrlEncode(Content));

                var resultstr = Service.Execute(Service.Result, postStr);

                return new Result(resultstr, this);

            }
            // Null means no token is available; the worker then puts this Send back on the queue.
            return null;
        }

        public Result Result()
        {
            // Polls every 300 ms with no limit, blocking the calling thread until a worker stores
            // a result.
            while (!Service.Resulted.ContainsKey(this.Guid))
            {
                System.Threading.Thread.Sleep(300);
            }
            return Service.Resulted[this.Guid];
        }
        public Result Result1()
        {
            int maxWaitLen = 0;
            Result result = null;
            while (!Service.Resulted.ContainsKey(this.Guid))
            {
                System.Threading.Thread.Sleep(300);
                maxWaitLen++;
                // Stops polling and returns null once the counter passes this bound.
                if (maxWaitLen> 1000000000)
                {
                    break;
                }
            }
            if (!(maxWaitLen > 1000000000))
            {
                result = Service.Resulted[this.Guid];
            }
            return result;
        }

        /// <summary>
        /// 等待时间记录
        /// </summary>
        public int WaitTime
        {
            get;
            set;
        }

        public DateTime CreateTime 
        {
            get; 
            set;
        }


    }
}
