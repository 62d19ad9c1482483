// Small replacement for the UnityMainThreadDispatcher script (outside code): actions enqueued from
// any thread run in the Update of the one dispatcher in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher instance;
    readonly Queue<Action> actions = new Queue<Action>();

    public static UnityMainThreadDispatcher Instance()
    {
        if (instance == null)
            throw new Exception("No UnityMainThreadDispatcher in the scene.");
        return instance;
    }

    void Awake() => instance = this;

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void Enqueue(Action action)
    {
        lock (actions)
            actions.Enqueue(action);
    }

    void Update()
    {
        while (true)
        {
            Action action;
            lock (actions)
            {
                if (actions.Count == 0)
                    return;
                action = actions.Dequeue();
            }
            action();
        }
    }
}
