/*
 * Base behaviour for one mode of the team dialog. It holds the dialog set by SetTeamDialog, and
 * every dialog update does nothing while no dialog has been set. Entering a mode resets the
 * refresh button text and clears the role list. Subclasses override the virtual hooks to fill the
 * list and the right-click menu.
 */
using World;
using World.UI;
using World.AoI;
using Game.UI;
using Engine.Utility;
using PKit;
using TELNERIO.Proto.S2C_Common;
using TELNERIO.Proto.C2S_Common;

namespace Game.GameLogic
{
    public class TeamCoreBase
    {
        protected TeamDialog _teamDialog = null;

        public TeamCoreBase()
        {
        }

        public virtual void OnLeave()
        {
        }

        public virtual void OnEnter()
        {
            this.UpdateRefreshButtonText();
            this.UpdateRoleList();
        }

        public void SetTeamDialog( TeamDialog dialog )
        {
            this._teamDialog = dialog;
        }

        public virtual void OnTriggerRefresh()
        {
        }

        public virtual void UpdateRefreshButtonText()
        {
            if ( null == this._teamDialog )
            {
                return;
            }
            this._teamDialog.SetRefreshButtonText( Data.GlobalStringData.TEAM_REFRESH );
        }

        public virtual void UpdateRoleList()
        {
            if ( null == this._teamDialog )
            {
                return;
            }

            this._teamDialog.RemoveAllRole();
        }

        public void OnTriggerRole( ulong roleId )
        {
            // Clicking your own role is ignored, so the menu is shown only for other players.
            if ( roleId == MainPlayer.Instance().GetRoleID() )
            {
                return;
            }

            this.ShowRightMenu( roleId );
        }

        protected virtual void ShowRightMenu( ulong roleId )
        {
        }

        public virtual void OnTeamLeaderChange( ulong oldLeaderId, ulong leaderId )
        {
        }
    }
}
