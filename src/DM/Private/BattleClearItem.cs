/*
 * One reward line in a battle clear result: an item master ID, a quantity, whether it is an extra
 * drop or the first-clear reward, and a slayer bonus. The class only stores these values.
 * BattleClearResult.GainedItems holds them and nulls out any entry without the present flag.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘クリアリザルトのアイテムデータ
    /// </summary>
    [Serializable]
    public class BattleClearItem : ApiParamBase
    {
        [SerializeField]
        private int item_m_id;
        [SerializeField]
        private int amount;
        [SerializeField]
        private bool is_additional;
        /// <summary>
        /// Kept apart from amount; nothing in this class adds the two, so any displayed total must
        /// be summed by the reader.
        /// </summary>
        [SerializeField]
        private int slayer_bonus;

        public BattleClearItem(int item_m_id, int amount, bool is_additional, int slayer_bonus)
        {

            ThisIsNotNull = true;
        
            this.item_m_id = item_m_id;
            this.amount = amount;
            this.is_additional = is_additional;
            this.slayer_bonus = slayer_bonus;
        }
        
    
        /// <summary>
        /// アイテムのマスターID
        /// </summary>
         public int ItemMId
        {
            get { return item_m_id; }
            set { item_m_id = value; }
        }
    
        /// <summary>
        /// 増加量
        /// </summary>
         public int Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    
        /// <summary>
        /// 追加ドロップの場合はTrue, 初回クリア報酬の場合はFalse
        /// </summary>
         public bool IsAdditional
        {
            get { return is_additional; }
            set { is_additional = value; }
        }
    
        /// <summary>
        /// スレイヤーボーナス。妖怪カード素材の場合のみ加算されます。
        /// </summary>
         public int SlayerBonus
        {
            get { return slayer_bonus; }
            set { slayer_bonus = value; }
        }
     }
}
