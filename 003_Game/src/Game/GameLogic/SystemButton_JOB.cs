/*
 * Button logic that opens the job dialog on click and takes its red point from JobLogic;
 * visibility follows the template rules of SystemButtonCore.
 */
using UnityEngine;
using World;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class SystemButton_JOB : SystemButtonCore
    {
        public SystemButton_JOB(int systemID)
            : base(systemID)
        {

        }

        public override void OnTriggerClick()
        {
            JobLogic.Instance().OpenJobDialog();
        }


        public override bool IsShowRedPoint()
        {
            return JobLogic.Instance().GetJobRedPoint();
        }
    }
}
