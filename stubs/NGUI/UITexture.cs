// Stand-in for NGUI's UITexture (outside code): a widget showing a whole texture; a blank placeholder here.
public class UITexture : UIBasicSprite
{
}
