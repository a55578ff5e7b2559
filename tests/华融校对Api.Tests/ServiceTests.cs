using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xunit;
using 华融校对Api;

namespace 华融校对Api.Tests
{
    [Collection("server")]
    public class ServiceTests
    {
        public ServiceTests(ServerFixture fixture)
        {
            Option.Instance.UrlBase = fixture.Server.UrlBase;
        }

        [Fact]
        public void Get_TOKEN_GivesTokenForDemoAccountAndRefusesWrongPassword()
        {
            // Expects accounts.txt to hold demo with demo123; a refusal carries no token, so token
            // reads null.
            var ok = Service.Get_TOKEN("demo", "demo123");
            Assert.Equal(1, ok.code);
            Assert.False(string.IsNullOrEmpty(ok.token));

            var wrong = Service.Get_TOKEN("demo", "wrong");
            Assert.NotEqual(1, wrong.code);
            Assert.Null(wrong.token);
        }

        [Fact]
        public void TOKEN_UsesSavedTokenYoungerThan14DaysWithoutLoggingIn()
        {
            Service.TOKEN = null;
            Option.Instance.Token = "saved";
            Option.Instance.LastLoginTime = DateTime.Now.AddDays(-13);
            Option.Instance.User = "demo";
            Option.Instance.Password = "demo123";
            Service.IsFirstLogin = true;
            // A login would throw here: nothing listens on this port.
            Option.Instance.UrlBase = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";

            // Thirteen days is inside the 14-day limit, so the saved token comes back without a
            // login.
            Assert.Equal("saved", Service.TOKEN);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TOKEN_LogsInWithSavedAccountOnFirstUseAndKeepsTokenOnlyWhenSavePasswordIsOn(bool savePassword)
        {
            Service.TOKEN = null;
            Option.Instance.Token = "stale";
            // Fifteen days is past that limit, so reading TOKEN logs in with the saved account.
            Option.Instance.LastLoginTime = DateTime.Now.AddDays(-15);
            Option.Instance.User = "demo";
            Option.Instance.Password = "demo123";
            Option.Instance.SavePassword = savePassword;
            Service.IsFirstLogin = true;

            var token = Service.TOKEN;

            Assert.False(string.IsNullOrEmpty(token));
            Assert.NotEqual("stale", token);
            Assert.True(DateTime.Now - Option.Instance.LastLoginTime < TimeSpan.FromMinutes(1));
            // The new token stays in Option.Token only when SavePassword is on; otherwise
            // string.Empty is stored.
            Assert.Equal(savePassword ? token : string.Empty, Option.Instance.Token);
            // Code 1 shows that the server accepts the new token; Sended is cleared so no send of
            // this test is left for later tests.
            Assert.Equal(1, new Send("按装").PostResult().Code);
            Service.Sended.Clear();
        }

        [Fact]
        public void TOKEN_SetToNullSignsOutAndDoesNotLogInAgainAfterFirstUse()
        {
            Service.TOKEN = "signed-in";
            Assert.Equal("signed-in", Service.TOKEN);

            // Clearing TOKEN also empties Option.Token; the expired time and saved account must
            // then bring no login.
            Service.TOKEN = null;
            Option.Instance.LastLoginTime = DateTime.Now.AddDays(-15);
            Option.Instance.User = "demo";
            Option.Instance.Password = "demo123";

            Assert.Equal(string.Empty, Option.Instance.Token);
            Assert.True(string.IsNullOrEmpty(Service.TOKEN));
        }

        [Fact]
        public void StartTasks_ChecksQueuedTextAndRaisesIsHasResulted()
        {
            Service.TOKEN = Service.Get_TOKEN("demo", "demo123").token;
            var raised = new List<Send>();
            EventHandler<Send> handler = (s, send) => { lock (raised) raised.Add(send); };
            Service.IsHasResulted += handler;
            try
            {
                Service.StartTasks(2);
                // Traced by character, 按装 stands at 1 to 3, 做为 at 6 to 8 and 帐号 at 8 to 10, end
                // exclusive, in start order as the server sorts them.
                var sent = new Send("请按装软件，做为帐号");
                var result = sent.Result();
                Service.StopTasks();

                Assert.Equal(1, result.Code);
                Assert.Same(sent, result.Send);
                Assert.Equal(new[] { "按装:安装:1:3:错误", "做为:作为:6:8:疑似错误", "帐号:账号:8:10:疑似错误" },
                    result.Data.Select(d => $"{d.sourceText}:{d.replaceText}:{d.start}:{d.end}:{d.ErrorType}"));
                lock (raised) Assert.Contains(sent, raised);
                Assert.All(Service.Tasks, t => Assert.True(t.IsCompleted));
            }
            finally
            {
                // IsHasResulted is static, so the handler is removed even when an assert fails.
                Service.IsHasResulted -= handler;
            }
        }

        [Fact]
        public void StartTasks_OnNetworkErrorGivesCode4ResultAndTheWorkersGoOn()
        {
            Service.TOKEN = "any";
            Option.Instance.UrlBase = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";
            Service.StartTasks(2);
            try
            {
                var sent = new Send("按装");
                var waiting = Task.Run(() => sent.Result());

                // The bounded wait fails the test rather than letting it hang; after the error the
                // workers must still be running.
                Assert.True(waiting.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(4, waiting.Result.Code);
                Assert.Null(waiting.Result.Data);
                Assert.All(Service.Tasks, t => Assert.False(t.IsCompleted));
            }
            finally
            {
                Service.StopTasks();
            }
        }

        [Fact]
        public void PostResult_WithoutTokenGivesNullAndTheSendStaysQueued()
        {
            Service.TOKEN = null;
            Service.IsFirstLogin = false;
            var send = new Send("按装");

            // No token and IsFirstLogin off mean no login: PostResult gives null and the send
            // stays in Sended, which is read under its lock.
            Assert.Null(send.PostResult());
            lock (Service.Sended) Assert.Contains(send, Service.Sended);
            Service.Sended.Clear();
        }

        [Fact]
        public void PostResult_WithUnknownTokenGivesCodeMinusOneAndNoData()
        {
            Service.TOKEN = "unknown";
            var result = new Send("按装").PostResult();
            Service.Sended.Clear();

            // The server answers an unknown token with code -1 and an empty data array, which
            // Result turns into null Data.
            Assert.Equal(-1, result.Code);
            Assert.Null(result.Data);
        }

        [Fact]
        public void Execute_OnErrorStatusThrowsWithTheAnswersBody()
        {
            var ex = Assert.Throws<Exception>(() => Service.Execute(Service.Host + "missing.php", ""));
            // The message shows that Service.Host ends in the server's api/ path, and that Execute
            // throws the 404 body as the exception text.
            Assert.Equal("not found: /api/missing.php", ex.Message);
        }

        [Fact]
        public void Update_Result_ReadsUpdateAnswer()
        {
            string json;
            using (var stream = new WebClient().OpenRead(Service.Host + "update.php"))
                json = new StreamReader(stream, Encoding.UTF8).ReadToEnd();

            var update = JsonConvert.DeserializeObject<Update_Result>(json);

            Assert.Equal(new Version(1, 0, 0, 0), update.version);
            Assert.Equal("当前已是最新版本。", update.Info);
            Assert.Equal("https://proofread.example/download/setup.exe", update.Url);
        }
    }
}
