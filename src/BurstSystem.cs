/*
 * Per-battle component for the giant burst. On Start it initializes the shared GiantBurstData,
 * starts a half-second loop coroutine and applies the GiantBurstBuffObj effect to the target.
 * After that it advances the data every frame.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 
/// 보스전(거신전)의 버스트 발동에 대한 처리를 하는 부분.
/// 
/// 전투에 돌입하면 해당 인스턴스를 생성해줘야 한다.
/// </summary>
public class BurstSystem : UnityEngine.MonoBehaviour
{
    GiantBurstData g_Data;
    CreatureBasic m_Target;

    void Start()
    {
        g_Data = SingleInstance<GiantBattleData>.Instance.m_GiantBurstData;
        g_Data.Init();
        StartCoroutine(Invalidate_GageSprite());

        MonoSingleInstance<BuffDebuffManager>.Instance.Prepared_FromObjName("GiantBurstBuffObj");
        MonoSingleInstance<BuffDebuffManager>.Instance.UseBuffDebuff("GiantBurstBuffObj", m_Target);
    }

    void Update()
    {
        g_Data.Update();
    }

    IEnumerator Invalidate_GageSprite()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    
    public void SetCreatureBasic( CreatureBasic _tartget )
    {
        // Must be called before Start, which passes m_Target to the buff.
        m_Target = _tartget;
    }
}
