using UnityEngine;
using System.Collections.Generic;

using System.Collections;
[ExecuteInEditMode]
public class NguiPivotSortObjs : MonoBehaviour
{
	
    /// <summary>
    /// SortType의 피봇 위치에 맞춰
    /// Gap 간격으로 정렬합니다.
    /// - Top Left:
    /// - parent위치를 기준으로 왼쪽 상단에서 오른쪽 하단으로 정렬됩니다.
    /// - Center:
    /// - parent위치를 기준으로 가운데에서 left, 반은 오른쪽에 right에 위치로 정렬됩니다. ( 짝수로된 자식은 계산 시 쓰지마세요 )
	/// </summary>
    public UIWidget.Pivot SortType = UIWidget.Pivot.Center;
    /// <summary>
    /// Sort by OnEnable and Update if true
    /// if false Sort only by OnEnable.
    /// </summary>
	public bool isUpdate = false;
    /// <summary>
    /// Sort interval.
    /// Enable only when isUpdate is True.
    /// </summary>
	public float timeToUpdate = 0f;
	public float Gap = 0f;
	public GameObject parent;

    /// <summary>
   	/// Child NGUI widgets.
   	/// if this member is empty, Searching by Game Object.
   	/// </summary>
	public UIWidget[] widgets;

    /// <summary>
    /// Sorting starts only when parent is set; without a parent, enabling this component does
    /// nothing.
    /// </summary>
    void OnEnable()
    {
        if (parent != null)
           StartCoroutine(UpdateSort());
    }

    private IEnumerator UpdateSort()
    {
        // A null or empty widget list is filled once from parent's children, inactive ones
        // included, and that list is reused on every later pass.
        if(widgets == null || widgets.Length == 0)
           widgets = parent.GetComponentsInChildren<UIWidget>(true);  

		bool _update = true;
		// Always sorts at least once; further passes repeat every timeToUpdate seconds only while
		// isUpdate stays true.
		while(_update)
        {
			NGUIManager.WidgetsSort(parent, Gap, SortType, widgets);
            _update = isUpdate;
            yield return new WaitForSeconds(timeToUpdate);
		}
	}
}
