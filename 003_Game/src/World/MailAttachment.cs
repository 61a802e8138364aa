/*
 * Holds one mail attachment as a type tag plus the data for that type. The data is a pooled
 * ItemInst, a pooled PetInst, a DynamicGiftInst registered with DynamicGiftManager, or a static
 * gift ID. Each SetAttachment overload fills the matching field and sets the tag. Reset releases
 * only the resource that matches the current tag, then marks the attachment empty. Instances are
 * pooled through FromPool and ToPool, and ToPool runs Reset, so an item or dynamic gift is
 * released when its attachment is returned.
 */
using Data;
using System;
using System.Collections.Generic;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.PetInstDef;
using World.Item;

namespace World
{
    public class MailAttachment
    {
		/// <summary>
		/// 邮件附件类型
		/// </summary>
        public enum AttachmentType : ushort
        {
/// <summary>
/// Values count from 0 in declaration order, so a new attachment's default field reads AT_EMPTY.
/// </summary>
AT_EMPTY,//空附件
AT_ITEM,//物品
AT_PET,//宠物
AT_DYMANIC_GIFT,//动态物品
AT_STATIC_GIFT//静态物品
        }
		/// <summary>
		/// 附件类型
		/// </summary>
		public AttachmentType attachmentType;
		/// <summary>
		/// 背包物品
		/// </summary>
		public ItemInst itemInst;
		/// <summary>
		/// 宠物实例
		/// </summary>
		public PetInst petInst;
		/// <summary>
		/// Only meaningful for AT_STATIC_GIFT. Reset sets it back to 0.
		/// </summary>
		public uint giftID;
		/// <summary>
		/// 动态物品
		/// </summary>
        public DynamicGiftInst dynamicGiftInst;
		/// <summary>
		/// 槽位
		/// </summary>
		public int slot;

		/// <summary>
		/// 对象池
		/// </summary>
		private static List<MailAttachment> sPool = new List<MailAttachment>();
		/// <summary>
		/// 判断邮件附件是物品
		/// </summary>
		/// <returns></returns>
        public bool IsItem()
        {
            return attachmentType == AttachmentType.AT_ITEM;
        }

		/// <summary>
		/// 判断是空附件
		/// </summary>
        public bool IsEmpty()
        {
            return attachmentType == AttachmentType.AT_EMPTY;
        }

		/// <summary>
		/// 判断附件是动态物品
		/// </summary>
		/// <returns></returns>
        public bool IsDynamicGift()
        {
            return attachmentType == AttachmentType.AT_DYMANIC_GIFT;
        }

		/// <summary>
		/// 判断附件是静态物品
		/// </summary>
        public bool IsStaticGift()
        {
            return attachmentType == AttachmentType.AT_STATIC_GIFT;
        }

		/// <summary>
		/// 判断附件是宠物
		/// </summary>
        public bool IsPet()
        {
            return attachmentType == AttachmentType.AT_PET;
        }

			public void Update(float elapseTime)
			{
				// Only item attachments forward updates.
				if(itemInst != null)
				{
					itemInst.Update(elapseTime);
				}
			}
        	public void SetAttachment(TELNERIO.Common.ItemDataDef.ItemInstData itemInstData)
        	{
				ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemInstData.template_id, true);
				// If no template is found, nothing changes: neither the type nor the current item.
				if (itemTemplate == null)
				{
					return;
				}
				attachmentType = AttachmentType.AT_ITEM;
				// An existing ItemInst is reused and overwritten by Assign. The template is
				// attached afterwards.
				if(itemInst == null)
				{
					itemInst = ItemInst.FromPool();
				}
				itemInst.Assign(itemInstData);
				itemInst.itemTemplate = itemTemplate;
			}

        public void SetAttachment(TELNERIO.Common.PetInstDef.PetInst petInst)
        {
            // The template is found by template ID and star level. The parameter shadows the
            // field, which is why the field is written as this.petInst.
            PetTemplate _petTemplate = PetTemplateData.Instance().GetPetTemplate(petInst.PetTemplateID, petInst.StarLevel);
            if (_petTemplate == null)
            {
                return;
            }
            attachmentType = AttachmentType.AT_PET;
            if (this.petInst == null)
            {
                this.petInst = PetInst.FromPool();
            }
            // Unlike the item path, no template is stored on the instance here.
            this.petInst.Assign(petInst);
        }
        public void SetAttachment(TELNERIO.Common.ItemGiftDef.DynamicGiftData giftData)
        {
            attachmentType = AttachmentType.AT_DYMANIC_GIFT;
			// The gift is registered with the manager. Reset later removes it by dynamicGiftID.
			dynamicGiftInst = DynamicGiftManager.Instance().AddGiftInst(giftData);
        }
        public void SetAttachment(uint staticGiftID)
		{
			attachmentType = AttachmentType.AT_STATIC_GIFT;
			giftID = staticGiftID;
		}

		/// <summary>
		/// 从对象池取出
		/// </summary>
		public static MailAttachment FromPool()
        {
            MailAttachment mailAttacmbnet;
            // Pooled attachments were reset when returned, so they come back empty.
            if (sPool.Count > 0)
            {
                mailAttacmbnet = sPool[sPool.Count - 1];
                sPool.RemoveAt(sPool.Count - 1);
                return mailAttacmbnet;
            }
            mailAttacmbnet = new MailAttachment();
            mailAttacmbnet.Reset();
            return mailAttacmbnet;
        }

		/// <summary>
		/// 回收附件到对象池
		/// </summary>
        public static void ToPool(MailAttachment mailAttachment)
        {
            if (mailAttachment == null)
            {
                return;
            }
            mailAttachment.Reset();
            // Reset runs before the duplicate check. A second return finds the attachment already
            // empty, releases nothing and does not store a second copy.
            if (sPool.IndexOf(mailAttachment) != -1)
            {
                return;
            }
            sPool.Add(mailAttachment);
        }

        public MailAttachment Reset()
        {
            // These checks run before the type is cleared, and only one type can match, so at most
            // one release happens. petInst and slot are left as they are.
            if(IsDynamicGift())
            {
                if(dynamicGiftInst != null)
                {
                    DynamicGiftManager.Instance().RemoveGiftInst(dynamicGiftInst.dynamicGiftID);
                    dynamicGiftInst = null;
                }
            }

            if(IsItem())
            {
                if(itemInst != null)
                {
					ItemInst.ToPool(itemInst);
					itemInst = null;
                }
            }

            attachmentType = AttachmentType.AT_EMPTY;
            giftID = 0;
			return this;
        }
    }

}
