using UnityEngine;

/// <summary>
/// The "new" mark on an equipment making tab. It shows while its tab is not the selected one and its
/// NewIcon key is new.
/// </summary>
public class EquipNewIcon : MonoBehaviour
{
    public Equip.ENUM_EQUIP_TYPE IconType;
    public string NewKey;
    public GameObject NewMark;

    Equip.ENUM_EQUIP_TYPE _SelectType = Equip.ENUM_EQUIP_TYPE.END;

    public Equip.ENUM_EQUIP_TYPE SelectType
    {
        get { return _SelectType; }
        set
        {
            _SelectType = value;
            NewMark.SetActive(value != IconType && NewIcon.IsNew(NewKey));
        }
    }
}
