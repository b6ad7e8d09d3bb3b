// Stand-in for NGUI's UIButtonColor (outside code): only the base class of UIButton here.
public class UIButtonColor : UIWidgetContainer
{
}
