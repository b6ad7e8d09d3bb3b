using UnityEngine;

// Stamp 시스템에서 사용되는 보상 데이터.
public class CStampReward
{
    public CommonObj commonObj;
    public int iNum;

    /// <summary>
    /// num is stored unchanged as iNum alongside the reward.
    /// </summary>
    public CStampReward(CommonObj commonObj, int num)
    {
        this.commonObj = commonObj;
        this.iNum = num;
    }
}
