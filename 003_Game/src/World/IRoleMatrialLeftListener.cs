/*
 * Single argument-free callback after role material data is added.
 */
using UnityEngine;
using Net;

namespace World
{
    public interface IRoleMatrialLeftListener
    {
        void OnRoleMaterialLeftDataAdd();
    }
}
