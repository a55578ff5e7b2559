using System.Collections.Generic;
using 文本纠错.wpf;

namespace 文本纠错
{
    /// <summary>
    /// 各窗口共用的状态：窗口句柄对应的任务窗格与结果框
    /// </summary>
    public static class Share
    {
        /// <summary>
        /// 窗口句柄 → 任务窗格
        /// </summary>
        public static Dictionary<long, Microsoft.Office.Tools.CustomTaskPane> TaskPanes;

        /// <summary>
        /// 窗口句柄（字符串） → 结果框
        /// </summary>
        public static Dictionary<string, Main> Mains;

        /// <summary>
        /// 当前显示的任务窗格
        /// </summary>
        public static Microsoft.Office.Tools.CustomTaskPane ctp;

        /// <summary>
        /// 当前活动窗口的句柄
        /// </summary>
        public static int hwnd;

        public static Microsoft.Office.Interop.Word.Application WordApp;
    }
}
