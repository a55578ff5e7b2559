/*
 * Hooks the add-in's startup so that each Word window activation is passed to a static handler on
 * Ribbon1; shutdown does nothing.
 */
namespace 文本纠错
{
    public partial class ThisAddIn
    {
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Application is already set by the constructor when Startup fires, so the
            // subscription is safe to make here.
            this.Application.WindowActivate += Ribbon1.WordApp_WindowActivate;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        #region VSTO 生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InternalStartup()
        {
            // InternalStartup is called from Initialize, so these handlers are attached before the
            // host raises Startup.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
