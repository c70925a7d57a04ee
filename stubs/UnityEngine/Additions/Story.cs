// Stand-in for the Unity engine: Material.SetColor (the material keeps the colour properties it is given; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material
    {
        readonly Dictionary<string, Color> colorProperties = new Dictionary<string, Color>();

        /// <summary>Sets a colour property of the material's shader; "_Color" is the main colour.</summary>
        public void SetColor(string name, Color value)
        {
            colorProperties[name] = value;
            if (name == "_Color")
            {
                color = value;
            }
        }
    }
}
