namespace RalvoRo.LabEvent
{
    /// <summary>
    /// 开关类消息的内容，如 CameraViewState
    /// </summary>
    public class LabObjectBoolData
    {
        public bool isTrue;
    }

    /// <summary>
    /// 实验物体动作消息的内容，如 Dragging 的 BeginMove、Moving、EndMove
    /// </summary>
    public class LabObjectActionData
    {
        public string id;
        public string type;
    }
}
