/*
 * Builds event dungeon level data from JSON, a point level and a stamp level, both sending battle
 * results to the same event-dungeon endpoint. EventDungeon itself reads nothing in setJsonData.
 */
using SimpleJSON;
using System.Collections.Generic;

public class EventDungeon : SpecialDungeon
{
    public override void setJsonData(JSONNode data)
    {
    }
}

public class EventDungeonLevel_Point : SpecialDungeon.DungeonLevel
{
    public EventDungeonLevel_Point(JSONNode json)
        : base(json)
    {
        phpFinishBattle = "game_special_dungeon/event_dungeon_battle_end.php";        
        m_EventType = DungeonEventType.POINT_DUNGEON;
        _clearPoint = json["point"].AsInt;
        _dungeonName = json["level_name"].Value;
    }
}
public class EventDungeonLevel_Stamp : SpecialDungeon.DungeonLevel
{    
    public List<CommonObj> m_listFirstClearReward = new List<CommonObj>();
    public List<CStampReward> m_listAccReward = new List<CStampReward>();

    public EventDungeonLevel_Stamp(JSONNode json) : base(json)
    {
        m_EventType = DungeonEventType.STAMP_DUNGEON;

        phpFinishBattle = "game_special_dungeon/event_dungeon_battle_end.php";

        // First-clear rewards are kept as plain items, while per-clear rewards are wrapped as
        // stamp rewards below.
        m_listFirstClearReward = SingleInstance<ClientJSONManager>.Instance.GetItemList(json["stamp_items"]["first_clear"]);

        CommonObjListToStampRewardList(m_listAccReward, SingleInstance<ClientJSONManager>.Instance.GetItemList(json["stamp_items"]["clear"]));
               
        _dungeonName = json["level_name"].Value;
    }

    /// <summary>
    /// Appends one reward per item with a 1-based position, e.g. three items give positions 1, 2
    /// and 3; entries already in the list stay.
    /// </summary>
    public void CommonObjListToStampRewardList(List<CStampReward> _srList, List<CommonObj> _rewardList)
    {
        for (int i = 0; i < _rewardList.Count; ++i)
        {            
            _srList.Add(new CStampReward(_rewardList[i], i+1));
        }
    }
}
