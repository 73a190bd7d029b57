namespace RalvoRo
{
    /// <summary>
    /// 实验的数据模型
    /// </summary>
    public class LabModelInstance
    {
        public SettingModel settingModelInstance = new SettingModel();
    }

    /// <summary>
    /// 设置
    /// </summary>
    public class SettingModel
    {
        /// <summary>
        /// 启动音效，默认开启
        /// </summary>
        public bool QiDongYinXiao = true;
    }
}
