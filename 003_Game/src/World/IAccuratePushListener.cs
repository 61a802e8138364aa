/*
 * Push-offer callbacks: instances are added, updated, reset, recounted or CD-cleared with the full
 * AccuratePushInst; removal takes instance and gift IDs, groups use gift IDs, and expiry and sort
 * changes carry only a rule ID or nothing.
 */
using Data;

namespace World
{
    public interface IAccuratePushListener
    {
        void OnPushAdd(AccuratePushInst inst);

        void OnPushUpdate(AccuratePushInst inst);

        void OnPushRemove(uint instID, uint giftID);

        void OnPushGroupAdd(uint giftID);

        void OnPushGroupRemove(uint giftDisplayID);

        void OnPushCountChange(AccuratePushInst inst);

        void OnClearCD(AccuratePushInst inst);

        void OnPushReset(AccuratePushInst inst);

        void OnExprieTimeChange(uint ruleID);

        void OnSortValueChange();
    }
}
