/*
 * Confirm dialog for an incoming request, identified by module id, command id and request id,
 * which must be set before the player answers. OK reports acceptance and Cancel reports refusal to
 * RequestLogic, each after the base button handling has run.
 */
using System;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class RequestDialog : OKCancelConfirmDialog
    {

        private ushort m_moduleId;
        private ushort m_cmdId;
        private UInt64 m_requestId;

        #region set
        public void SetRequestInfo(ushort moduleId, ushort cmdId)
        {
            m_moduleId = moduleId;
            m_cmdId = cmdId;
        }

        public void SetRequestID(UInt64 requestID)
        {
            m_requestId = requestID;
        }
        #endregion

        #region ok cancel callback

        protected override void OnOkBtnClick()
        {
            base.OnOkBtnClick();
            RequestLogic.Instance().OnTriggerAcceptRequest(m_moduleId, m_cmdId, m_requestId);
        }

        protected override void OnCancelBtnClick()
        {
            base.OnCancelBtnClick();
            RequestLogic.Instance().OnTriggerRefuseRequest(m_moduleId, m_cmdId, m_requestId);
        }
        #endregion
    }
}
