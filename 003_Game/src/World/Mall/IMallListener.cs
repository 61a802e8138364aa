/*
 * Declares callbacks for mall catalog version changes and for mall page instances being added or
 * updated.
 */
using UnityEngine;

namespace World.Mall
{
    /// <summary>
    /// 商城数据发生变化列表
    /// </summary>
    public interface IMallListener
    {
        void ChangeMallCatalogVersion();
        void AddMallPageInst(MallPageInst inst);
        void UpdateMallPageInst(MallPageInst inst);
    }
}
