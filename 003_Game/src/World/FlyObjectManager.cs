/*
 * FlyObjectParam is a pooled bundle of launch settings. FlyObjectManager turns one into a
 * FlyObject component on a newly instantiated prefab placed under the "Scene" object, and
 * configures it in the order the FlyObject needs. Each launched object gets an increasing id.
 * Update removes and disposes every object whose IsDead is true, and RemoveAll disposes all of
 * them; neither calls the listener.
 */
using UnityEngine;
using System.Collections.Generic;
using Module;
using Data;
using Engine;
using Engine.Utility;

namespace World
{
    public class FlyObjectParam : Engine.Pool.SimplePool<FlyObjectParam>, Engine.Pool.IPool<FlyObjectParam>
    {
        public const int FLY_TARGET = (int)EmFlyType.FT_TARGET;
        public const int FLY_DIR = (int)EmFlyType.FT_DIRECTION;

        public string flyFX;     // fx
        public float castDelay;  // fx的延迟加载时间
        public float flySpeed;   // 飞行速度>=0

        public int flyType; // 飞行方式,FT_TARGET,FT_DIR

        public ulong srcAoIID;      // 源aoi
        public string srcNode;      // 格子

        public ulong targetAoIID;   // 目标aoi
        public string targetNode;   // 格子

        public float targetDir;     // 方向,参考entity的targetdir
        public float targetDirDistance; // 方向飞行的距离
        /// <summary>
        /// Strings are set to empty rather than null.
        /// </summary>
        public FlyObjectParam Reset()
        {
            this.flyFX = string.Empty;
            this.castDelay = 0;
            this.flySpeed = 0;
            this.flyType = 0;

            this.srcAoIID = 0;
            this.srcNode = string.Empty;

            this.targetAoIID = 0;
            this.targetNode = string.Empty;

            this.targetDir = 0;
            this.targetDirDistance = 0;

            return this;
        }
    }

    public class FlyObjectManager : WorldSingleton<FlyObjectManager>
    {
        /// <summary>
        /// Incremented before use, so the first id is 1; 0 is what every failed launch returns.
        /// </summary>
        protected ulong _uidLast;
        protected Dictionary<ulong, FlyObject> _data = new Dictionary<ulong, FlyObject>();
        private GameObject flyObjRoot;
        /// <summary>
        /// Dead objects are collected here first and removed after the loop, because removing from
        /// a dictionary while iterating it with foreach throws.
        /// </summary>
        private List<FlyObject> _removeBuff = new List<FlyObject>();
        public FlyObjectManager() : base()
        {
            flyObjRoot = GameObject.Find("Scene");
        }

        // @notice:srcAoIID可能为0
        public ulong CreateFlyObject(FlyObjectParam flyParam, IFlyObjectListener listener, ulong extendID)
        {
            if (flyParam == null)
            {
                Log.Error("FlyObjectManager.CreateFlyObject invalid flyParam");
                return 0;
            }
            // A negative speed is rejected without logging. A speed of 0 passes here, but
            // AutoSetFlyTime then logs and leaves the flight time at 0.
            if (flyParam.flySpeed < 0)
                return 0;
            // This also rejects a source and target that are both 0.
            if (flyParam.srcAoIID == flyParam.targetAoIID) // 特效以自己为目标格子
                return 0;
            // 保干的父对象
            GameObject flyObj = ResourceManager.Instance().InstantiateLoad("Model/FlyObjectRoot", "FLYOBJ " + flyParam.srcAoIID, null, true);
            if (flyObj == null)
            {
                Log.Error("FlyObjectManager.CreateFlyObject can't create flyObject");
                return 0;
            }
            flyObj.transform.parent = this.flyObjRoot.transform;
            flyObj.tag = "FlyObject";
            FlyObject flyObject = flyObj.AddComponent<FlyObject>();
            flyObject.SetFlyType(flyParam.flyType);
            flyObject.SetFlyDir(flyParam.targetDir, flyParam.targetDirDistance);
            // A negative delay is clamped to 0, so the effect appears on the first Update.
            flyObject.SetFlyObject(flyParam.flyFX, Mathf.Max(0, flyParam.castDelay));
            // If the source cannot be resolved, 0 is returned and the object is never registered
            // or given an id.
            if (!flyObject.SetSource(flyParam.srcAoIID, flyParam.srcNode))
                return 0;
            flyObject.SetSpeed(flyParam.flySpeed);
            flyObject.SetListener(listener, extendID);
            // The target is set after the speed and just before AutoSetFlyTime, because the flight
            // time depends on both.
            flyObject.SetTarget(flyParam.targetAoIID, flyParam.targetNode);
            flyObject.AutoSetFlyTime();
            _uidLast++;
            flyObject.SetFlyObjectID(_uidLast);
            _data.Add(_uidLast, flyObject);
            return _uidLast;
        }

        public override void Update(float deltaTime)
        {
            _removeBuff.Clear();
            foreach (KeyValuePair<ulong, FlyObject> pair in _data)
            {
                if (pair.Value.IsDead())
                    _removeBuff.Add(pair.Value);
            }
            foreach (FlyObject removeOne in _removeBuff)
            {
                _data.Remove(removeOne.GetFlyObjectID());
                // Dispose releases the effect entity through EntityManager.
                removeOne.Dispose();
            }
        }

        public void RemoveAll()
        {
            _removeBuff.Clear();
            foreach (KeyValuePair<ulong, FlyObject> pair in _data)
            {
                _removeBuff.Add(pair.Value);
            }
            foreach (FlyObject removeOne in _removeBuff)
            {
                removeOne.Dispose();
            }
            _data.Clear();
        }
    }
}
