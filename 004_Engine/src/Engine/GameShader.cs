using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Shader naming for the trans-look effect: every shader has a variant named with the suffix
    /// below, and the texture that the variant samples.
    /// </summary>
    public static class GameShader
    {
        private const string TRANS_LOOK_SUFFIX = "_TransLook";
        public static Texture transLookTexture;

        public static void Init()
        {
            transLookTexture = Resources.Load("Shader/TransLook", typeof(Texture2D)) as Texture;
        }

        /// <summary>
        /// The trans-look variant of a shader name, or back to the plain name when transLook is
        /// false; a name already in the asked form is returned as it is.
        /// </summary>
        public static string GetShaderNameByTransLook(string name, bool transLook)
        {
            bool isTransLook = name.EndsWith(TRANS_LOOK_SUFFIX);
            if (transLook)
                return isTransLook ? name : name + TRANS_LOOK_SUFFIX;
            return isTransLook ? name.Substring(0, name.Length - TRANS_LOOK_SUFFIX.Length) : name;
        }
    }
}
