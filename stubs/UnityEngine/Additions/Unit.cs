// Stand-in for the Unity engine: Material.SetVector / SetFloat (the material keeps the shader properties it is given; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material
    {
        readonly Dictionary<string, Vector4> vectorProperties = new Dictionary<string, Vector4>();
        readonly Dictionary<string, float> floatProperties = new Dictionary<string, float>();

        /// <summary>Sets a vector property of the material's shader.</summary>
        public void SetVector(string name, Vector4 value) { vectorProperties[name] = value; }

        /// <summary>Sets a float property of the material's shader.</summary>
        public void SetFloat(string name, float value) { floatProperties[name] = value; }
    }
}
