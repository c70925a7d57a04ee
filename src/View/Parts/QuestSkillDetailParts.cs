/*
 * Fills a skill detail panel from a SkillInfo: name, level, description and the UseSp cost as
 * text, plus an icon loaded synchronously under the current screen's cache key.
 */
using Product.UI;
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts {
	
	public class QuestSkillDetailParts : MonoBehaviour {

		[SerializeField]
		Image skillIcon;

		[SerializeField]
		BasicText skillName;

		[SerializeField]
		BasicText skillLevel;

		[SerializeField]
		BasicText skillUseTp;

		[SerializeField]
		BasicText skillDescription;

		private Action useAction;

		public void Initialize( SkillInfo info ) {
			this.skillName.text = info.Name;
			this.skillLevel.text = info.Lv.ToString( );
			this.skillDescription.text = info.Description;
			this.skillUseTp.text = info.UseSp.ToString();
			this.skillIcon.sprite = ResourceManager.GetSync<Sprite>(info.IconAssetPath, ScreenManager.CurrentScreen.CacheKey);
		}
		
	}

}
