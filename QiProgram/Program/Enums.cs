namespace System.BOI.Program
{
    /// <summary>
    /// 程序类型.
    /// </summary>
    public enum ProgramType
    {
        Main
    }

    /// <summary>
    /// 网页事件类型（状态栏文字、进度条）.
    /// </summary>
    public enum WebEventTypeTag
    {
        Message,
        ProgressBar
    }

    /// <summary>
    /// 窗口参数，0为无.
    /// </summary>
    public enum _Plam
    {
        None = 0
    }
}
