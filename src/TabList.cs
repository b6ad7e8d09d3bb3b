using System.Collections.Generic;

/// <summary>
/// A row of tab buttons of which one is selected; the selected tab is shown disabled.
/// </summary>
public class TabList
{
    List<UIButton> _Tabs = new List<UIButton>();

    public List<UIButton> Tabs
    {
        get { return _Tabs; }
    }

    public void AddTab(UIButton tab)
    {
        _Tabs.Add(tab);
    }

    /// <summary>
    /// Selects the clicked tab and returns its index (-1 for a button that is not a tab).
    /// </summary>
    public int onClickEvent(UIButton tab)
    {
        int index = _Tabs.IndexOf(tab);
        for (int i = 0; i < _Tabs.Count; ++i)
            _Tabs[i].isEnabled = i != index;
        return index;
    }
}
