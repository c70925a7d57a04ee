/*
 * Wraps the array of chat messages returned after sending.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class ChatSendResponse : ApiResponseData {
    [SerializeField]
    private ChatMessage[] chat_messages;


    public ChatSendResponse(ChatMessage[] chat_messages) {
      n = true;
      this.chat_messages = chat_messages;
    }

    public ChatMessage[] ChatMessages {
      // Replaces in place each entry that is null or whose ThisIsNotNull is false with null, then
      // returns the same array, which must itself be non-null because Length is read first.
      get { for (int i = 0;i < chat_messages.Length;i++) { if (chat_messages[i] == null || !chat_messages[i].ThisIsNotNull) { chat_messages[i] = null; } }
return chat_messages; }
      set { chat_messages = value; }
    }

  }

}
