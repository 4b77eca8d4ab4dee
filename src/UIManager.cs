using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows panels made from the prefabs under Resources/UI on a canvas kept across scenes, with one child per
/// E_UI_Layer, and keeps them by name until hidden.
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    private Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    private Transform canvas;

    public UIManager()
    {
        GameObject obj = new GameObject("Canvas");
        Object.DontDestroyOnLoad(obj);
        canvas = obj.transform;
        foreach (E_UI_Layer layer in System.Enum.GetValues(typeof(E_UI_Layer)))
        {
            new GameObject(layer.ToString()).transform.SetParent(canvas);
        }
    }

    public T ShowPanel<T>(string panelName, E_UI_Layer layer = E_UI_Layer.Mid) where T : BasePanel
    {
        // A panel already shown is shown again rather than made twice.
        if (!panelDic.ContainsKey(panelName))
        {
            GameObject obj = Object.Instantiate(Resources.Load<GameObject>("UI/" + panelName), canvas.Find(layer.ToString()));
            panelDic.Add(panelName, obj.GetComponent<T>());
        }
        panelDic[panelName].ShowMe();
        return panelDic[panelName] as T;
    }

    public void HidePanel(string panelName)
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].HideMe();
            Object.Destroy(panelDic[panelName].gameObject);
            panelDic.Remove(panelName);
        }
    }

    public T GetPanel<T>(string panelName) where T : BasePanel
    {
        panelDic.TryGetValue(panelName, out BasePanel panel);
        return panel as T;
    }
}
