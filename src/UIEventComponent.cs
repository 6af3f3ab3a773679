using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls the click actions added to it, each with the parameter it was added with, when its object
/// is clicked.
/// </summary>
public class UIEventComponent : MonoBehaviour
{
    private List<KeyValuePair<Action<object>, object>> clickActions = new List<KeyValuePair<Action<object>, object>>();

    public void AddClickAction(Action<object> action, object param)
    {
        if (action == null)
            return;
        clickActions.Add(new KeyValuePair<Action<object>, object>(action, param));
    }

    public void ClearClickAction()
    {
        clickActions.Clear();
    }

    public void OnClick()
    {
        // A copy is walked so an action may add or clear actions.
        var actions = clickActions.ToArray();
        for (int i = 0; i < actions.Length; ++i)
        {
            actions[i].Key(actions[i].Value);
        }
    }
}
