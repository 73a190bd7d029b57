public class ResoucesPathConfig
{
    /// <summary>
    /// 资源包相对 LabConstants.LocalDataPath 的目录
    /// </summary>
    public const string Bundle_Path = "AssetBundles/";
}
