using System.Collections.Generic;
using Framework.Interfaces;
using UnityEngine;

/// <summary>
/// Ticks what is registered: each ITick in Update, then each ITickLate in LateUpdate. What is added
/// or removed during a pass takes effect from the next one.
/// </summary>
public class UpdateManager : MonoBehaviour
{
    private readonly List<object> registered = new List<object>();

    public void AddTo(object item)
    {
        if (!registered.Contains(item))
        {
            registered.Add(item);
        }
    }

    public void RemoveFrom(object item)
    {
        registered.Remove(item);
    }

    private void Update()
    {
        foreach (var item in registered.ToArray())
        {
            (item as ITick)?.Tick();
        }
    }

    private void LateUpdate()
    {
        foreach (var item in registered.ToArray())
        {
            (item as ITickLate)?.TickLate();
        }
    }
}
