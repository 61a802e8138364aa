/*
 * Pooled data for one pet list row, recycled through SimplePool. Reset restores the defaults and
 * returns the same object for chaining, ToPool hands it back to the pool, and IsUserDataEqual lets
 * the list control match rows by pet instance ID.
 */
using System;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class PetListItemData : SimplePool<PetListItemData>, IListItemDataListener, IPool<PetListItemData>
    {
        //宠物实例ID
        public ulong petInstID;
        //宠物模板ID
        public ushort petTemplateID;
        //是否出战宠物
        public bool isFightPet;
        //等级文字
        public string petLevel;
        //是否显示勾选框
        public bool showCheckBox;
        //是否勾选
        public bool isCheck;
        //状态文字
        public string petStatus;
        //是否显示红点
        public bool showRedPoint;

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt64 turns the list's user data into a ulong, so an int, long or ulong
            // key with the same value matches, and null converts to 0.
            return petInstID == Convert.ToUInt64(userData);
        }

        public PetListItemData Reset()
        {
            petInstID = 0;
            petTemplateID = 0;
            isFightPet = false;
            showCheckBox = false;
            isCheck = false;
            petStatus = string.Empty;
            petLevel = string.Empty;
            showRedPoint = false;
            return this;
        }

        public void ToPool()
        {
            SimplePool<PetListItemData>.ToPool(this);
        }
    }
}
