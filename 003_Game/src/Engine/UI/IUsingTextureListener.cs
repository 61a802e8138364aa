/*
 * Lets a UI object add the names of textures it uses to a shared set.
 */
using UnityEngine;
using Engine.Pool;

namespace Engine.UI
{
    public interface IUsingTextureListener
    {
        void AppendUsingTexture( System.Collections.Generic.HashSet<string> container );
    }
}
