/*
 * Runs the ribbon commands of a Word proofreading add-in. On load it prepares the error-colour map
 * and the per-window pane dictionaries, then checks for updates on a worker thread. A
 * whole-document check goes button1_Click → startwork → SetProgress on a background thread, which
 * splits the paragraphs into ranges and starts one morestart1 thread per range. Each of those
 * threads sends batches of paragraph text through Send, marks every returned error as a coloured
 * bookmark named "WZJC…" and adds it to the result pane held in main. The threads share the static
 * counters progress_No (work done) and ss (threads finished), and SetProgress polls both. The
 * result pane's select, adopt and ignore events are tied back to bookmarks by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using 华融校对Api;
using 文本纠错.wpf;

namespace 文本纠错
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Created in Ribbon1_Load so that the update check and its dialogs do not hold up ribbon
        /// loading.
        /// </summary>
        private BackgroundWorker backgroundUpdate;

        /// <summary>
        /// Set once in Ribbon1_Load; every document read and bookmark write in this class goes
        /// through it and its ActiveDocument.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Application WordApp;
        /// <summary>
        /// Evaluated once when the type is first used and not updated in this code, so
        /// button1_Click and morestart see the network state as it was at startup.
        /// </summary>
        public static bool netcheck = CheckNetwork.IsConnectInternet();
        /// <summary>
        /// Keys are an ErrorTypeEnum name plus "_color"; bookmarkadd builds the key the same way,
        /// so an error type with no entry here makes that lookup throw.
        /// </summary>
        public static Dictionary<string, string> ColorDic = new Dictionary<string, string>();//该字典将错误类型对应的16进制颜色值存起来
        /// <summary>
        /// Paragraphs handled so far across all checking threads; startwork resets it to 0, and
        /// SetProgress reads it to draw the progress bar.
        /// </summary>
        public static int progress_No = 0;//当前处理的进度
        /// <summary>
        /// Number of checking threads that have finished; each thread adds 1 once at its end, and
        /// SetProgress waits until it equals the thread count, then sets it back to 0.
        /// </summary>
        public static int ss = 0;
        public static int jd = 0;
        /// <summary>
        /// Result pane of the active window; cb and WordApp_WindowActivate set it, and the checking
        /// threads add results to it.
        /// </summary>
        public static Main main;
        public progress_bar progress_Bar;
        public ProgressBar pro;
        public Label lab, lab1, lab2, lab3, lab4;
        public static ErrorTypeEnum sendEnum;
        /// <summary>
        /// Cleared when the server answers with Code -1; the checking threads stop at their next
        /// result once it is false. button1_Click sets it back to true before each run.
        /// </summary>
        public static bool prono = true;
        /// <summary>
        /// count holds the paragraph count of the active document and is the progress maximum.
        /// </summary>
        public int count, pcount;
        /// <summary>
        /// Batch size: number of paragraphs joined into one request in morestart1. SetProgress also
        /// uses it as the smallest share of paragraphs per thread.
        /// </summary>
        public int pj = 10;//每次请求发送的段落数
        /// <summary>
        /// Set to false by a checking thread on an authentication failure; SetProgress reports this
        /// after the run and restores it to true.
        /// </summary>
        public static bool code = true;
        public static Version version_new;
        public static string url;
        public static Version version;
        /// <summary>
        /// Temp path of the downloaded installer; it is set before the download starts and read in
        /// wc_DownloadFileCompleted.
        /// </summary>
        private string filename;

        /// <summary>
        /// Signature used to marshal ShowProgress onto the progress window's thread through Invoke.
        /// </summary>
        private delegate void ShowProgressDelegate(int totalStep, int currentStep);

        /// <summary>
        /// Runs once when the ribbon loads. It sets up shared state before any button can use it,
        /// then starts the update check in the background.
        /// </summary>
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            // Turns off WinForms cross-thread checks, so worker threads can touch controls such as
            // pro and lab directly without an InvalidOperationException.
            Control.CheckForIllegalCrossThreadCalls = false;

            // 错误 and 严重错误 share red; 疑似错误 is pink.
            ColorDic.Add("错误_color", "#FF0000");
            ColorDic.Add("疑似错误_color", "#ffc0cb");
            ColorDic.Add("严重错误_color", "#FF0000");

            // One pane per Word window, keyed by window handle; Mains uses the same handle as a
            // string. cb fills both.
            Share.TaskPanes = new Dictionary<long, Microsoft.Office.Tools.CustomTaskPane>();
            Share.Mains = new Dictionary<string, Main>();

            WordApp = Globals.ThisAddIn.Application;

            //更新版本
            backgroundUpdate = new BackgroundWorker();
            // The check runs on a thread-pool thread, so its network calls and message boxes do
            // not block Word's UI.
            backgroundUpdate.DoWork += BackgroundUpdate_DoWork;
            backgroundUpdate.RunWorkerAsync();

        }

        #region 自动检测更新

        /// <summary>
        /// Waits 3 s, and only when now is later than the stored LastDate does it ping the update
        /// host and read a JSON document with "var", "info" and "url". It compares "var" with this
        /// assembly's version. Yes downloads the installer to the temp folder, No pushes LastDate 7
        /// days ahead, and Cancel leaves LastDate unchanged, so the prompt comes back next start.
        /// </summary>
        private void BackgroundUpdate_DoWork(object sender, DoWorkEventArgs e)
        {

            // 等待更新验证
            Thread.Sleep(3000);

            // The same instant is used both for the comparison and as the base of the stored
            // LastDate.
            DateTime thistime = DateTime.Now;

            // 添加计时器
            if (thistime > Properties.Settings.Default.LastDate)
            {
                var newUpdate = new WebClient();
                //地址
                Ping pingSender = new Ping();

                var webPath = Properties.Settings.Default.UpdateUrl;

                // The check stops quietly when the host does not answer the ping; LastDate is left
                // unchanged, so the next start tries again.
                PingReply reply = pingSender.Send(new Uri(webPath).Host);
                if (reply.Status != IPStatus.Success)
                {
                    return;
                }
                //加载
                var stream = newUpdate.OpenRead(webPath);
                //编码
                var websitData = new StreamReader(stream, Encoding.GetEncoding("utf-8")).ReadToEnd();
                //关闭
                stream.Close();
                stream.Dispose();
                // The update feed must be JSON with string fields "var" (version), "info" and
                // "url".
                JObject Jwebdata = JObject.Parse(websitData);

                //获取当前正在运行的【版本】
                version = Assembly.GetExecutingAssembly().GetName().Version;
                //获取最新的版本号
                version_new = new Version(Jwebdata["var"].ToString());
                //更新文本
                string info = Jwebdata["info"].ToString();
                //下载地址；
                url = Jwebdata["url"].ToString();

                if (version_new > version)
                {
                    // Yes = download now, No = ask again in 7 days, Cancel = ask at the next
                    // start.
                    DialogResult result = MessageBox.Show("检测到文字校对有更新，是否下载？\n★强烈建议您下载最新版本！★\n（点击“是”进行更新，点击“否”7天后再说，点击“取消”下次启动时再提示。）", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            //下载最新版本
                            Uri uri = new Uri(url);
                            // The local name is the last segment of the URL path; for example
                            // …/files/setup.exe becomes %TEMP%\setup.exe.
                            filename = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));

                            // Removes an earlier download of the same name so the new file
                            // replaces it.
                            if (File.Exists(filename))
                            {
                                File.Delete(filename);
                            }

                            //下载更新
                            WebClient wc = new WebClient();
                            // DownloadFileAsync returns at once; the file is launched from
                            // wc_DownloadFileCompleted.
                            wc.DownloadFileAsync(uri, filename);
                            wc.DownloadFileCompleted += wc_DownloadFileCompleted;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    if (result == DialogResult.No)
                    {
                        // No: the check is skipped until seven days from now.
                        Properties.Settings.Default.LastDate = thistime.AddDays(7);
                        Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    // No newer version: LastDate becomes now, so the next start (a later time)
                    // checks again.
                    Properties.Settings.Default.LastDate = thistime;
                    Properties.Settings.Default.Save();
                }
            }
        }


        /// <summary>
        /// On success it launches the downloaded file through the shell; any exception while
        /// starting it is reported as a cancelled installation. A download error only shows a
        /// failure message.
        /// </summary>
        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            if (e.Error == null)
            {
                MessageBox.Show("Download complete!, running exe", "Completed!");
                try
                {
                    System.Diagnostics.Process.Start(filename);
                }
                catch (Exception)
                {
                    MessageBox.Show("已取消安装，请及时升级");
                }
            }
            else
            {
                MessageBox.Show("Unable to download exe, please check your connection", "Download failed!");
            }
        }

        #endregion
        /// <summary>
        /// Opens the login window modally.
        /// </summary>
        private void button6_Click_1(object sender, RibbonControlEventArgs e)
        {
            LoginWindow window = new LoginWindow();
            window.ShowDialog();
        }


        /// <summary>
        /// Refuses when the startup network check failed, asks for a login when Service.TOKEN is
        /// empty, and otherwise starts a whole-document check.
        /// </summary>
        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            if (!netcheck)
            {
                MessageBox.Show("网络异常");
            }
            else if (String.IsNullOrEmpty(Service.TOKEN))
            {
                //登录框
                LoginWindow window = new LoginWindow();
                window.ShowDialog();
            }
            else
            {
                // Stays disabled until SetProgress finishes, so two checks cannot run at once.
                button1.Enabled = false;
                // Clears any earlier authentication failure so this run is not stopped at once.
                prono = true;
                startwork();
            }
        }

        /// <summary>
        /// Runs on the UI thread. cb runs first so that main points at the active window's pane
        /// before any checking thread adds to it. Old marks are cleared, the progress window is
        /// built and shown, and the real work is handed to SetProgress on a background thread.
        /// </summary>
        public void startwork()
        {


            cb();
            // Removes the previous run's WZJC bookmarks and their pane entries.
            bookmarksdelete(WordApp.ActiveDocument.Bookmarks);

            progress_Bar = new progress_bar();
            pro = new System.Windows.Forms.ProgressBar();

            progress_Bar.Show();
            // Fixed pixel placement inside the progress_bar window; the label below uses the same
            // width and left edge.
            pro.Width = 556;
            pro.Height = 30;
            pro.Left = 59;
            pro.Top = 180;

            lab = new System.Windows.Forms.Label();
            lab.Width = 556;
            lab.Height = 30;
            lab.Left = 59;
            lab.Top = 220;
            lab.AutoSize = false;
            lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            progress_Bar.Controls.Add(lab);
            progress_Bar.Controls.Add(pro);
            progress_Bar.Visible = true;
            // Progress restarts from zero for each run.
            progress_No = 0;


            // SetProgress ignores its state argument. As a background thread it does not keep
            // Word's process alive.
            ParameterizedThreadStart pts = new ParameterizedThreadStart(SetProgress);
            Thread thread = new Thread(pts);
            //将线程定为后台线程，那么软件关闭时，线程也会被关闭。
            thread.IsBackground = true;

            thread.Start();

        }

        /// <summary>
        /// Runs on the progress window's thread via Invoke. The percentage uses integer division;
        /// for example 37 of 120 gives 3700 / 120 = 30%.
        /// </summary>
        private void ShowProgress(int totalStep, int currentStep)
        {

            if (currentStep >= totalStep)
            {
                // Value must lie between Minimum and Maximum or the control throws, so a counter
                // past the total is clamped.
                pro.Value = totalStep;//以minimum maximum的值为区间轴。大于maximum或小于minimum就会报错。
            }
            else
            {
                pro.Value = currentStep;
            }
            pro.Maximum = totalStep;
            lab.Text = "文档处理进度 " + (currentStep * 100 / totalStep) + "%";//为进度条加提示文子。
        }

        #region 后台处理函数
        /// <summary>
        /// Splits the document among 8 threads that run morestart, one request per paragraph, waits
        /// until all 8 have incremented ss, then hides the progress window and shows the pane
        /// again.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //清空结果框

            bookmarksdelete(WordApp.ActiveDocument.Bookmarks);
            count = WordApp.ActiveDocument.Paragraphs.Count; //获取文章的总行数

            int i = 0;
            int j = 1;

            pro.Maximum = count;
            pro.Minimum = 0;

            main.Clear();

            int zx_v = 8;
            // Example: 20 paragraphs → lsb = ceil(20 / 8) = 3, giving ranges 1–3, 4–6, …, 19–20;
            // the eighth range starts at 22 and is empty.
            int lsb = (int)Math.Ceiling((double)count / zx_v);//zx_v代表线程数量，lsb代表每个线程负责的内容



            for (int Kk = 1; Kk < zx_v + 1; Kk++)
            {
                int qh = (Kk - 1) * lsb + 1;
                int wh = Kk * lsb;
                if (wh > count)
                    wh = count;

                int minus_i = Kk;
                // A for-loop variable is shared by all iterations, so the lambda captures
                // per-iteration copies (minus_i, qh, wh) instead of Kk.
                Thread t1 = new Thread(() => morestart(minus_i, qh, wh));
                t1.Start();

                // Starts are spaced 300 ms apart, adding 2.4 s for 8 threads.
                Thread.Sleep(300);
            }


            // The loop ends only when every thread has called Interlocked.Increment on ss.
            while (!(ss == zx_v))
            {
                pro.Value = i;
                pro.Maximum = count;
                lab.Text = "文档处理进度 " + (i * 100 / count) + "%";

            }


            progress_Bar.Hide();  //隐藏处理进度条


            Share.ctp.Visible = false;
            Share.ctp.Visible = true;

        }

        /// <summary>
        /// Runs the whole check off the UI thread. It starts the Service tasks, sizes the thread
        /// count, launches morestart1 per paragraph range, and polls progress every 100 ms until ss
        /// reaches the thread count. It then hides the progress window, resets ss, stops the
        /// Service tasks, reports an authentication failure and re-enables button1.
        /// </summary>
        private void SetProgress(object state)
        {
            Service.StartTasks(Option.Instance.PostCore);

            bookmarksdelete(WordApp.ActiveDocument.Bookmarks);
            count = WordApp.ActiveDocument.Paragraphs.Count;  //获取文章的总行数

            // The progress controls belong to the UI thread that created them, so their limits are
            // set through Invoke.
            progress_Bar.Invoke(new Action(() =>
            {
                pro.Maximum = count;
                pro.Minimum = 0;
            }));

            main.Clear();

            // The starting thread count comes from the user's Core option.
            int zx_v = Option.Instance.Core; //zx_v代表线程数量
            int subcount = (int)Math.Ceiling((double)count / zx_v);//subcount代表每个进程负责的内容
            // subcount can only be 0 when the document reports 0 paragraphs.
            if (subcount == 0) { subcount = 1; }


            // Drops threads until each gets at least pj paragraphs or one thread is left. Example:
            // 35 paragraphs, Core 8, pj 10: shares 5, 5, 6, 7, 9, then 12 with 3 threads, giving
            // 1–12, 13–24 and 25–35.
            while (subcount < pj && zx_v != 1)
            {
                zx_v -= 1;
                subcount = (int)Math.Ceiling((double)count / zx_v);
            }

            // Ranges are contiguous and disjoint, and the last is clipped to count; a thread whose
            // range starts past count does no work but still increments ss.
            for (int Kk = 1; Kk < zx_v + 1; Kk++)
            {
                int qh = (Kk - 1) * subcount + 1;
                int wh = Kk * subcount;
                if (wh > count)
                    wh = count;


                int minus_i = Kk;
                progress_Bar.Invoke(new Action(() => lab.Text = "正在读取文档，请稍等......"));
                // Captures per-iteration copies, as the shared loop variable Kk would change under
                // the lambda.
                Thread t1 = new Thread(() => morestart1(minus_i, qh, wh));
                t1.Start();

                Thread.Sleep(300);
            }

            // Any exception from Invoke during polling is swallowed so the loop keeps waiting for
            // ss.
            while (!(ss == zx_v))
            {
                try
                {
                    progress_Bar.Invoke(new ShowProgressDelegate(ShowProgress), count, progress_No);
                    System.Threading.Thread.Sleep(100);
                }
                catch (Exception) { }
            }

            progress_Bar.Invoke(new Action(() =>
            {
                lab.Text = null;
                progress_Bar.Visible = false;
            }));

            // Must be reset here, because the next run's threads count up from it and this loop
            // exits on an exact match.
            ss = 0;
            System.Threading.Thread.Sleep(300);
            Service.StopTasks();

            // code is false only if some thread got Code -1 from the server.
            if (!code)
            {
                MessageBox.Show("登录异常，请检查账户密码");
                code = true;
            }
            button1.Enabled = true;

        }
        #endregion

        #region 校对线程函数
        /// <summary>
        /// For paragraphs qs to jw inclusive, it sends each paragraph with more than 3 characters
        /// and at least one Latin letter or CJK character as its own request. It turns the result
        /// offsets, relative to the paragraph start, into bookmarks and pane entries. It stops
        /// early on a network failure or once prono is false, and always ends by incrementing ss.
        /// </summary>
        public void morestart(int count1, int qs, int jw)
        {
            for (int zx = qs; zx < jw + 1; zx++)
            {
                Paragraph p = WordApp.ActiveDocument.Paragraphs[zx];

                progress_No += 1;
                if (!netcheck)
                {
                    break;
                }

                if (p.Range.Text.Length > 3 && System.Text.RegularExpressions.Regex.Matches(p.Range.Text, "[a-zA-Z\u4e00-\u9fbb]").Count != 0)
                {
                    // Absolute document position of the paragraph; each result offset is added to
                    // it.
                    int p_v = p.Range.Start;
                    //发送数据
                    Send send = new Send(p.Range.Text);
                    Result result = send.Result();
                    if (result != null)

                    {


                        ////验证失败
                        if (result.Code == -1)
                        {
                            code = false;
                            prono = false;

                        }

                        if (!prono)
                        {
                            break;
                        }

                        // Bookmark names are "WZJC" + paragraph index + "s" + counter from 3; for
                        // example the second error in paragraph 12 is WZJC12s4.
                        int num = 3;

                        if (result.Data != null)
                        {
                            foreach (var item1 in result.Data)
                            {
                                item1.Bookmarksave = "WZJC" + zx.ToString() + "s" + Convert.ToString(num);
                                // end + 1 here and end - 1 in bookmarkadd cancel out, so the
                                // bookmark covers p_v+start up to p_v+end, end exclusive.
                                bookmarkadd(p_v + item1.start, p_v + item1.end + 1, "WZJC" + zx.ToString() + "s" + Convert.ToString(num), item1);// 写入书签
                                main.Add(item1);
                                num++;
                            }
                        }



                        ReleaseMemory();
                    }

                }
            }
            main.Select_Submit += Main_Select_Submit;
            main.Select += Main_Select;
            main.Select_Cancel += Main_Cancel;
            // Atomic, because several threads finish at about the same time.
            Interlocked.Increment(ref ss);
        }
        #endregion

        #region 校对文本多线程
        /// <summary>
        /// Works through its range in batches of up to pj paragraphs, joining their text into one
        /// request; the returned offsets are relative to the start of the batch's first paragraph.
        /// Table paragraphs lose their last character and get "\r"; field results are swapped for
        /// their codes in braces, and a space is inserted where a comment is anchored. Code -1
        /// stops the thread, Code -2 skips the batch, and each handled batch adds its size to
        /// progress_No.
        /// </summary>
        public void morestart1(int count1, int qs, int jw)
        {
            int i = qs; 

            while (i < jw + 1)
            {
                var all = "";

                int j;
                // j is the exclusive end. Example with pj 10 and jw 25: i = 1 gives paragraphs
                // 1–10; i = 21 gives j = 26, so paragraphs 21–25.
                if (i + pj < jw + 1)
                {
                    j = i + pj;
                }
                else
                {
                    j = jw + 1;
                }

                for (int i1 = i; i1 < j; i1++)
                {

                    if (WordApp.ActiveDocument.Paragraphs[i1].Range.Information[WdInformation.wdWithInTable])
                    {
                        // In a table the paragraph's last character is dropped and "\r" is
                        // appended after the field and comment edits.
                        var text_str = WordApp.ActiveDocument.Range(WordApp.ActiveDocument.Paragraphs[i1].Range.Start, WordApp.ActiveDocument.Paragraphs[i1].Range.End - 1).Text;


                        if (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields.Count > 0 || WordApp.ActiveDocument.Paragraphs[i1].Range.Comments.Count > 0)
                        {
                            // Fields go from last to first, so changing a later field's text does
                            // not shift the offsets of earlier ones; each field's result text is
                            // removed at its code offset and "{code}" is inserted there.
                            for (int f = WordApp.ActiveDocument.Paragraphs[i1].Range.Fields.Count; f > 0; f--)
                            {
                                StringBuilder str = new StringBuilder(text_str);
                                str.Remove(WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start, (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Result.Text.Length));
                                str.Insert(WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start, "{" + (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Text) + "}");
                                text_str = str.ToString();
                            }
                            // Last to first for the same reason: a space is inserted at each
                            // comment's anchor offset.
                            for (int c = WordApp.ActiveDocument.Paragraphs[i1].Range.Comments.Count; c > 0; c--)
                            {
                                StringBuilder str = new StringBuilder(text_str);
                                str.Insert(WordApp.ActiveDocument.Paragraphs[i1].Range.Comments[c].Scope.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start, " ");
                                text_str = str.ToString();
                            }
                        }
                        all = all + text_str + "\r";

                    }
                    else
                    {
                        // Outside tables the whole paragraph text, paragraph mark included, is
                        // used.
                        var text_str = WordApp.ActiveDocument.Paragraphs[i1].Range.Text;

                        
                        if (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields.Count > 0 || WordApp.ActiveDocument.Paragraphs[i1].Range.Comments.Count > 0)
                        {
                            // Here fields go first to last, at an offset one less than in the
                            // table case, with "{ code  }" as the replacement.
                            for (int f = 1; f < WordApp.ActiveDocument.Paragraphs[i1].Range.Fields.Count + 1; f++)
                            {
                                StringBuilder str3 = new StringBuilder(text_str);

                                str3.Remove(WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start - 1, (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Result.Text.Length));
                                str3.Insert(WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start - 1, "{ " + (WordApp.ActiveDocument.Paragraphs[i1].Range.Fields[f].Code.Text) + "  }");
                                text_str = str3.ToString();
                            }

                            for (int c = WordApp.ActiveDocument.Paragraphs[i1].Range.Comments.Count; c > 0; c--)
                            {
                                StringBuilder str4 = new StringBuilder(text_str);
                                // A comment anchored at the paragraph's first character gets no
                                // space, since offset − 1 would be −1.
                                if (WordApp.ActiveDocument.Paragraphs[i1].Range.Comments[c].Scope.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start != 0)
                                {
                                    str4.Insert(WordApp.ActiveDocument.Paragraphs[i1].Range.Comments[c].Scope.Start - WordApp.ActiveDocument.Paragraphs[i1].Range.Start - 1, " ");
                                }
                                text_str = str4.ToString();
                            }
                        }
                        // No separator is added; the text already ends with its paragraph mark.
                        all = all + text_str;
                        
                    }
                }

                // Result offsets for the whole batch are added to the start of its first
                // paragraph.
                int p_v = WordApp.ActiveDocument.Paragraphs[i].Range.Start;

                // Whitespace-only batches send no request, and progress_No is not advanced for
                // them.
                if (string.IsNullOrWhiteSpace(all))
                {
                    i = i + pj;
                    continue;
                }

                //发送数据
                Send send = new Send(all);
                Result result = send.Result();

                // Progress grows by the batch size; for example i = 21, jw = 25 adds 5.
                if (i + pj < jw + 1)
                {
                    Interlocked.Add(ref progress_No, pj);
                }
                else
                {
                    Interlocked.Add(ref progress_No, jw - i + 1);
                }

                if (result != null)

                {
                    ////验证失败
                    if (result.Code == -1)
                    {
                        code = false;
                        prono = false;

                    }
                    else if (result.Code == -2)
                    {
                        // Code -2: the batch is skipped with no marks.
                        i = i + pj;
                        continue;
                    }

                    // Also stops this thread after another thread's authentication failure, at
                    // this thread's next result.
                    if (!prono)
                    {
                        break;
                    }

                    // Names use the batch's first paragraph index; thread ranges are disjoint and
                    // batches start at different indexes, so names are unique within a run, for
                    // example WZJC21s3, WZJC21s4.
                    int num = 3;
                    if (result.Data != null)
                    {
                        foreach (var item1 in result.Data)
                        {
                            item1.Bookmarksave = "WZJC" + i.ToString() + "s" + Convert.ToString(num);


                            bookmarkadd(p_v + item1.start, p_v + item1.end + 1, "WZJC" + i.ToString() + "s" + Convert.ToString(num), item1);// 写入书签


                            main.Add(item1);
                            num++;
                        }
                    }


                    // Trims the working set and forces a full collection after every batch that
                    // got an answer.
                    ReleaseMemory();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                }


                i = i + pj;
            }
            // Every thread runs this block; removing before adding leaves each handler attached
            // once, and the lock keeps threads from interleaving the pairs.
            lock (main)
            {
                main.Select_Submit -= Main_Select_Submit;
                main.Select_Submit += Main_Select_Submit;
                main.Select -= Main_Select;
                main.Select += Main_Select;
                main.Select_Cancel -= Main_Cancel;
                main.Select_Cancel += Main_Cancel;
            }
            // Tells SetProgress this thread is done.
            Interlocked.Increment(ref ss);
        }
        #endregion

        #region 添加书签添加错误类型
        /// <summary>
        /// Bookmarks the document range from start to end − 1 and colours and thick-underlines it
        /// by the error type's entry in ColorDic. Word's WdColor packs R + G·256 + B·65536; for
        /// #ffc0cb that is 255 + 192·256 + 203·65536 = 13353215.
        /// </summary>
        public void bookmarkadd(int start, int end, string name, Datum item1)
        {
            Bookmarks bookmarts = WordApp.ActiveDocument.Bookmarks;//添加书签实体

            object s_unit = start;
            object e_unit = end - 1;

            Bookmark book = bookmarts.Add(name, WordApp.ActiveDocument.Range(ref s_unit, ref e_unit));


            ErrorTypeEnum 错误类型 = item1.ErrorType;
            string 错误类型_str = 错误类型.ToString();
            string 颜色name = 错误类型_str + "_color";

            // Throws KeyNotFoundException if the error type has no colour entry.
            Color color = colorHx16toRGB(ColorDic[颜色name]);

            book.Range.Font.UnderlineColor = (WdColor)(color.R + color.G * 256 + color.B * 256 * 256);
            book.Range.Font.Color = (WdColor)(color.R + color.G * 256 + color.B * 256 * 256);//字体颜色
            book.Range.Font.Underline = WdUnderline.wdUnderlineThick;

            WordApp.ActiveDocument.Bookmarks.ShowHidden = false;


        }
        #endregion

        #region 颜色代码切换
        /// <summary>
        /// Expects "#RRGGBB" and parses characters 1–2, 3–4 and 5–6 as hex; "#FF0000" gives (255,
        /// 0, 0). Empty, null, short or non-hex input ends in black through the return or the
        /// catch.
        /// </summary>
        public static Color colorHx16toRGB(string strHxColor)
        {
            try
            {
                if (strHxColor.Length == 0)
                {
                    return Color.FromArgb(0, 0, 0);
                }
                else
                {
                    return Color.FromArgb(int.Parse(strHxColor.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier),
                                           int.Parse(strHxColor.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier),
                                           int.Parse(strHxColor.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                }
            }
            catch
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
        #endregion

        /// <summary>
        /// The bookmarks are copied to a list first because bookmarkdelete removes items from the
        /// collection being walked. Any name containing "WZJC" matches. Callers pass either
        /// document or selection bookmarks.
        /// </summary>
        public void bookmarksdelete(Bookmarks bookmarts)
        {

            foreach (Bookmark bookmart in bookmarts.Cast<Bookmark>().ToList())
            {
                if (bookmart.Name.Contains("WZJC"))
                {
                    bookmarkdelete(bookmart.Name);
                }
            }
        }

        /// <summary>
        /// 从结果框移除该书签的提示，并清除、删除仍在文档中的该书签
        /// </summary>
        public void bookmarkdelete(string name)
        {
            // The lookup returns null when the pane has no entry for that name, and only a found
            // entry is removed.
            if (main.FromBookmarksave(name) != null)
            {
                main.Remove(main.FromBookmarksave(name));
            }
            if (WordApp.ActiveDocument.Bookmarks.Exists(name))
            {
                Bookmark bookmart = WordApp.ActiveDocument.Bookmarks[name];
                // Marked text is reset to no underline and black, whatever its colour was before
                // marking.
                bookmart.Range.Font.Underline = WdUnderline.wdUnderlineNone;
                bookmart.Range.Font.Color = WdColor.wdColorBlack;
                bookmart.Delete();
            }
        }

        #region 结果框事件
        /// <summary>
        /// 点击提示：选中文档中的该书签
        /// </summary>
        private void Main_Select(object sender, Datum e)
        {
            // Does nothing if the bookmark is no longer in the document.
            if (WordApp.ActiveDocument.Bookmarks.Exists(e.Bookmarksave))
            {
                WordApp.ActiveDocument.Bookmarks[e.Bookmarksave].Select();
            }
        }

        /// <summary>
        /// 采纳：清除标记并移出结果框，再以建议文字替换标记的文字
        /// </summary>
        private void Main_Select_Submit(object sender, Datum e)
        {
            if (WordApp.ActiveDocument.Bookmarks.Exists(e.Bookmarksave))
            {
                // The Range is taken before the bookmark is deleted and remains usable afterwards
                // for writing the replacement text.
                var range = WordApp.ActiveDocument.Bookmarks[e.Bookmarksave].Range;
                bookmarkdelete(e.Bookmarksave);
                range.Text = e.replaceText;
            }
        }

        /// <summary>
        /// 忽略：清除标记并移出结果框
        /// </summary>
        private void Main_Cancel(object sender, Datum e)
        {
            // Works whether or not the bookmark is still in the document.
            bookmarkdelete(e.Bookmarksave);
        }
        #endregion

        /// <summary>
        /// 显示当前窗口的结果框，首次使用时为该窗口创建结果框与任务窗格
        /// </summary>
        public void cb()
        {
            // One pane and one Main exist per Word window, found by its handle.
            int hwnd = WordApp.ActiveWindow.Hwnd;
            if (!Share.TaskPanes.ContainsKey(hwnd))
            {
                var newmain = new Main();
                var pane = new UserControl();
                pane.Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = newmain });
                Share.TaskPanes.Add(hwnd, Globals.ThisAddIn.CustomTaskPanes.Add(pane, "校对结果"));
                Share.Mains.Add(hwnd.ToString(), newmain);
            }
            // Makes this window's pane and Main the shared current ones that the checking threads
            // and option changes use.
            Share.ctp = Share.TaskPanes[hwnd];
            main = Share.Mains[hwnd.ToString()];
            Share.ctp.Width = Option.Instance.MainWidth;
            Share.ctp.Visible = true;
        }



        /// <summary>
        /// Sends a single text and returns the server's Result unchanged.
        /// </summary>
        public Result TestConnect(string text_str)
        {
            Send send = new Send(text_str);
            Result result = send.Result();

            return result;
        }

        /// <summary>
        /// Adds results to the pane without creating bookmarks.
        /// </summary>
        public void TestWindow(string text_str)
        {
            Result result = TestConnect(text_str);

            if (result.Data != null)
            {
                foreach (var item1 in result.Data)
                {
                    main.Add(item1);
                }

            }
        }

        /// <summary>
        /// Clears only marks inside the current selection.
        /// </summary>
        private void button2_Click(object sender, RibbonControlEventArgs e)
        {
            cb();
            bookmarksdelete(WordApp.Selection.Bookmarks);
        }

        private void button3_Click(object sender, RibbonControlEventArgs e)
        {
            cb();
        }

        /// <summary>
        /// Compares WZJC bookmark names in the document with the names in the pane, and removes
        /// every name found on one side only. Example: document {A, B}, pane {B, C} → A and C are
        /// removed, B stays.
        /// </summary>
        public void bookmarkdelete()
        {
            List<string> Bookmark_names = new List<string>();
            List<string> Datumname = new List<string>();
            List<string> Datum_bookname = new List<string>();

            //跳转之前判断 一下书签存不存在
            foreach (Bookmark l in WordApp.ActiveDocument.Bookmarks)
            {
                if (l.Name.Contains("WZJC"))
                    Bookmark_names.Add(l.Name);
            }
            //将可能重复的书签出去
            main.All_List.ToList().ForEach(c => Datumname.Add(c.Bookmarksave));

            var a = Bookmark_names.Except(Datumname).ToList();
            a.ForEach(q => Datum_bookname.Add(q));

            var b = Datumname.Except(Bookmark_names).ToList();
            b.ForEach(r => Datum_bookname.Add(r));

            Datum_bookname.ForEach(i => bookmarkdelete(i));
        }

        /// <summary>
        /// Points main at the activated window's pane; a window without a pane leaves main
        /// unchanged.
        /// </summary>
        public static void WordApp_WindowActivate(Microsoft.Office.Interop.Word.Document Wb, Microsoft.Office.Interop.Word.Window Wn)
        {
            Share.hwnd = Globals.ThisAddIn.Application.ActiveWindow.Hwnd;
            Share.WordApp = Globals.ThisAddIn.Application;
            try
            {
                main = Share.Mains[Share.hwnd.ToString()];
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Clears every mark in the document.
        /// </summary>
        private void button4_Click(object sender, RibbonControlEventArgs e)
        {
            cb();
            bookmarksdelete(WordApp.ActiveDocument.Bookmarks);
        }

        /// <summary>
        /// Refresh: resyncs the pane and document marks.
        /// </summary>
        private void button5_Click(object sender, RibbonControlEventArgs e)
        {
            cb();
            bookmarkdelete();
        }




        private void button6_Click(object sender, RibbonControlEventArgs e)
        {
        }

        private void button7_Click(object sender, RibbonControlEventArgs e)
        {

        }

        private void button8_Click(object sender, RibbonControlEventArgs e)
        {

        }

        private void button9_Click(object sender, RibbonControlEventArgs e)
        {

        }

        private void button10_Click(object sender, RibbonControlEventArgs e)
        {

        }

        /// <summary>
        /// The settings window opens modeless; removing before adding keeps repeated clicks from
        /// stacking handlers.
        /// </summary>
        private void button11_Click(object sender, RibbonControlEventArgs e)
        {
            OptionWindow option = new OptionWindow();
            Option.Instance.PropertyChanged -= Instance_PropertyChanged;
            Option.Instance.PropertyChanged += Instance_PropertyChanged;
            option.Show();
        }
        /// <summary>
        /// Only MainWidth is acted on, and only for the current pane in Share.ctp.
        /// </summary>
        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MainWidth")
            {
                Option da = sender as Option;
                Share.ctp.Width = da.MainWidth;
            }
        }

        private void button13_Click(object sender, RibbonControlEventArgs e)
        {

        }

        #region 清除内存垃圾，内存释放
        /// <summary>
        /// Win32 imports; handles and process IDs are declared as int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("psapi.dll")]
        private static extern int EmptyWorkingSet(int hProcess);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetCurrentProcessId();
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int CloseHandle(int hObject);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessID);
        #endregion


        /// <summary>
        /// Opens a handle to its own process, asks Windows to trim the working set, then closes the
        /// handle; memory stays allocated and pages are brought back when next used.
        /// </summary>
        private static void ReleaseMemory()
        {
            int curID = GetCurrentProcessId();
            int hCurProcess = OpenProcess(0x1F0FFF, false, curID);
            EmptyWorkingSet(hCurProcess);
            CloseHandle(hCurProcess);
        }

        private void button14_Click(object sender, RibbonControlEventArgs e)
        {
            ReleaseMemory();
        }

        #region 关于

        private void button12_Click(object sender, RibbonControlEventArgs e)
        {
            exshow();
        }

        /// <summary>
        /// Reads the same update JSON as the startup check, but on the calling thread and without
        /// the ping. It overwrites the static version fields and shows four labels at tops 20, 60,
        /// 100 and 140 in an EXPLAIN window.
        /// </summary>
        private static void exshow()
        {
            var newUpdate = new WebClient();
            //地址

            var webPath = Properties.Settings.Default.UpdateUrl;

            //加载
            var stream = newUpdate.OpenRead(webPath);
            //编码
            var websitData = new StreamReader(stream, Encoding.GetEncoding("utf-8")).ReadToEnd();
            //关闭
            stream.Close();
            stream.Dispose();
            JObject Jwebdata = JObject.Parse(websitData);

            //获取当前正在运行的【版本】
            version = Assembly.GetExecutingAssembly().GetName().Version;
            //获取最新的版本号
            version_new = new Version(Jwebdata["var"].ToString());
            //更新文本
            string info = Jwebdata["info"].ToString();
            //下载地址；
            url = Jwebdata["url"].ToString();

            EXPLAIN explain = new EXPLAIN();

            _lab(explain, string.Format("当前版本号为：{0}", version), 20);

            _lab(explain, string.Format("最新版本号为：{0}", version_new), 60);

            _lab(explain, $"{info}", 100);

            _lab(explain, "下载地址为：" + url, 140);
            explain.Show();
        }

        /// <summary>
        /// Adds one fixed-size label at left 40, width 350, at the given top.
        /// </summary>
        private static void _lab(EXPLAIN exp, string text, int labtop)
        {
            var lab = new Label();
            lab.Width = 350;
            lab.Height = 30;
            lab.Left = 40;
            lab.Top = labtop;
            lab.AutoSize = false;
            lab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lab.Text = text;

            exp.Controls.Add(lab);
        }

        #endregion


    }
}
