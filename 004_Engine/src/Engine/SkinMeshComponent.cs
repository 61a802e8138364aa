using UnityEngine;
using VFS;

namespace Engine
{
    /// <summary>
    /// A skinned mesh worn on a skeleton. The names of the bones it was skinned with are taken
    /// when the object is made, so Entity can bind the renderer to the skeleton's bones of the
    /// same names.
    /// </summary>
    public class SkinMeshComponent : ModelComponent
    {
        private string[] _bonesName;

        protected override int GetLoadPriority()
        {
            return AssetLoadManager.SKINMESH_PRIORITY;
        }

        protected override void OnObjectCreated()
        {
            base.OnObjectCreated();
            SkinnedMeshRenderer smr = GetSkinnedMeshRenderer();
            if (smr == null || smr.bones == null)
                return;
            _bonesName = new string[smr.bones.Length];
            for (int i = 0; i < _bonesName.Length; i++)
                _bonesName[i] = smr.bones[i] == null ? null : smr.bones[i].name;
        }

        public override bool CanAttachTo(EntityComponent comp)
        {
            return comp != null && comp.IsSkeleton();
        }

        public SkinnedMeshRenderer GetSkinnedMeshRenderer()
        {
            return _object == null ? null : _object.GetComponent<SkinnedMeshRenderer>();
        }

        public string[] GetBonesName()
        {
            return _bonesName;
        }
    }
}
