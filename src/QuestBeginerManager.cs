using UnityEngine;
using SimpleJSON;

/// <summary>
/// The beginner quest in progress, kept across runs ("QuestBeginerNo"; 0 when none): an arrow points
/// at the object its client data names (QuestBeginer: {quest no: object name}) while that is shown.
/// </summary>
public class QuestBeginerManager : MonoSingleInstance<QuestBeginerManager>
{
    GameObject Arrow;

    public void CheckForQuestBeginer()
    {
        if (Arrow == null)
        {
            Arrow = new GameObject("QuestBeginerArrow");
            Arrow.AddComponent<UISprite>().spriteName = "icon_quest_arrow";
        }

        JSONNode targetName = JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("QuestBeginer"))[PlayerPrefs.GetInt("QuestBeginerNo", 0).ToString()];
        GameObject target = targetName == null ? null : GameObject.Find(targetName.Value);
        Arrow.transform.parent = target != null ? target.transform : transform;
        Arrow.transform.localPosition = new Vector3(0f, 60f, 0f);
        Arrow.SetActive(target != null);
    }
}
