using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of every panel: keeps the UI controls among its children, found by object name.
/// </summary>
public class BasePanel : MonoBehaviour
{
    private UIBehaviour[] controls;

    protected virtual void Awake()
    {
        controls = GetComponentsInChildren<UIBehaviour>();
    }

    public T GetControl<T>(string controlName) where T : UIBehaviour
    {
        return controls.OfType<T>().FirstOrDefault(control => control.gameObject.name == controlName);
    }

    public virtual void ShowMe()
    {
    }

    public virtual void HideMe()
    {
    }
}
