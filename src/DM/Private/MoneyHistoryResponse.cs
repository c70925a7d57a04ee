/*
 * Wraps the list of money history entries returned for the history call.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class MoneyHistoryResponse : ApiResponseData
    {
        public MoneyHistoryResponse(UserMoneyHistory[] money_history)
        {
            n = true;
            this.money_history = money_history;
        }

        [SerializeField] private UserMoneyHistory[] money_history;


        public UserMoneyHistory[] MoneyHistory
        {
            get
            {
                // Sets every entry that is null or reports ThisIsNotNull false to null in the
                // stored array, then returns that array. An empty history comes back as an empty
                // array.
                for (int i = 0; i < money_history.Length; i++)
                {
                    if (money_history[i] == null || !money_history[i].ThisIsNotNull)
                    {
                        money_history[i] = null;
                    }
                }

                return money_history;
            }

            set => money_history = value;
        }
    }
}
