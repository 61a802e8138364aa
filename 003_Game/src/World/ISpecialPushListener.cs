/*
 * Special push callbacks reusing AccuratePushInst: add, update, reset, count change and CD clear
 * pass the instance, while removal and expiry change pass only a rule ID.
 */
namespace World
{
    public interface ISpecialPushListener
    {
        void OnSpecialPushAdd(AccuratePushInst inst);

        void OnSpecialPushUpdate(AccuratePushInst inst);

        void OnSpecialPushRemove(uint ruleID);

        void OnSpecialPushReset(AccuratePushInst inst);

        void OnSpecialPushCountChange(AccuratePushInst inst);

        void OnSpecialExprieTimeChange(uint ruleID);

        void OnSpeicalPushClearCD(AccuratePushInst inst);
    }
}
