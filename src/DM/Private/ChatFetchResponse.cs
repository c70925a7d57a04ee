/*
 * Wraps the array of chat messages returned for a fetch.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class ChatFetchResponse : ApiResponseData {
    [SerializeField]
    private ChatMessage[] chat_messages;


    public ChatFetchResponse(ChatMessage[] chat_messages) {
      n = true;
      this.chat_messages = chat_messages;
    }

    public ChatMessage[] ChatMessages {
      // Overwrites with null, in the stored array itself, each entry that is null or has
      // ThisIsNotNull false, then returns that same array. The field must be non-null, because
      // Length is read first.
      get { for (int i = 0;i < chat_messages.Length;i++) { if (chat_messages[i] == null || !chat_messages[i].ThisIsNotNull) { chat_messages[i] = null; } }
return chat_messages; }
      set { chat_messages = value; }
    }

  }

}
