// Stand-in for NGUI: UIToggledObjects, which sits beside a toggle and, on each change of it, shows
// the objects of activate while the toggle is on and hides them while it is off, and the objects of
// deactivate the other way round (a set of tabs switching their pages).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        if (enabled)
        {
            for (int i = 0; i < activate.Count; ++i)
            {
                Set(activate[i], val);
            }
            for (int i = 0; i < deactivate.Count; ++i)
            {
                Set(deactivate[i], !val);
            }
        }
    }

    void Set(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}
