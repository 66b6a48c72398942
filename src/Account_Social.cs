using System;
using System.Collections.Generic;
using TorlaNex.Social.Models;
using UnityEngine;

public partial class Account // From Account.cs
{
    #region Social

    public static event Action<ChatMessage> ChatMessageReceived;
    public static event Action<GameMessage> PrivateMessageReceived;
    public static event Action<GameMessage> AnnouncementReceived;
    public static event Action<GameMessage> SystemMessageReceived;

    /// <summary>The player's friends by account id.</summary>
    public static Dictionary<int, FriendData> FriendList { get; private set; }

    /// <summary>Local chat messages in the order they arrived.</summary>
    public static List<ChatMessage> ChatMessages { get; private set; }

    /// <summary>Private messages in the order they arrived.</summary>
    public static List<GameMessage> PrivateMessages { get; private set; }

    /// <summary>Announcements in the order they arrived.</summary>
    public static List<GameMessage> Announcements { get; private set; }

    /// <summary>The system mailbox: replaced when the server sends it, appended to by new messages.</summary>
    public static List<GameMessage> SystemMessages { get; private set; }

    void OnChatMessageReceived(ChatMessage message)
    {
        ChatMessages.Add(message);

        if (ChatMessageReceived != null)
        {
            ChatMessageReceived.Invoke(message);
        }
    }

    void OnPrivateMessageReceived(GameMessage message)
    {
        PrivateMessages.Add(message);

        if (PrivateMessageReceived != null)
        {
            PrivateMessageReceived.Invoke(message);
        }
    }

    void OnAnnouncementReceived(GameMessage message)
    {
        Announcements.Add(message);

        if (AnnouncementReceived != null)
        {
            AnnouncementReceived.Invoke(message);
        }
    }

    void OnSystemMessageReceived(GameMessage message)
    {
        SystemMessages.Add(message);

        if (SystemMessageReceived != null)
        {
            SystemMessageReceived.Invoke(message);
        }
    }

    void OnSystemMailboxReceived(List<GameMessage> messages)
    {
        SystemMessages = messages == null ? new List<GameMessage>() : messages;
    }

    /// <summary>
    /// The server confirmed that a system message was opened: it is marked read.
    /// </summary>
    void OnSystemMessageOpened(Guid messageGuid)
    {
        GameMessage message = SystemMessages.Find((m) => m.MessageGuid == messageGuid);
        if (message == null)
        {
            Debug.LogWarningFormat("Account.OnSystemMessageOpened : No system message with Guid [{0}].", messageGuid);
            return;
        }

        message.IsRead = true;
    }

    /// <summary>
    /// The four server message events are removed again in ResetAccountSingleton.
    /// </summary>
    private void Init_Social()
    {
        FriendList = new Dictionary<int, FriendData>();
        ChatMessages = new List<ChatMessage>();
        PrivateMessages = new List<GameMessage>();
        Announcements = new List<GameMessage>();
        SystemMessages = new List<GameMessage>();

        GameOperations.OnAnnouncementReceived += OnAnnouncementReceived;
        GameOperations.OnSystemMessageReceived += OnSystemMessageReceived;
        GameOperations.OnSystemMailboxReceived += OnSystemMailboxReceived;
        GameOperations.OnSystemMessageOpened += OnSystemMessageOpened;
    }

    private void Reset_Social()
    {
        FriendList.Clear();
        ChatMessages.Clear();
        PrivateMessages.Clear();
        Announcements.Clear();
        SystemMessages.Clear();
    }

    #endregion
}
