/*
 * Wraps a value so callers can subscribe to changes. Assigning Value a different value stores it
 * and invokes every registered handler with the new value, in registration order. Handlers are
 * compared by delegate, so the same delegate is added only once. Handlers added with callOnce are
 * dropped after their first notification.
 */
using System;
using System.Collections.Generic;

namespace Product
{
    /// <summary>
    /// 値がラップされたオブジェクトが参照したとしても値自体が参照されるわけではないので
    /// 値をラップしたものにバインドし値をハンドリングできるようにする
    /// </summary>
    public class BindableObject<T> : IBindable<T>
    {
        private class CallbackData<T1>
        {
            private Action<T1> onUpdate;
            private bool callUpdateOnce;

            public CallbackData(Action<T1> onUpdate, bool callUpdateOnce)
            {
                this.onUpdate = onUpdate;
                this.callUpdateOnce = callUpdateOnce;
            }

            public Action<T1> OnUpdate
            {
                get
                {
                    return onUpdate;
                }
            }

            public bool CallUpdateOnce
            {
                get
                {
                    return callUpdateOnce;
                }
            }

            public void Invoke(T1 changeValue)
            {
                OnUpdate.SafeInvoke(changeValue);
            }

            public override bool Equals(System.Object obj)
            {
                if (obj == null)
                {
                    return false;
                }

                if (GetType() != obj.GetType())
                {
                    return false;
                }

                var data = obj as CallbackData<T1>;
                if (data == null)
                {
                    return false;
                }

                // Equality uses only the delegate and ignores CallUpdateOnce, which is why
                // Contains and Remove match a fresh wrapper built from the same delegate.
                return OnUpdate == data.OnUpdate;
            }

            public override int GetHashCode()
            {
                return OnUpdate.GetHashCode();
            }
        }

        private T val;
        private List<CallbackData<T>> handlers = new List<CallbackData<T>>();

        public BindableObject(T defaultValue)
        {
            this.val = defaultValue;
        }

        public T Value
        {
            get
            {
                return val;
            }

            set
            {
                // A null current value skips the equality test, so assigning to a null-valued
                // object always notifies, even when assigning null again.
                if (val != null && val.Equals(value))
                {
                    return;
                }

                val = value;
                CallHadler();
            }
        }

        public void AddHandler(Action<T> onUpdateCallback, bool callOnce = false)
        {
            if (onUpdateCallback == null)
            {
                return;
            }

            var newHandler = new CallbackData<T>(onUpdateCallback, callOnce);
            if (handlers.Contains(newHandler))
            {
                return;
            }

            handlers.Add(newHandler);
        }

        public void RemoveHandler(Action<T> onUpdateCallback)
        {
            if (onUpdateCallback == null)
            {
                return;
            }

            // The callOnce flag passed here does not affect matching; see Equals.
            handlers.Remove(new CallbackData<T>(onUpdateCallback, false));
        }

        public void RemoveAllHandler()
        {
            handlers.Clear();
        }

        private void CallHadler()
        {
            if (handlers == null || handlers.Count == 0)
            {
                return;
            }

            // All handlers run before any once-only entries are removed, so a once-only handler
            // sees exactly one change.
            handlers.ForEach((handler) =>
            {
                handler.Invoke(val);
            });

            // Walking backwards keeps the indexes of unvisited entries valid while RemoveAt shifts
            // the list.
            for (int i = handlers.Count - 1; 0 <= i; i--)
            {
                if (!handlers[i].CallUpdateOnce)
                {
                    continue;
                }

                handlers.RemoveAt(i);
            }
        }
    }
}
