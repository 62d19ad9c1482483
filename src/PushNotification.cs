/*
 * Registers for Firebase Cloud Messaging and subscribes to a configured topic. Start asks Firebase
 * to check and fix its dependencies, and the message and token handlers are attached only when the
 * result is Available. Receiving a registration token triggers the subscription to topic.
 * OnDestroy detaches both handlers from the static events.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Messaging;

public class PushNotification : MonoBehaviour
{
    private Firebase.DependencyStatus dependencyStatus =
        Firebase.DependencyStatus.UnavailableOther;

    public string topic;

    void Start()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //=========================push notification================

    void InitializeFirebase()
    {
        // These events are static, so the handlers stay attached until OnDestroy removes them.
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        FirebaseMessaging.TokenReceived += OnTokenReceived;
    }

    public void unsubscribe()
    {
        FirebaseMessaging.Unsubscribe(topic);
    }

    public virtual void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log(e.Message.Notification);
        if (e.Message.From.Length > 0)
            if (e.Message.Link != null) {}
        if (e.Message.Data.Count > 0)
        {
            foreach (KeyValuePair<string, string> iter in e.Message.Data)
            {
                
            }
        }
    }

    public virtual void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        // Subscription waits for a token, so it happens only after InitializeFirebase has attached
        // this handler.
        Firebase.Messaging.FirebaseMessaging.Subscribe(topic);
    }

    public void OnDestroy()
    {
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
    }
}
