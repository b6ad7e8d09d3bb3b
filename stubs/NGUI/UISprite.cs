// Stand-in for NGUI's UISprite (outside code): a sprite of an atlas, by name; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    [field: SerializeField] public string spriteName { get; set; }
}
