// Stand-in for the game server's in-game tutorial record: the step a hero's tutorial was left at
// (Request_Game_Finish_Tutorial: 1 left by its exit button, 2 played to its end), kept per run and sent back in the
// hero's details (nTutorial, which the client keeps as UserInfo.data.tutorialPlay). The content tutorials' steps are
// Quests.cs's (CM_TUTORIAL_SAVE).
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's in-game tutorial step: 0 until it is played (the client reads only 2, a finished one, for its gift).</summary>
    public sealed class TutorialState
    {
        public int Step;
    }

    public sealed class Tutorial : IArea
    {
        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_TUTORIAL, Finish);
        }

        /// <summary>The step the hero details carry (CSPACKET_HEROINFO_DETAIL.nTutorial).</summary>
        public static int Step(Hero hero)
        {
            return hero.Part<TutorialState>().Step;
        }

        // Request_Game_Finish_Tutorial: the step kept for the hero of the tutorial's single-mode connection (its
        // account's hero); the client reads no reply (it leaves with Request_Dungeon_Leave, Dungeons.cs).
        static void Finish(Session s, PacketReader r)
        {
            Hero hero = s.Hero ?? s.Account?.Heroes.FirstOrDefault();
            int step = r.U8();
            if (hero == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_ACCOUNT_LOGIN_SELECTACCOUNTINFO_NOTEXISTS));
                return;
            }
            hero.Part<TutorialState>().Step = step;
        }
    }
}
