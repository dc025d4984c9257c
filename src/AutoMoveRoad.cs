using UnityEngine;

/// <summary>
/// 自动移动地图路面
/// </summary>
public class AutoMoveRoad : MonoBehaviour {

    /// <summary>
    /// 后一个背景图
    /// </summary>
    public Transform targetTrans;

    /// <summary>
    /// 移动的离玩家最大距离
    /// </summary>
    public float maxDistance;

    /// <summary>
    /// 位移的偏移
    /// </summary>
    public Vector3 moveOffset;
	
	// Update is called once per frame
	void Update ()
    {
        // Example: z 0, target z 150 and maxDistance 100 give -150 < -100, so the piece jumps by
        // moveOffset. It moves at most one step per frame.
        if ((transform.position.z - targetTrans.position.z) < -maxDistance)
        {//如果该背景图的位置离主角较远的话，则移动
            transform.position += moveOffset;
        }
    }
}
