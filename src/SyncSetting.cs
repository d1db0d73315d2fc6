namespace RenreNor {
    /// <summary>
    /// 文件同步任务（保存为 .task 文件）：文件夹对、排除列表和比较方式.
    /// </summary>
    public class SyncSetting {
        /// <summary>
        /// 文件夹对，"源文件夹➤目标文件夹".
        /// </summary>
        public string[] Path = new string[0];

        /// <summary>
        /// 排除的文件(夹).
        /// </summary>
        public string[] Pathsub = new string[0];

        /// <summary>
        /// 按修改时间.
        /// </summary>
        public bool Up_date;

        /// <summary>
        /// 按文件大小.
        /// </summary>
        public bool Up_size;
    }
}
