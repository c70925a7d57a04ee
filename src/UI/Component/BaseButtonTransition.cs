using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
	/// <summary>
	/// Abstract class for button transition behaviors.
	/// </summary>
	public abstract class BaseButtonTransition : MonoBehaviour
	{
		/// <summary>
		/// Called a button down.
		/// </summary>
		public abstract void Down();

		/// <summary>
		/// Called a button up.
		/// </summary>
		public abstract void Up();
	}
}
