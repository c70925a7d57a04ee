/*
 * Tints a hierarchy of UI elements. Each group blends a default color, an effect color and a blend
 * mode into its own color, and can write that color to its own Graphic. It then pushes an effect
 * color to its direct child groups and direct child Graphics. Child groups repeat this through
 * Effect, so a change at the top cascades through nested groups. Plain child Graphics keep their
 * captured original colors and are always blended from those. Awake captures the child colors
 * before UpdateInfo gathers child groups and computes the first color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component {
[Serializable]
[DisallowMultipleComponent]
public class GraphicColorGroup : MonoBehaviour {

	/// <summary>
	/// The group's own Graphic, looked up in UpdateInfo and colored only while isApplyMe is set.
	/// </summary>
	Graphic target;

	[SerializeField]
	EffectType effectType;

	[SerializeField]
	bool isApplyMe;


	Color color = Color.white;

	/// <summary>
	/// Resolved blend mode; a Through mode is replaced here by the parent's mode.
	/// </summary>
	EffectType currentEffectType;

	Color effectedColor = Color.white;

	GraphicColorGroup[] childs;

	IGraphicInfo[] graphicChilds;

	[SerializeField]
	Color defaultColor = Color.white;

	[SerializeField]
	Color effectColor = Color.white;

	/// <summary>
	/// Effect color handed down by the parent group through Effect; white when none has arrived.
	/// </summary>
	[SerializeField]
	Color parentEffectedColor = Color.white;


	public Color Color { get { return color; } }

	public Color DefaultColor {
		get { return defaultColor; }
		set {
			// Each setter goes through ApplyColor, which stores the value and recomputes this
			// group and its subtree.
			if (defaultColor == value) {return;}
			ApplyColor(value, effectColor, effectType);
		}
	}

	public Color EffectColor {
		get { return effectColor; }
		set {
			if (effectColor == value) {return;}
			ApplyColor(defaultColor, value, effectType);
		}
	}

	public EffectType BlendMode {
		get { return effectType; }
		set {
			if (effectType == value) {return;}
			ApplyColor(defaultColor, effectColor, value);
		}
	}

	public bool IsApplyMe {
		get { return isApplyMe; }
		set {
			if (isApplyMe == value) {return;}
			isApplyMe = value;
			ApplyColor(defaultColor, effectColor, effectType);
		}
	}

	
	void Awake () {
		RecreateGraphicInfo();
		UpdateInfo();
	}


	/// <summary>
	/// Resetting first restores the child Graphics, so the recaptured defaults are their original
	/// colors rather than tinted ones.
	/// </summary>
	public void RecreateGraphicInfo() {
		ResetGraphicInfo();
		OverwriteGraphicInfo();
	}

	[ExecuteInEditMode]
	public void UpdateInfo() {
		target = GetComponent<Graphic>();
		ResetGraphicInfo();
		UpdateGroup();
		UpdateColor();
	}


	public void Effect(Color parentColor, EffectType parentEffectType) {
		parentEffectedColor = parentColor;
		// The parent's mode is adopted only when this group's own mode is Through.
		currentEffectType = GetEffectType(effectType, parentEffectType);
		UpdateColor();
	}


	[ExecuteInEditMode]
	public void ResetSerialize() {
		effectType = EffectType.None;
		defaultColor = Color.white;
		effectColor = Color.white;
		parentEffectedColor = Color.white;
		// Recomputes with every color back at white and the mode at None.
		ApplyColor(defaultColor, effectColor, effectType);
	}


	protected void UpdateColor() {
		// With Through, this keeps the mode resolved by the last Effect call; any other own mode
		// replaces it.
		currentEffectType = GetEffectType(effectType, currentEffectType);

		// For example, Additive with a white parent gives effectColor + 1 − 1, so effectedColor
		// equals effectColor, and the final color is defaultColor plus that.
		effectedColor = GraphicColorCalcUtil.CalcEffectedColor(effectColor, parentEffectedColor, currentEffectType);
		color = GraphicColorCalcUtil.CalcBlendColor(defaultColor, effectedColor, currentEffectType);

		if (isApplyMe && target != null) {
			target.color = color;
		}

		// Runs after this group's color is settled, so children blend against the new effected
		// color.
		Reflection();
	}


	protected void UpdateGroup() {
		List<GraphicColorGroup> list = new List<GraphicColorGroup>();
		GraphicColorGroup group;
		// Only direct children are scanned; deeper groups are reached through their own parent
		// group.
		for (int i = 0; i < transform.childCount; i++) {
			group = transform.GetChild(i).GetComponent<GraphicColorGroup>();
			if (group == this || group == null) {continue;}
			list.Add(group);
		}

		childs = list.ToArray();
	}

	protected void UpdateGraphicInfo() {

		List<IGraphicInfo> list = new List<IGraphicInfo>();
		BasicText basicText = null;
		Graphic graphic = null;
		for (int i = 0; i < transform.childCount; i++) {
			graphic = transform.GetChild(i).GetComponent<Graphic>();

			if (graphic == this) {continue;}
			if (graphic != null) {
				// A BasicText gets a TextGraphicInfo so its EffectColor is blended as well as its
				// color.
				basicText = graphic as BasicText;
				if (basicText != null) {
					list.Add(new TextGraphicInfo(basicText));
				} else {
					list.Add(new GraphicInfo(graphic));
				}
			}
		}

		graphicChilds = list.ToArray();
	}

	interface IGraphicInfo {
		void Effect(Color effected, EffectType effectType);
		void Reset();
	}

	class GraphicInfo : IGraphicInfo {

		Graphic target;
		Color defaultColor;

		public GraphicInfo(Graphic target) {
			this.target = target;
			// The captured color is the base for every later blend, so repeated effects do not
			// compound.
			defaultColor = target.color;
		}

		public void Effect(Color effected, EffectType effectType) {
			target.color = GraphicColorCalcUtil.CalcBlendColor(defaultColor, effected, effectType);
		}

		public void Reset() {
			target.color = defaultColor;
		}
	}

	class TextGraphicInfo : IGraphicInfo {
		
		BasicText target;
		Color defaultColor;
		Color defaultEffectColor;

		public TextGraphicInfo(BasicText target) {
			this.target = target;
			defaultColor = target.color;
			defaultEffectColor = target.EffectColor;
		}
		
		public void Effect(Color effected, EffectType effectType) {
			target.color = GraphicColorCalcUtil.CalcBlendColor(defaultColor, effected, effectType);
			target.EffectColor = GraphicColorCalcUtil.CalcBlendColor(defaultEffectColor, effected, effectType);
		}
		
		public void Reset() {
			target.color = defaultColor;
			target.EffectColor = defaultEffectColor;
		}
	}

	public void OverwriteGraphicInfo() {
		UpdateGraphicInfo();
	}

	void Reflection() {

		// White is neutral in CalcEffectedColor for both Additive and Multiply, so a group in None
		// mode passes no tint to child groups.
		Color color = (effectType == EffectType.None) ? Color.white : effectedColor;

		if ((childs != null) && (childs.Length > 0)) {
			for (int i = 0; i < childs.Length; i++) {
				childs[i].Effect(color, currentEffectType);
			}
		}

		if ((graphicChilds != null) && (graphicChilds.Length > 0)) {
			for (int i = 0; i < graphicChilds.Length; i++) {
				graphicChilds[i].Effect(color, currentEffectType);
			}
		}
	}

	static EffectType GetEffectType(EffectType effectType, EffectType parentEffectType) {
		// Example: own mode Through with parent Multiply resolves to Multiply.
		return (effectType == EffectType.Through) ? parentEffectType : effectType;
	}


	[ExecuteInEditMode]
	void ApplyColor(Color c, Color ec, EffectType t) {
		defaultColor = c;
		effectColor = ec;
		effectType = t;
		UpdateColor();
	}
	

	protected void ResetGraphicInfo() {
		// Nothing needs restoring until UpdateGraphicInfo has captured the child Graphics.
		if ((graphicChilds == null) || graphicChilds.Length == 0) {return;}

		for (int i = 0, n = graphicChilds.Length; i < n; i++) {
			graphicChilds[i].Reset();
		}
	}

}
}
