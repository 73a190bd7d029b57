using UnityEngine;

namespace RalvoRo
{
/// <summary>
/// 保存一些角度调整时的信息
/// </summary>
public class BestAngleMsg
{
    /// <summary>
    /// 镜头观察点
    /// </summary>
    public Transform lookAtPos;
    /// <summary>
    /// 镜头观察角度
    /// </summary>
	public Transform cameraAngle;
    /// <summary>
    /// 镜头调整物体的距离
    /// </summary>
    public float distance;
    /// <summary>
    /// 初始化相关信息
    /// </summary>
    /// <param name="lookAtPos"></param>
    /// <param name="cameraAngle"></param>
    /// <param name="distance"></param>
    public BestAngleMsg(Transform lookAtPos, Transform cameraAngle, float distance)
    {
        // Keeps references to the given Transforms, so later moves of those objects show through
        // this message.
        this.lookAtPos = lookAtPos;
        this.cameraAngle = cameraAngle;
        this.distance = distance;
    }

}
}
