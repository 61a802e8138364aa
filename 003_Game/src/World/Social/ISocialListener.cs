/*
 * Declares callbacks for changes to social relations: instances added, updated or removed, plus
 * changes to intimacy, level, transfer count, start and quit times, and leaving.
 */
using UnityEngine;

namespace World.Social
{
    public interface ISocialListener
    {
        void OnSocialInstAdd(SocialInst inst);
        void OnSocialInstUpdate(SocialInst inst);
        void OnSocialInstRemove(ulong roleID,string roleName);
        void OnSocialIntimacyChange(int intimacy);
        void OnSocialLevelChange(ushort level);
        void OnTransferCountChange(ushort count);
        void OnStartTimeChange(int time);
        void OnQuitTimeChange(int quitTime);
        void OnLeaveSocial();
    }
}
