/*
 * Wraps one EasyTutorialType value as a serializable parameter object; the constructor sets
 * ThisIsNotNull so any getter that checks this flag treats an instance built here as present.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class EasyTutorialProgress : ApiParamBase
	{
		[SerializeField]
		private EasyTutorialType easy_tutorial_type;
		
		public EasyTutorialProgress(
			EasyTutorialType easy_tutorial_type)
		{
			this.ThisIsNotNull = true;
			this.easy_tutorial_type = easy_tutorial_type;
		}
		
		
		public EasyTutorialType EasyTutorialType
		{
			get { return this.easy_tutorial_type; }
			set { this.easy_tutorial_type = value; }
		}
	}
}
