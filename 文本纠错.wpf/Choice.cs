namespace 文本纠错.wpf
{
    /// <summary>
    /// A choice of a list: Core is its value (SelectedValuePath), Text what is shown (DisplayMemberPath).
    /// </summary>
    public class Choice<TCore, TText>
    {
        public Choice(TCore core, TText text)
        {
            Core = core;
            Text = text;
        }

        public TCore Core { get; set; }

        public TText Text { get; set; }
    }
}
