/*
 * One dig spot on the treasure map, created by the dialog's list control. Assign places the spot
 * from the data's posX and posY. It shows either the revealed item slot or the dig animation, and
 * in the animation case it restarts the rotation tween. A click sends the stored treasureIndex to
 * TreasureHuntLogic, and DigTreasure later switches the spot to the revealed item.
 */
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class TreasureHuntItem : UIListItem, IListItemListener<TreasureHuntItemData>
    {
        private UIItemSlot _treasureItem = null;
        private UISprite _animation = null;
        private TweenRotation _animationEffect = null;

        /// <summary>
        /// Copied from the data in Assign; until then, a click reports index 0.
        /// </summary>
        private ushort _treasureIndex = 0;

        protected override void Awake()
        {
            base.Awake();

            _treasureItem = AddComponentToChild<UIItemSlot>("ItemSlot", true);
            _animation = GetChild<UISprite>("DigAnimation", true);
            _animationEffect = GetChild<TweenRotation>("DigAnimation", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            TreasureHuntLogic.Instance().OnTriggerDigTreasure(_treasureIndex);
        }

        public void RestartQualityFX()
        {
            if (null != _treasureItem)
            {
                _treasureItem.RestartQualityFX();
            }
        }

        public void DigTreasure(UIAtlas atlas, string iconName, string quality, string count, string qualityFX)
        {
            // DigTreasure and Assign use the item slot and the animation sprite without null
            // checks, so both children must exist.
            _treasureItem.isVisible = true;
            _animation.isVisible= false;

            _treasureItem.SetAtlas(atlas);              //设置物品图标图集
            _treasureItem.SetIcon(iconName);            //设置物品图标
            _treasureItem.SetQuality(quality);          //设置物品外围图标
            _treasureItem.SetCount(count);              //设置物品数量标签
            _treasureItem.SetQualityFX(qualityFX);
        }

        public void Assign(TreasureHuntItemData item)
        {
            transform.localPosition = new Vector3(item.posX, item.posY, 0f);

            if (null != _animation)
            {
                _animation.spriteName = item.normalSprite;
            }
            _treasureIndex = item.treasureIndex;

            // Exactly one of the two is visible: showDig true shows the animation, and false shows
            // the item.
            _treasureItem.isVisible = !item.showDig;
            _animation.isVisible = item.showDig;

            // _button comes from UIListItem and is shown for every assigned spot, whether dug or
            // not.
            _button.isVisible = true;
            if (!item.showDig)
            {
                //宝物
                _treasureItem.SetAtlas(item.atlas);              //设置物品图标图集
                _treasureItem.SetIcon(item.treasureIcon);        //设置物品图标
                _treasureItem.SetQuality(item.treasureQuality);  //设置物品外围图标
                _treasureItem.SetCount(item.treasureCount);      //设置物品数量标签
                _treasureItem.SetQualityFX(item.treasureQualityFX);
            }
            else if (null != _animationEffect)
            {
                //翻牌
                _animationEffect.ResetToBeginning();
                _animationEffect.PlayForward();
            }
        }
    }
}
