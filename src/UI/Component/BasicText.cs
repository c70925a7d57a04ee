/*
 * Text subclass that derives font, size, color and content from serialized enum types and a
 * localization key, and adds a vertex effect when its mesh is built. Setters skip unchanged values
 * and call UpdateView to refresh size, color and text, UpdateFont, ApplyEffect to build a new
 * effect object, or ApplyEffectSettings to push colors and offsets into the existing one. OnEnable
 * runs all four and restarts an attached NovelEffect. Fonts are cached in statics shared by every
 * instance.
 */
using Product.DM;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class BasicText : Text
    {
        [SerializeField]
        private FontType fontType = FontType.CustomDefault;
        [SerializeField]
        private float customFontLineSpacing = .7f;
        [SerializeField]
        private string dicKey = string.Empty;
        [SerializeField]
        private FontSizeType sizeType = FontSizeType.Small;
        [SerializeField]
        private FontColorType colorType = FontColorType.DeepBlack;
        [SerializeField]
        private FontEffectType effectType;
        [SerializeField]
        private Color32 effectColor;
        [SerializeField]
        private Vector2 shadowEffectOffset;
        [SerializeField, Range(-1.5f, 1.5f)]
        private float gradientOffset;
        [SerializeField]
        private bool gradientReversal;
        [SerializeField]
        private NovelEffect novelEffectAnimation;

        /// <summary>
        /// Rebuilt by ApplyEffect whenever effectType changes; when it is null, OnPopulateMesh
        /// leaves the mesh exactly as Text built it.
        /// </summary>
        private IVertexEffect effectAction;

        /// <summary>
        /// Shared by all instances, so the custom font is loaded once and reused until
        /// ResetFontData clears it.
        /// </summary>
        private static Font DefaultFont;
        private static Font CustomFont;
        private const float DefaultFontLineSpacing = 1; // default폰트 lineSpacing값이 고정 상수

        public FontType FontType
        {
            get => this.fontType;
            set
            {
                if (this.fontType == value)
                {
                    return;
                }
                this.fontType = value;
                this.UpdateFont();
            }
        }
        public string DicKey
        {
            get => this.dicKey;
            set
            {
                if (this.dicKey == value)
                {
                    return;
                }
                this.dicKey = value;
                this.UpdateView();
            }
        }
        public FontSizeType SizeType
        {
            get => this.sizeType;
            set
            {
                if (this.sizeType == value)
                {
                    return;
                }
                this.sizeType = value;
                this.UpdateView();
            }
        }
        public FontColorType ColorType
        {
            get => this.colorType;
            set
            {
                if (this.colorType == value)
                {
                    return;
                }
                this.colorType = value;
                // UpdateView sets the base color first, then ApplyEffectSettings hands the new
                // colorType color to a gradient, whose top color follows it.
                this.UpdateView();
                ApplyEffectSettings();
            }
        }
        public FontEffectType EffectType
        {
            get => this.effectType;
            set
            {
                if (this.effectType == value)
                {
                    return;
                }
                this.effectType = value;
                // A new effect object is built, which picks up the current color, offset and
                // gradient fields.
                ApplyEffect();
            }
        }
        public Color EffectColor
        {
            get => this.effectColor;
            set
            {
                if (this.effectColor == value)
                {
                    return;
                }
                this.effectColor = value;
                // Only pushes the value into an existing effect; with no effect, the color is
                // stored for the next ApplyEffect.
                ApplyEffectSettings();
            }
        }
        // 실제 출력 수
        public int VisibleTextLength
        {
            get
            {
                // Returns the smaller of text.Length and the generator's character count, e.g. 40
                // and 32 give 32. NovelEffect compares this against text.Length to detect text
                // that was not laid out.
                return this.text.Length > this.cachedTextGenerator.characterCount ?
                    this.cachedTextGenerator.characterCount : this.text.Length;
            }
        }
        public NovelEffect NovelEffect
        {
            get => this.novelEffectAnimation;
        }

        protected override void Awake()
        {
            base.Awake();
            // Falls back to a NovelEffect on the same GameObject. The end listener is added here
            // in Awake, so re-enabling doesn't subscribe it twice.
            if (this.novelEffectAnimation == null)
            {
                novelEffectAnimation = GetComponent<NovelEffect>();
            }
            if (this.novelEffectAnimation != null)
            {
                this.novelEffectAnimation.OnEnd.AddListener(this.OnAnimationEnd);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // 이펙트 갱신
            ApplyEffect();
            // ApplyEffect builds a gradient from the graphic's current color before UpdateView has
            // set it; ApplyEffectSettings then overwrites it with the colorType color, so this
            // order matters.
            ApplyEffectSettings();
            UpdateFont();
            UpdateView();

            if (this.novelEffectAnimation != null)
            {
                this.novelEffectAnimation.Play();
            }
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            base.OnPopulateMesh(toFill);

            // Runs after Text has generated its glyph quads. Mesh modifiers such as NovelEffect
            // get the mesh later, including any shadow or stroke copies added here.
            if (!this.IsActive() || this.effectAction == null)
            {
                return;
            }
            this.effectAction.ApplyEffect(toFill);
        }

        /// <summary>
        /// Only the custom font is dropped; the next UpdateFont on a custom-font text loads it
        /// again.
        /// </summary>
        public static void ResetFontData()
        {
            CustomFont = null;
        }

        /// <summary>
        /// 텍스트를 비우고 디셔너리 키를 비운다.
        /// </summary>
        public void ClearText()
        {
            this.text = string.Empty;
            // Set through the property so that, when the key was non-empty, UpdateView runs and
            // keeps the now-empty text instead of localizing the old key.
            this.DicKey = string.Empty;
        }

        public void TryPlayEffect()
        {
            if(this.novelEffectAnimation == null)
            {
                return;
            }
            this.novelEffectAnimation.Play();
        }

        protected virtual void OnAnimationEnd(NovelEffect ef)
        {

        }

        protected virtual void UpdateFont()
        {
            // Skipped outside play mode, so the font assigned in the editor is left unchanged.
            if (!Application.isPlaying)
            {
                return;
            }
            if (this.fontType == FontType.Default)
            {
                if (DefaultFont == null)
                {
                    DefaultFont = Resources.GetBuiltinResource<Font>("Arial.ttf");
                }

                this.font = DefaultFont;
                this.lineSpacing = DefaultFontLineSpacing;
            }
            else
            {
                if (CustomFont == null)
                {
                    // On the first request the font loads asynchronously and this text keeps its
                    // current font until the callback stores the font and reruns UpdateFont for
                    // this instance. Each instance that asks before the font arrives issues its
                    // own LoadAsync call.
                    ResourceManager.LoadAsync("font|FOT-SEURATPRO-B", ResourceCacheKey.Common, (path) =>
                    {
                        CustomFont = ResourceManager.GetSync<Font>("font|FOT-SEURATPRO-B", ResourceCacheKey.Common);
                        UpdateFont();
                    });
                    return;
                }
                this.font = CustomFont;
                this.lineSpacing = this.customFontLineSpacing;
            }
        }
        protected virtual void UpdateView()
        {
            this.fontSize = this.sizeType.ConvertToSize();
            this.color = this.colorType.ConvertToColor();
            // With a key, the text is replaced by its localized value; with an empty key, the
            // current text is kept, so text assigned directly survives.
            this.text = string.IsNullOrEmpty(this.dicKey) ? this.text : Localizer.Localize(this.dicKey);

            // 모든 텍스트의 내용을 강제로 갱신하기 위해
            if (this.novelEffectAnimation != null)
            {
                this.novelEffectAnimation.Play();
            }
            // Marks layout, vertices and material dirty so the mesh, the effect and the novel
            // animation are all rebuilt.
            SetAllDirty();
        }
        protected virtual void ApplyEffect()
        {
            switch (this.effectType)
            {
                case FontEffectType.None:
                    this.effectAction = null;
                    break;
                case FontEffectType.Stroke:
                    this.effectAction = new StrokeEffect(this.effectColor, this.shadowEffectOffset);
                    break;
                case FontEffectType.Shadow:
                    this.effectAction = new ShadowEffect(this.effectColor, this.shadowEffectOffset);
                    break;
                case FontEffectType.Gradient:
                    // The gradient's top is the graphic's current color and its bottom is the
                    // effect color.
                    this.effectAction = new GradientEffect(this.color, this.effectColor, this.gradientOffset, this.gradientReversal);
                    break;
            }
            SetAllDirty();
        }
        protected virtual void ApplyEffectSettings()
        {
            if (this.effectAction == null)
            {
                return;
            }
            this.effectAction.EffectColor = this.effectColor;

            // Gradient and shadow-based effects each get their extra settings. StrokeEffect
            // derives from BaseShadowEffect, so it receives the offset too.
            var gradient = this.effectAction as GradientEffect;
            if (gradient != null)
            {
                gradient.Color = this.colorType.ConvertToColor();
                gradient.Offset = this.gradientOffset;
                gradient.Reversal = this.gradientReversal;
            }
            var shadow = this.effectAction as BaseShadowEffect;
            if (shadow != null)
            {
                shadow.Offset = this.shadowEffectOffset;
            }
            SetAllDirty();
        }
    }
}
