/*
 * Plain description of one entity component as read from the binary property data: its kind,
 * names, parent attachment, timing and local transform. Type and trigger codes are integer
 * constants rather than an enum. GetUniqueName builds the key that EntityComponentManager uses to
 * pool components and loaders.
 */
using UnityEngine;
using System.Reflection;

namespace Engine
{
    [ObfuscationAttribute(Exclude = true)]
    public class EntityComponentProperty
    {
        /// <summary>
        /// 组件的类型
        /// </summary>
        public const int TYPE_NONE = 0;          //无
        public const int TYPE_SKELETON = 1;      //骨骼动画
        public const int TYPE_SKINMESH = 2;      //蒙皮动画
        public const int TYPE_MODEL = 3;         //模型
        public const int TYPE_SOUND = 4;         //声音
        public const int TYPE_TRIGGER = 5;       //触发器，挂载在其他组件上，但不需要处理的组件

        /// <summary>
        /// 组件中的触发器类型，其他属性可以被编辑工具暴露出来
        /// </summary>
        public const int TRIGGER_NONE = 0;
        public const int TRIGGER_CAMERASHAKE = 1;        //镜头震动
        public const int TRIGGER_FLASHLIGHT = 2;         //闪光


        /// <summary>
        /// These defaults give an identity rotation and unit scale when the fields are not set.
        /// </summary>
        public float rw = 1f;
        public float scale = 1f;

        public int type;                          //组件的类型
        public string aliasName;                  //组件在进程内的别名
        public string resourceName;               //依附的资源名
        public string parentComponent;            //组建的父节点名
        public string parentNode;                 //父节点的挂点名

        public float lifeTime;
        public float delayTime;


        public float rx;            //本地坐标的四元组
        public float ry;
        public float rz;
        public float x;             //本地坐标
        public float y;
        public float z;

        public int xParam;                      //外部扩展参数


        /// <summary>
        /// Filled on the first GetUniqueName call and then reused, so later changes to
        /// resourceName, aliasName or type do not change it.
        /// </summary>
        private string _uniqueName;

        /// <summary>
        /// 是否是骨骼动画代理
        /// </summary>
        /// <returns></returns>
        public bool IsSkeleton()
        {
            return type == TYPE_SKELETON;
        }
        /// <summary>
        /// 是否是蒙皮动画代理
        /// </summary>
        /// <returns></returns>
        public bool IsSkinMesh()
        {
            return type == TYPE_SKINMESH;
        }

        public bool IsModel()
        {
            return type == TYPE_MODEL;
        }

        


        /// <summary>
        /// Skinned meshes get the alias appended, so two skinned parts from one resource get
        /// separate loaders and pools, while every other type shares by resource alone. Example:
        /// resource "hero" with alias "body" gives "hero_body" for TYPE_SKINMESH and "hero"
        /// otherwise. An empty result is computed again on each call.
        /// </summary>
        public string GetUniqueName()
        {
            if(string.IsNullOrEmpty(_uniqueName))
            {
                if(IsSkinMesh())
                {
                    _uniqueName = resourceName + "_" + aliasName;
                }
                else
                {
                    _uniqueName = resourceName;
                }
            }
            return _uniqueName;
        }
    }
}
