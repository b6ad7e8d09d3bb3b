/*
 * When the object is clicked, opens a scaled message popup titled AREA TIP whose localized text is
 * filled with four area chain power rates shown as percentages.
 */
using UnityEngine;

public class Area_Tip : MonoBehaviour
{
    void OnClick()
    {
        string tipFormat = SingleInstance<StringManager>.Instance.getString("Area_Tip");
        Popup_Message pop_msg = PopupInstance<Popup_Message>.Show();
        // Each of rates 0 to 3 is passed as (rate - 1) * 100, so a multiplier of 2 shows as 100.
        pop_msg.setMessage(CommonNew.StrBuilder.AppendFormat(tipFormat,
            (SingleInstance<BattleDataManager>.Instance.AreaChainPowerRate[0] - 1) * 100,
            (SingleInstance<BattleDataManager>.Instance.AreaChainPowerRate[1] - 1) * 100,
            (SingleInstance<BattleDataManager>.Instance.AreaChainPowerRate[2] - 1) * 100,
            (SingleInstance<BattleDataManager>.Instance.AreaChainPowerRate[3] - 1) * 100).ToString(), null);

        pop_msg.setTitle("AREA TIP");
        pop_msg.SetLocalScale(0.8f, 0.8f, 1.0f);
    }

}
