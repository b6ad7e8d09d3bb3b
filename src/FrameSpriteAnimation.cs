/*
 * Cycles a UISprite through a list of atlas and sprite pairs, one step every
 * m_fTimeChangeFrequance seconds, wrapping to the first pair after the last.
 */
using UnityEngine;
using System.Collections;

public class FrameSpriteAnimation : MonoBehaviour
{
    [System.Serializable]
	public struct RandomSpriteData
	{
				
        public UIAtlas f_Atlase;
        public string f_Sprite_Name;
	}
	
	public RandomSpriteData[] m_RandomSpriteDataS;
        
	int iFrameIndex = 0;

	UISprite m_sp;
	public float m_fTimeChangeFrequance = 0.1f;
	
	
	void Start()
	{
		m_sp = GetComponent<UISprite>();
		StartCoroutine(FrameUpdate());
	}
	
	IEnumerator FrameUpdate()
	{		
		while(true)
		{
			if(m_RandomSpriteDataS != null && m_RandomSpriteDataS.Length > 0)
			{				
				// The wrap check runs before use, so the index stays in range even if the array
				// shrinks between ticks.
				if(iFrameIndex >= m_RandomSpriteDataS.Length)
					iFrameIndex = 0;
				
				// An empty name keeps the current sprite name, but the atlas is still swapped.
				if(!string.IsNullOrEmpty(m_RandomSpriteDataS[iFrameIndex].f_Sprite_Name))
            		m_sp.spriteName = m_RandomSpriteDataS[iFrameIndex].f_Sprite_Name;
				
            m_sp.atlas = m_RandomSpriteDataS[iFrameIndex].f_Atlase;
            m_sp.SetDirty();
				iFrameIndex++;
			}
			yield return new WaitForSeconds(m_fTimeChangeFrequance);
		}
	}
}
